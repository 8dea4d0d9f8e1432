using System;
using UnityEngine;

public class SaveData : MonoBehaviour
{
	public static SaveData instance;
	public ScoreSavedData scoreSavedData;
	public ScoreSavedData scoreSavedDataDaily;
	public TimeScoreSavedData timeScoreSavedData;
	public TimeScoreSavedData timeScoreSavedDataDaily;
	public bool newHighScore;
	public bool newBestTime;
	public bool endgameNewHighScore;
	public bool endgameNewHighScoreDaily;
	public bool endgameNewBestTime;
	public bool endgameNewBestTimeDaily;

	void Awake()
	{
		instance = this;
	}

	public DateTime GetOffsetDateTimeNow() { throw new NotImplementedException("issue 6: SaveData"); }
	public void SaveScore() { throw new NotImplementedException("issue 6: SaveData"); }
	public void SaveScoreDaily() { throw new NotImplementedException("issue 6: SaveData"); }
	public void SaveTimeScore() { throw new NotImplementedException("issue 6: SaveData"); }
	public void SaveTimeScoreDaily() { throw new NotImplementedException("issue 6: SaveData"); }
	public void SaveStageData() { throw new NotImplementedException("issue 6: SaveData"); }
	public void ClearDailyScores() { throw new NotImplementedException("issue 6: SaveData"); }
	public void ClearDailyTimeScores() { throw new NotImplementedException("issue 6: SaveData"); }
	public static void DeleteAllSaves() { throw new NotImplementedException("issue 6: SaveData"); }
}
