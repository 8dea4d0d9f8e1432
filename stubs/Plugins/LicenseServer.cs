// Stand-in for the Google Play licence server (not rebuilt here): it always refuses.
using System;

public static class LicenseServer
{
	public static void CheckLicense(Action<AN_LicenseRequestResult> onAnswer)
	{
		onAnswer(AN_LicenseRequestResult.RESULT_NOT_LICENSED);
	}
}
