/// <summary>
/// Volume channels a collider adjusts: MUSIC is 0, SOUND is 1.
/// </summary>
public enum VolumeColliderType
{
	MUSIC, SOUND
}
