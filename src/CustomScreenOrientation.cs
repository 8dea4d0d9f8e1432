/// <summary>
/// Three orientations valued 0 to 2; portrait has no reverse member.
/// </summary>
public enum CustomScreenOrientation {
	Landscape = 0,
	LandscapeReverse = 1,
	Portrait = 2
}
