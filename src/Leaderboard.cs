using UnityEngine;

public class Leaderboard : MonoBehaviour
{
	public static Leaderboard instance;

	void Awake()
	{
		instance = this;
	}

	public void OptionAccept(LeaderboardColliderTypes type) { throw new System.NotImplementedException("issue 6: Leaderboard"); }
	public void DailySwitcher() { throw new System.NotImplementedException("issue 6: Leaderboard"); }
}
