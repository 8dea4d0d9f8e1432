/// <summary>
/// Main menu button identifiers, implicitly numbered 0 to 6 in declared order.
/// </summary>
public enum MainMenuButtons
{
	TITLE,
	RIGHT,
	LEFT,
	SELECT,
	MODE1,
	MODE2,
	WHEREDOIPRESS
}
