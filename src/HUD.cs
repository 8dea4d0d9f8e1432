/*
 * Drives the on-screen readouts: a frequency counter (machLevel) shown in shortened K/M form, a
 * countdown clock measured against AudioSettings.dspTime, stage-progress text, a sliding song-name
 * banner and short midgame popups. ResetTime sets the clock base, StartTime re-bases it on a beat
 * time, and UpdateTime must be called repeatedly to recompute and redraw the clock. At game end
 * UpdateHighScore compares the current score and survival time against the saved all-time and
 * daily records, storing the current machLevelText string as the recorded frequency. The two popup
 * handles share one midgameNew object and can point at the same coroutine.
 */
using UnityEngine;
using System.Collections;

public class HUD : MonoBehaviour 
{
	public GameGrid gameGrid;
	public SaveData saveData;

	public TextMesh machLevelText;
	public TextMesh timeText;
	public TextMesh levelText;
	public TextMesh nextLevelText;
	public TextMesh nextLevelTextShadow;
	public TextMesh checkpointText;
	public ColorCyclerAlpha checkpointColorCycler;

	public Animator animator;

	/// <summary>
	/// Kept rounded to one decimal by the increment methods so the displayed value does not drift.
	/// </summary>
	public float machLevel = 0.0f;

	/// <summary>
	/// DSP-clock second that elapsed time is measured from; UpdateTime subtracts it from the
	/// current dspTime.
	/// </summary>
	public float startTime;
	public float patternTime;
	public float timeAdded;
	/// <summary>
	/// Remaining time, computed as patternTime + timeAdded minus elapsed and clamped at zero.
	/// </summary>
	public float timeLeft;
	/// <summary>
	/// While true, UpdateTime leaves timeLeft frozen but still redraws its text.
	/// </summary>
	public bool timePaused;

	public float stageTimeLeft;

	public Vector3 hidePosition;

	public TextMesh songName;
	public GameObject songNameObject;
	public Vector3 songHidePosition;
	public Vector3 songShowPosition;
	public float songSlideRate;
	public float songShowTime;

	public GameObject midgameNew;
	public TextMesh midgameNewText;
	public float midgameNewDisplayTime;
	/// <summary>
	/// Running popup coroutines; both hold the same coroutine when the score and time popups are
	/// combined.
	/// </summary>
	public IEnumerator midgameNewScore;
	public IEnumerator midgameNewTime;

	public GameObject scoreTimeObject;
	public Vector3 scoreTimeDefault;
	public Vector3 scoreTimeOffset;

	public SurvivalTime survivalTime;
	public ScoreEngine scoreEngine;

	void Start ()
	{
		UpdateDisplay(false);

		midgameNew.SetActive(false);
	}
	
	public void Hide ()
	{
		transform.localPosition = hidePosition;
	}
	
	public void Unhide ()
	{
		transform.localPosition = Vector3.zero;
	}

	public void ResetMachLevel ()
	{
		machLevel = 0.0f;
	}

	public void SetMachLevel (float machLevelIn)
	{
		machLevel = machLevelIn;
	}

	/// <summary>
	/// Each step rounds and plays the Beat animation, so amount 3 adds three tiers' worth and
	/// restarts Beat three times.
	/// </summary>
	public void IncrementMachLevel (int machLevelIn, int amount)
	{	
		for(int i = 0; i < amount; i++)
		{
			IncrementMachLevel(machLevelIn);
		}
	}

	/// <summary>
	/// Tiers 1 to 5 add 0.1, 1, 10, 100 and 1000; any other tier adds nothing but still rounds,
	/// redraws and beats.
	/// </summary>
	public void IncrementMachLevel (int machLevelIn)
	{	
		if(machLevelIn == 1)
		{
			machLevel += 0.1f;
		}
		else if(machLevelIn == 2)
		{
			machLevel += 1.0f;
		}
		else if(machLevelIn == 3)
		{
			machLevel += 10.0f;
		}
		else if(machLevelIn == 4)
		{
			machLevel += 100.0f;
		}
		else if(machLevelIn == 5)
		{
			machLevel += 1000.0f;
		}

		// Rounding to tenths cancels float error from repeated 0.1 additions, e.g. 0.30000001
		// becomes 0.3.
		machLevel = Mathf.Round(machLevel * 10.0f) / 10.0f;

		UpdateDisplay(true);
	}

	public void IncreaseMachLevelByAmount (float amount)
	{
		machLevel += amount;

		machLevel = Mathf.Round(machLevel * 10.0f) / 10.0f;
		
		// Unlike the tier increments, this redraw plays no Beat animation.
		UpdateDisplay(false);
	}

