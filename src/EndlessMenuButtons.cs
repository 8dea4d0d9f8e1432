/// <summary>
/// Two menu buttons, UP valued 0 and DOWN valued 1.
/// </summary>
public enum EndlessMenuButtons {
	UP = 0,
	DOWN = 1
}
