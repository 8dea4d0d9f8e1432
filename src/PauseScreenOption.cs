/// <summary>
/// Pause screen choices: continue and quit, then yes and no for confirmation.
/// </summary>
public enum PauseScreenOption
{
	CONTINUE,
	QUIT,
	YES,
	NO
}
