/// <summary>
/// Main menu screens, implicitly numbered 0 to 4, title screen first.
/// </summary>
public enum MainMenuState
{
	TITLESCREEN,
	MODESELECT,
	STAGESELECT,
	OPTIONS,
	SCOREBOARD
}
