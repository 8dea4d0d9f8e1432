/// <summary>
/// Volume collider directions: INCREASE is 0, DECREASE is 1.
/// </summary>
public enum VolumeColliderDirection
{
	INCREASE,
	DECREASE
}
