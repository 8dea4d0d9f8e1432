using UnityEngine;

/// <summary>
/// Each playable difficulty has an achievement of its name, reported to Google Play while signed in;
/// the service records each once.
/// </summary>
public class Achievements : MonoBehaviour
{
	public static Achievements instance;

	void Awake()
	{
		instance = this;
	}

	public void UnlockAchievement(Difficulty difficulty)
	{
		if (Social.instance.GetConnectionState() == SocialConnectionState.CONNECTED)
		{
			GooglePlayManager.UnlockAchievement(difficulty.ToString());
		}
	}
}
