// Stand-in for the OneSignal push-notification plug-in: types only, as nothing calls them.
public class OneSignal
{
	public enum LOG_LEVEL
	{
		NONE,
		ERROR,
		INFO
	}

	public delegate void NotificationReceived(string message);
}
