/// <summary>
/// Whether a bounce animates scale (0) or position (1).
/// </summary>
public enum BounceType {
	Scale = 0,
	Position = 1
}
