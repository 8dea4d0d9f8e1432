/// <summary>
/// Four directions plus NODIR (4) for the absence of any direction.
/// </summary>
public enum Direction {
	UP = 0,
	DOWN = 1,
	LEFT = 2,
	RIGHT = 3,
	NODIR = 4
}
