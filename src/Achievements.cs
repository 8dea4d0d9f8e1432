using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each playable difficulty has an achievement of its name, reported to Google Play once, while
/// signed in.
/// </summary>
public class Achievements : MonoBehaviour
{
	public static Achievements instance;
	List<Difficulty> reported = new List<Difficulty>();

	void Awake()
	{
		instance = this;
	}

	public void UnlockAchievement(Difficulty difficulty)
	{
		if (Social.instance.GetConnectionState() == SocialConnectionState.CONNECTED && !reported.Contains(difficulty))
		{
			GooglePlayManager.UnlockAchievement(difficulty.ToString());
			reported.Add(difficulty);
		}
	}
}
