using System;
using UnityEngine;

public class LeaderboardOnline : MonoBehaviour
{
	public static LeaderboardOnline instance;
	public string serverUrl;

	void Awake()
	{
		instance = this;
	}

	public void GetRank(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, bool isTime) { throw new NotImplementedException("issue 6: LeaderboardOnline"); }
	public void GetScores(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, bool isTime, int offset, int amount) { throw new NotImplementedException("issue 6: LeaderboardOnline"); }
	public void GetVersion() { throw new NotImplementedException("issue 6: LeaderboardOnline"); }
	public void GetTime() { throw new NotImplementedException("issue 6: LeaderboardOnline"); }
	public void AddTime(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, string username, float bestTime, string level, string frequency, DateTime dateTime, int version) { throw new NotImplementedException("issue 6: LeaderboardOnline"); }
	public void AddScore(LeaderboardPlatforms platform, GameModes mode, Difficulty difficulty, bool isDaily, string userid, string username, ulong highscore, string level, string frequency, DateTime dateTime, int version) { throw new NotImplementedException("issue 6: LeaderboardOnline"); }
	public void AddScoreEndGame(Difficulty difficulty, bool survival, GameModes mode, bool newHighScore, bool newHighScoreDaily, bool newBestTime, bool newBestTimeDaily) { throw new NotImplementedException("issue 6: LeaderboardOnline"); }
}
