/*
 * Loads every save file in Awake, building empty tables of one entry per game mode when a score or
 * time file is missing, and writes a file back only when its matching Save method is called. Other
 * code edits the score and time tables in place, then calls the matching Save to persist them.
 * Stage flags are instead copied from and onto gameGrid's stages, so gameGrid must be assigned
 * before Awake runs. The daily tables are emptied entry by entry, comparing each entry's date with
 * today's date shifted by hoursOffset.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The records and the stages' flags, each kept in an XML file in Application.persistentDataPath and
/// loaded back in Awake.
/// </summary>
public class SaveData : MonoBehaviour
{
	const string scoreFile = "Scores.xml";
	const string scoreDailyFile = "ScoresDaily.xml";
	const string timeScoreFile = "TimeScores.xml";
	const string timeScoreDailyFile = "TimeScoresDaily.xml";
	const string stageFile = "Stages.xml";
	/// <summary>
	/// These are the files DeleteAllSaves removes, so a new save file must be listed here too or it
	/// outlives a reset.
	/// </summary>
	static readonly string[] saveFiles = { scoreFile, scoreDailyFile, timeScoreFile, timeScoreDailyFile, stageFile };

	public static SaveData instance;
	public GameGrid gameGrid;
	// Hours added to UTC for the records' dates, and so for the day the daily records belong to.
	public float hoursOffset;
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

		// If Deserialize throws on a malformed file, Awake stops at that line and the tables after
		// it stay unset.
		scoreSavedData = LoadScores(scoreFile);
		scoreSavedDataDaily = LoadScores(scoreDailyFile);
		timeScoreSavedData = LoadTimeScores(timeScoreFile);
		timeScoreSavedDataDaily = LoadTimeScores(timeScoreDailyFile);
		// Writes onto gameGrid's stages, so those stage lists must already be filled when this
		// runs.
		LoadStageData();
	}

	// Unspecified kind, so the XML keeps the offset time as it is and reads it back unchanged.
	public DateTime GetOffsetDateTimeNow()
	{
		// Example: with hoursOffset 9 at 20:00 UTC this gives 05:00 the next day, so the daily
		// records roll over at 15:00 UTC.
		return DateTime.SpecifyKind(DateTime.UtcNow.AddHours(hoursOffset), DateTimeKind.Unspecified);
	}

	public void SaveScore()
	{
		Save(scoreFile, scoreSavedData);
	}

	public void SaveScoreDaily()
	{
		Save(scoreDailyFile, scoreSavedDataDaily);
	}

	public void SaveTimeScore()
	{
		Save(timeScoreFile, timeScoreSavedData);
	}

	public void SaveTimeScoreDaily()
	{
		Save(timeScoreDailyFile, timeScoreSavedDataDaily);
	}

	public void SaveStageData()
	{
		// Each jagged row is sized from the grid's current stage lists, so the file matches the
		// grid at save time.
		StageSavedData stageSavedData = new StageSavedData();
		int modeCount = gameGrid.modeList.Count;
		stageSavedData.unlocked = new bool[modeCount][];
		stageSavedData.cleared = new bool[modeCount][];
		stageSavedData.perfect = new bool[modeCount][];
		for (int m = 0; m < modeCount; m++)
		{
			int stageCount = gameGrid.modeList[m].stageList.Count;
			stageSavedData.unlocked[m] = new bool[stageCount];
			stageSavedData.cleared[m] = new bool[stageCount];
			stageSavedData.perfect[m] = new bool[stageCount];
			for (int s = 0; s < stageCount; s++)
			{
				stageSavedData.unlocked[m][s] = gameGrid.modeList[m].stageList[s].unlocked;
				stageSavedData.cleared[m][s] = gameGrid.modeList[m].stageList[s].cleared;
				stageSavedData.perfect[m][s] = gameGrid.modeList[m].stageList[s].perfect;
			}
		}
		Save(stageFile, stageSavedData);
	}

	/// <summary>
	/// Empties each daily best score not set on today's date.
	/// </summary>
	public void ClearDailyScores()
	{
		// Only memory changes here; SaveScoreDaily must follow for the file to change.
		DateTime today = GetOffsetDateTimeNow().Date;
		foreach (ModeScores modeScores in scoreSavedDataDaily.modeScores)
		{
			for (int i = 0; i < modeScores.bestScore.Length; i++)
			{
				// Assumes dateTime, levelReached and frequency are at least as long as bestScore.
				// An emptied slot's new DateTime() falls on year 1, so it is reset again on every
				// later call.
				if (modeScores.dateTime[i].Date != today)
				{
					modeScores.bestScore[i] = 0;
					modeScores.levelReached[i] = null;
					modeScores.frequency[i] = null;
					modeScores.dateTime[i] = new DateTime();
				}
			}
		}
	}

	public void ClearDailyTimeScores()
	{
		// Same per-slot rule as ClearDailyScores, and again nothing is written until
		// SaveTimeScoreDaily.
		DateTime today = GetOffsetDateTimeNow().Date;
		foreach (ModeTimeScores modeTimeScores in timeScoreSavedDataDaily.modeTimeScores)
		{
			for (int i = 0; i < modeTimeScores.bestTime.Length; i++)
			{
				if (modeTimeScores.dateTime[i].Date != today)
				{
					modeTimeScores.bestTime[i] = 0;
					modeTimeScores.levelReached[i] = null;
					modeTimeScores.frequency[i] = null;
					modeTimeScores.dateTime[i] = new DateTime();
				}
			}
		}
	}

	public static void DeleteAllSaves()
	{
		// Removes only the files; the tables in memory and the stage flags keep their values until
		// they are loaded again.
		foreach (string file in saveFiles)
		{
			string path = Path.Combine(Application.persistentDataPath, file);
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}
	}

	ScoreSavedData LoadScores(string file)
	{
		ScoreSavedData loaded = Load<ScoreSavedData>(file);
		if (loaded == null)
		{
			loaded = new ScoreSavedData();
			// Adds one empty entry for each GameModes name. A file that loads is returned as it
			// is, even with fewer entries than there are modes.
			for (int i = 0; i < Enum.GetNames(typeof(GameModes)).Length; i++)
			{
				loaded.modeScores.Add(new ModeScores());
			}
		}
		return loaded;
	}

	TimeScoreSavedData LoadTimeScores(string file)
	{
		TimeScoreSavedData loaded = Load<TimeScoreSavedData>(file);
		if (loaded == null)
		{
			loaded = new TimeScoreSavedData();
			for (int i = 0; i < Enum.GetNames(typeof(GameModes)).Length; i++)
			{
				loaded.modeTimeScores.Add(new ModeTimeScores());
			}
		}
		return loaded;
	}

	// Puts the saved flags back on the scene's stages.
	void LoadStageData()
	{
		StageSavedData stageSavedData = Load<StageSavedData>(stageFile);
		if (stageSavedData == null)
		{
			return;
		}
		// Bounding by both sizes lets a file with fewer modes or stages load, leaving the extra
		// stages as the scene set them, and skips saved rows beyond the grid. It assumes cleared
		// and perfect have the same shape as unlocked.
		for (int m = 0; m < stageSavedData.unlocked.Length && m < gameGrid.modeList.Count; m++)
		{
			for (int s = 0; s < stageSavedData.unlocked[m].Length && s < gameGrid.modeList[m].stageList.Count; s++)
			{
				gameGrid.modeList[m].stageList[s].unlocked = stageSavedData.unlocked[m][s];
				gameGrid.modeList[m].stageList[s].cleared = stageSavedData.cleared[m][s];
				gameGrid.modeList[m].stageList[s].perfect = stageSavedData.perfect[m][s];
			}
		}
	}

	// Null when the file is not there yet.
	static T Load<T>(string file) where T : class
	{
		string path = Path.Combine(Application.persistentDataPath, file);
		if (!File.Exists(path))
		{
			return null;
		}
		using (FileStream fileStream = new FileStream(path, FileMode.Open))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			return (T)serializer.Deserialize(fileStream);
		}
	}

	static void Save<T>(string file, T data)
	{
		// FileMode.Create truncates an existing file, so each save replaces the whole file.
		using (FileStream fileStream = new FileStream(Path.Combine(Application.persistentDataPath, file), FileMode.Create))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			serializer.Serialize(fileStream, data);
		}
	}
}
