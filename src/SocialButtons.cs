/// <summary>
/// Social screen buttons; ACHIEVEMENTS is the only member, with value 0.
/// </summary>
public enum SocialButtons
{
	ACHIEVEMENTS
}
