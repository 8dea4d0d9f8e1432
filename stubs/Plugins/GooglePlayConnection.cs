// Stand-in for the Google Play sign-in plug-in (a sign-in service, not rebuilt here). Its enums
// (GPConnectionState, AN_LicenseRequestResult) stay in src/ and are compiled into this assembly, as
// Unity compiles a plug-in's files before the game's.
public class GooglePlayConnection
{
	public static GPConnectionState state = GPConnectionState.STATE_UNCONFIGURED;
}
