/// <summary>
/// Logical input buttons, implicitly numbered 0 to 4 in declared order.
/// </summary>
public enum KeyButton
{
	CONFIRM,
	CANCEL,
	START,
	ESC,
	SELECT
}