	public void SetLevel (string levelIn)
	{
		levelText.text = levelIn;
	}

	public void SetCheckpoint (int levelLeft, bool endless)
	{
		if(endless)
		{
			checkpointText.text = "ENDLESS";
			checkpointColorCycler.enabled = false;
		}
		else if(levelLeft > 0)
		{
			// Count is padded to two digits, e.g. 7 shows as "STAGE CLEAR IN 07"; the colour
			// cycler runs at 5 or fewer.
			checkpointText.text = "STAGE CLEAR IN " + levelLeft.ToString("00");

			if(levelLeft <= 5)
			{
				checkpointColorCycler.enabled = true;
			}
			else
			{
				checkpointColorCycler.enabled = false;
			}
		}
		else
		{
			checkpointText.text = "STAGE CLEARED";
			checkpointColorCycler.enabled = false;
		}

		
	}

	public void SetCheckpointTimed (double timeLeftIn)
	{
		stageTimeLeft = (float)timeLeftIn;
		if(stageTimeLeft <= 0.0f)
		{
			checkpointText.text = "STAGE CLEARED";
			checkpointColorCycler.enabled = false;
		}
		else
		{
			// Cycler starts strictly below 5 here, while SetCheckpoint uses 5 or fewer.
			if(stageTimeLeft < 5.0f)
			{
				checkpointColorCycler.enabled = true;
			}
			else
			{
				checkpointColorCycler.enabled = false;
			}

			// The part before the colon is the whole-number part of stageTimeLeft and the part
			// after is hundredths, e.g. 3.456 shows "3:45".
			float minutesLeft = Mathf.Floor(stageTimeLeft);
			float secondsLeft = Mathf.Floor((stageTimeLeft - minutesLeft) * 100.0f);

			checkpointText.text = "STAGE CLEAR IN " + minutesLeft.ToString() + ":" + secondsLeft.ToString("00");
		}
	}

	public void SetNextLevel (float machTarget)
	{
		nextLevelText.text = ShortenNumber(machTarget) + "Hz";
		nextLevelTextShadow.text = nextLevelText.text;
	}

	public void SetNextLevelDoesNotExist()
	{
		nextLevelText.text = "INFINITY";
		nextLevelTextShadow.text = nextLevelText.text;
	}

	public void UpdateDisplay (bool beat)
	{
		machLevelText.text = ShortenNumber(machLevel);
		
		if(beat)
		{
			BeatAnimate ();
		}
	}

	/// <summary>
	/// Values of 100000 and up are divided by a million with "M", values of 100 up to that by a
	/// thousand with "K", then printed with one decimal: 1234 gives "1.2K", 420000 gives "0.4M",
	/// 99.9 stays "99.9". Negative values pass through unscaled.
	/// </summary>
	public string ShortenNumber (float numberIn)
	{
		float newFloat = numberIn;
		string letter = string.Empty;

		if(newFloat >= 100000f)
		{
			newFloat = newFloat / 1000000f;
			letter = "M";
		}
		else if(newFloat >= 100f)
		{
			newFloat = newFloat / 1000f;
			letter = "K";
		}
		
		letter = newFloat.ToString("f1") + letter;

		return letter;
	}

	public void BeatAnimate ()
	{
		// Layer -1 with normalized time 0 restarts Beat from its first frame even if it is already
		// playing.
		animator.Play("Beat", -1, 0.0f);
	}

	public void ResetTime ()
	{
		// With timeAdded and patternTime zero, UpdateTime shows 0:00 until AddTime gives the clock
		// time.
		startTime = (float)AudioSettings.dspTime;

		patternTime = 0.0f;
		timeAdded = 0.0f;
		timeLeft = 0.0f;
	}

	public void ResetTime (float timeIn)
	{
		startTime = (float)AudioSettings.dspTime;

		patternTime = timeIn;
		timeAdded = 0.0f;

		timeLeft = patternTime;

		// Same format as UpdateTime, e.g. 12.5 shows "TIME 12:50"; written at once so the clock is
		// correct before the first UpdateTime.
		float min = Mathf.Floor(timeLeft);
		float sec = Mathf.Floor((timeLeft - min) * 100.0f);

		timeText.text = "TIME " + min.ToString() + ":" + sec.ToString("00");
	}

	public void AddTime (float timeAdd)
	{
		timeAdded += timeAdd;
	}

	public void PauseTime ()
	{
		timePaused = true;
	}

