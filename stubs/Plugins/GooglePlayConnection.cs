// Stand-in for the Google Play sign-in service (not rebuilt here): it connects when asked and gives a
// player id and name. Its enums (GPConnectionState, AN_LicenseRequestResult) stay in src/ and are
// compiled into this assembly, as Unity compiles a plug-in's files before the game's.
public class GooglePlayConnection
{
	public static GPConnectionState state = GPConnectionState.STATE_UNCONFIGURED;
	// Host: the service can't be reached, so a connection never completes.
	public static bool unreachable;
	// Host: who signs in.
	public static string playerId = "local-player";
	public static string playerName = "Player";

	public static void Connect()
	{
		state = unreachable ? GPConnectionState.STATE_CONNECTING : GPConnectionState.STATE_CONNECTED;
	}
}
