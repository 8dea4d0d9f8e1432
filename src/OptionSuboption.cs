/// <summary>
/// Options menu sub-screens, implicitly numbered 0 to 9, MAIN first.
/// </summary>
public enum OptionSuboption
{
	MAIN,
	SETTINGS,
	GRAPHICS,
	SOUND,
	DATA,
	CREDITS,
	CLEAR,
	RESETTING,
	VIRTUALPOS,
	ORIENTATION
}