	/// <summary>
	/// timeOfBeat must be on the dspTime clock since UpdateTime subtracts it from dspTime. Elapsed
	/// time before the pause is discarded, so timeLeft is recomputed from patternTime + timeAdded
	/// less the time since timeOfBeat.
	/// </summary>
	public void StartTime (float timeOfBeat)
	{
		timePaused = false;

		startTime = timeOfBeat;
	}

	public void UpdateTime ()
	{
		if(timePaused == false)
		{
			// Example: patternTime 30, timeAdded 5 and 10 seconds elapsed give 25.
			timeLeft = patternTime + timeAdded - ((float)AudioSettings.dspTime - startTime);

			if(timeLeft < 0.0f)
			{
				timeLeft = 0.0f;
			}
		}

		float min = Mathf.Floor(timeLeft);
		float sec = Mathf.Floor((timeLeft - min) * 100.0f);

		timeText.text = "TIME " + min.ToString() + ":" + sec.ToString("00");
	}

	/// <summary>
	/// Records are indexed by game mode and difficulty cast to int; only a strictly greater value
	/// replaces one, so ties keep the older entry. The frequency stored is whatever machLevelText
	/// shows at the time of the call.
	/// </summary>
	public void UpdateHighScore (int currentStage, string currentLevel, Difficulty currentDifficulty)
	{
		//Score Manager
		if(scoreEngine.currentScore > saveData.scoreSavedData.modeScores[gameGrid.gameOptions.gameMode].bestScore[(int)currentDifficulty])
		{
			//High Score
			saveData.scoreSavedData.modeScores[gameGrid.gameOptions.gameMode].bestScore[(int)currentDifficulty] = scoreEngine.currentScore;
			saveData.scoreSavedData.modeScores[gameGrid.gameOptions.gameMode].levelReached[(int)currentDifficulty] = currentLevel;
			saveData.scoreSavedData.modeScores[gameGrid.gameOptions.gameMode].frequency[(int)currentDifficulty] = machLevelText.text;
			saveData.scoreSavedData.modeScores[gameGrid.gameOptions.gameMode].dateTime[(int)currentDifficulty] = SaveData.instance.GetOffsetDateTimeNow();
			saveData.endgameNewHighScore = true;
		}
		//Daily Score
		saveData.ClearDailyScores();
		if(scoreEngine.currentScore > saveData.scoreSavedDataDaily.modeScores[gameGrid.gameOptions.gameMode].bestScore[(int)currentDifficulty])
		{
			//High Score
			saveData.scoreSavedDataDaily.modeScores[gameGrid.gameOptions.gameMode].bestScore[(int)currentDifficulty] = scoreEngine.currentScore;
			saveData.scoreSavedDataDaily.modeScores[gameGrid.gameOptions.gameMode].levelReached[(int)currentDifficulty] = currentLevel;
			saveData.scoreSavedDataDaily.modeScores[gameGrid.gameOptions.gameMode].frequency[(int)currentDifficulty] = machLevelText.text;
			saveData.scoreSavedDataDaily.modeScores[gameGrid.gameOptions.gameMode].dateTime[(int)currentDifficulty] = SaveData.instance.GetOffsetDateTimeNow();
			saveData.endgameNewHighScoreDaily= true;
		}

		//Survival Time Manager
		if(survivalTime.currentTime > saveData.timeScoreSavedData.modeTimeScores[gameGrid.gameOptions.gameMode].bestTime[(int)currentDifficulty])
		{
			//Best Score
			saveData.timeScoreSavedData.modeTimeScores[gameGrid.gameOptions.gameMode].bestTime[(int)currentDifficulty] = survivalTime.currentTime;
			saveData.timeScoreSavedData.modeTimeScores[gameGrid.gameOptions.gameMode].levelReached[(int)currentDifficulty] = currentLevel;
			saveData.timeScoreSavedData.modeTimeScores[gameGrid.gameOptions.gameMode].frequency[(int)currentDifficulty] = machLevelText.text;
			saveData.timeScoreSavedData.modeTimeScores[gameGrid.gameOptions.gameMode].dateTime[(int)currentDifficulty] = SaveData.instance.GetOffsetDateTimeNow();
			saveData.endgameNewBestTime = true;
		}
		//Daily Survival Time Manager
		saveData.ClearDailyTimeScores();
		if(survivalTime.currentTime > saveData.timeScoreSavedDataDaily.modeTimeScores[gameGrid.gameOptions.gameMode].bestTime[(int)currentDifficulty])
		{
			//Best Score
			saveData.timeScoreSavedDataDaily.modeTimeScores[gameGrid.gameOptions.gameMode].bestTime[(int)currentDifficulty] = survivalTime.currentTime;
			saveData.timeScoreSavedDataDaily.modeTimeScores[gameGrid.gameOptions.gameMode].levelReached[(int)currentDifficulty] = currentLevel;
			saveData.timeScoreSavedDataDaily.modeTimeScores[gameGrid.gameOptions.gameMode].frequency[(int)currentDifficulty] = machLevelText.text;
			saveData.timeScoreSavedDataDaily.modeTimeScores[gameGrid.gameOptions.gameMode].dateTime[(int)currentDifficulty] = SaveData.instance.GetOffsetDateTimeNow();
			saveData.endgameNewBestTimeDaily = true;
		}
	}

