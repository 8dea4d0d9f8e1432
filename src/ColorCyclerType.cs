/// <summary>
/// Three cycling modes, up, down and both, valued 0 to 2.
/// </summary>
public enum ColorCyclerType {
	UP = 0,
	DOWN = 1,
	UPDOWN = 2
}
