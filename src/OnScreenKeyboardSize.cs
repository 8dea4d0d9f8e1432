/// <summary>
/// On-screen keyboard sizes, implicitly numbered 0 to 2, smallest first.
/// </summary>
public enum OnScreenKeyboardSize
{
	SMALL,
	MEDIUM,
	LARGE
}