	public void ShowSongName (string songNameIn)
	{
		// Stopping by name then restarting makes a new song name slide in again from the hidden
		// position.
		StopCoroutine ("ShowSongNameCoroutine");
		songName.text = songNameIn;
		StartCoroutine ("ShowSongNameCoroutine");
	}

	public void HideSongName ()
	{
		StopCoroutine ("ShowSongNameCoroutine");
		songNameObject.transform.localPosition = songHidePosition;
	}

	IEnumerator ShowSongNameCoroutine ()
	{
		songNameObject.transform.localPosition = songHidePosition;

		// MoveTowards lands exactly on the target once within one step, so the exact-equality loop
		// ends.
		while(songNameObject.transform.localPosition != songShowPosition)
		{
			songNameObject.transform.localPosition = Vector3.MoveTowards(songNameObject.transform.localPosition, songShowPosition, songSlideRate * Time.deltaTime);
			yield return null;
		}

		yield return new WaitForSeconds(songShowTime);

		while(songNameObject.transform.localPosition != songHidePosition)
		{
			songNameObject.transform.localPosition = Vector3.MoveTowards(songNameObject.transform.localPosition, songHidePosition, songSlideRate * Time.deltaTime);
			yield return null;
		}
	}

	/// <summary>
	/// If the best-time popup is running, it is stopped, its text is kept under the new heading,
	/// and both handles then point to the one new coroutine, so either Show call or HideMidgameNew
	/// can stop it.
	/// </summary>
	public void ShowMidgameNewHighScore (Difficulty difficultyIn)
	{
		if(midgameNewScore != null)
		{
			StopCoroutine(midgameNewScore);
			midgameNewScore = null;
		}

		midgameNewScore = ShowMidgameNewCoroutine();

		if(midgameNewTime == null)
		{
			midgameNewText.text = "NEW HIGH SCORE";
		}
		else
		{
			// Combined text reads "NEW HIGH SCORE \nNEW BEST TIME".
			midgameNewText.text = "NEW HIGH SCORE \n" + midgameNewText.text;
			StopCoroutine(midgameNewTime);
			midgameNewTime = midgameNewScore;
		}

		StartCoroutine(midgameNewScore);
	}

	public void ShowMidgameNewBestTime (Difficulty difficultyIn)
	{
		if(midgameNewTime != null)
		{
			StopCoroutine(midgameNewTime);
			midgameNewTime = null;
		}

		midgameNewTime = ShowMidgameNewCoroutine();

		if(midgameNewScore == null)
		{
			midgameNewText.text = "NEW BEST TIME";
		}
		else
		{
			// Mirror of the score case; both handles end up on the new coroutine.
			midgameNewText.text = "NEW BEST TIME \n" + midgameNewText.text;
			StopCoroutine(midgameNewScore);
			midgameNewScore = midgameNewTime;
		}

		StartCoroutine(midgameNewTime);
	}

	public void HideMidgameNew ()
	{
		if(midgameNewScore != null)
		{
			StopCoroutine(midgameNewScore);
			midgameNewScore = null;
		}

		if(midgameNewTime != null)
		{
			StopCoroutine(midgameNewTime);
			midgameNewTime = null;
		}

		// Hides the popup even if no coroutine was running.
		midgameNew.SetActive(false);
	}

	IEnumerator ShowMidgameNewCoroutine ()
	{
		midgameNew.SetActive(true);
		
		yield return new WaitForSeconds(midgameNewDisplayTime);
		
		midgameNew.SetActive(false);
		
		// Clearing both handles lets the next popup show its own heading alone instead of
		// prepending to stale text.
		midgameNewScore = null;
		midgameNewTime = null;
	}

	public void SetScoreTimePositionDefault ()
	{
		scoreTimeObject.transform.localPosition = scoreTimeDefault;
	}

	public void SetScoreTimePositionOffset ()
	{
		scoreTimeObject.transform.localPosition = scoreTimeOffset;
	}
}
