/// <summary>
/// Settings that toggle on or off, implicitly numbered 0 to 5.
/// </summary>
public enum OptionOnOffEnum
{
	BACKGROUND,
	SCREENSHAKE,
	BACKBUTTON,
	VIRTUALKEYBOARD,
	CURSOR,
	VIRTUALSIZE
}
