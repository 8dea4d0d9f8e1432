/// <summary>
/// Rotation allowances: full 360, half 180, or none at 0 degrees.
/// </summary>
public enum Rotatable
{
	TRUE360,
	TRUE180,
	FALSE0
}
