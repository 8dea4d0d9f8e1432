/// <summary>
/// Seven modes valued 0 to 6; these differ from the same names in Difficulty, such as UNLIMITED 23
/// there.
/// </summary>
public enum EndlessType {
	ENDLESS = 0,
	UNLIMITED = 1,
	THEATER = 2,
	HYPERTHEATER = 3,
	ZEN = 4,
	UNZEN = 5,
	SOUNDTEST = 6
}
