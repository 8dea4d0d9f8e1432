/// <summary>
/// Keyboard size collider actions: increase, decrease and accept, numbered 0 to 2.
/// </summary>
public enum OnScreenKeyboardSizeColliderType
{
	INCREASE,
	DECREASE,
	ACCEPT
}
