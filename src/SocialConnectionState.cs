/// <summary>
/// Social service connection states, implicitly numbered 0 to 2, CONNECTED first.
/// </summary>
public enum SocialConnectionState
{
	CONNECTED, 
	DISCONNECTED, 
	CONNECTING
}
