/*
 * Fills in the end-of-stage results panel: the saved best score and difficulty for the current
 * mode and stage and, in survival stages, the saved best time. UpdateScoreDisplay reads the
 * end-game record flags from SaveData, shows a NEW RECORD or NEW DAILY label with a looping gray
 * pulse, clears those flags and saves, then passes the flag values it captured on entry to the
 * online leaderboard. OnEnable stops running pulses and resets colors, so each showing starts
 * steady. A separate game-over prompt picks its art by game mode and slides from a start position
 * to an end position.
 */
using UnityEngine;
using System.Collections;

public class EndScoreDisplay : MonoBehaviour
{
    public GameGrid gameGrid;
	public SaveData saveData;

	public GameObject allText;
	public TextMesh highscoreStaticText;
	public TextMesh machLevelText;
	public TextMesh levelText;
	public TextMesh newHighScoreText;

	public TextMesh timeStaticText;
	public TextMesh bestTimeText;
	public TextMesh newBestTimeText;

	public GameObject gameOverPrompt;
	public float gameOverMoveRate = 1f;
	public float colorRate;
	public float colorGrayMin;
	public float colorGrayMax;
	public Vector3 gameOverStartPos;
	public Vector3 gameOverEndPos;

	public GameObject gameOverArcade;
	public GameObject gameOverModern;

	public GameObject survivalText;
	private float currentTime; // A time in seconds like 84.23
	private float timeInteger; // The whole number like '84'
	private float timeDecimal; // The same decimal '23'

	/// <summary>
	/// With setInvisible the text group is hidden and nothing else runs: no flags are cleared,
	/// nothing is saved and nothing is sent to the leaderboard.
	/// </summary>
	public void UpdateScoreDisplay(int currentStage, bool survival, bool setInvisible)
	{
		if(setInvisible)
		{
			allText.SetActive(false);
			return;
		}
		// The best score below is looked up by mode and by the stage's difficulty and padded to
		// twelve digits, so 4520 shows as 000000004520.
		allText.SetActive(true);

        // Load the high score, convert to a string
		machLevelText.text = saveData.scoreSavedData.modeScores[(int)this.gameGrid.gameOptions.gameMode].bestScore[(int)this.gameGrid.modeList[(int)this.gameGrid.gameOptions.gameMode].stageList[currentStage].difficulty].ToString("000000000000");
		// On mobile only the difficulty shows; otherwise mode 1 gets the ARCADE/ prefix and any
		// other mode ORIGINAL/, with the difficulty appended as text.
		if(this.gameGrid.gameOptions.gameSystem == GameSystems.MOBILE)
			levelText.text = string.Empty;
		else if((int)this.gameGrid.gameOptions.gameMode == 1)
			levelText.text = "ARCADE/";
		else
			levelText.text = "ORIGINAL/";
        levelText.text = levelText.text + this.gameGrid.modeList[(int)this.gameGrid.gameOptions.gameMode].stageList[currentStage].difficulty;

		// The flags are copied here because the branches below set them to false before the
		// leaderboard call at the end, which needs their values as they were on entry.
		bool endgameNewHighScoreTempHold = saveData.endgameNewHighScore;
		bool endgameNewHighScoreDailyTempHold = saveData.endgameNewHighScoreDaily;
		bool endgameNewBestTimeTempHold = saveData.endgameNewBestTime;
		bool endgameNewBestTimeDailyTempHold = saveData.endgameNewBestTimeDaily;

		// If we're in a survival stage, display the remaining time as well.
		if(survival)
		{
			survivalText.SetActive(true);

			// Switched so I can load whatever best is present and not just new ones.
            currentTime = (float)saveData.timeScoreSavedData.modeTimeScores[(int)this.gameGrid.gameOptions.gameMode].bestTime[(int)this.gameGrid.modeList[(int)this.gameGrid.gameOptions.gameMode].stageList[currentStage].difficulty];
			// Splits a time such as 84.237 into 84 and 23; the hundredths are floored, not
			// rounded, so 84.239 also shows 23.
			timeInteger = Mathf.Floor(currentTime);
			timeDecimal = Mathf.Floor((currentTime - timeInteger) * 100);

			// Whole seconds are not padded but hundredths are padded to two digits, so 5.07 shows
			// as 5:07 SECONDS.
			bestTimeText.text = timeInteger.ToString() + ":" + timeDecimal.ToString("00") + " SECONDS";

			// Best time
			if(saveData.endgameNewBestTime)
			{
				// When a new high score also came in, the high-score sound further down plays
				// instead, so only one record sound plays.
				if(!saveData.endgameNewHighScore)
					gameGrid.sfxEngine.PlaySFX(SFX.BestTime);

				newBestTimeText.gameObject.SetActive(true);
				newBestTimeText.text = "NEW RECORD";
				// An all-time record pulses the static label and value too; the daily branch below
				// pulses only the NEW DAILY label.
				ColorCycleTime(false);
				// An all-time record clears both time flags and saves both the all-time and daily
				// time tables; the daily-only branch saves only the daily table.
				saveData.newBestTime = false;
				saveData.endgameNewBestTime = false;
				saveData.endgameNewBestTimeDaily = false;
				saveData.SaveTimeScore();
				saveData.SaveTimeScoreDaily();
			}
			else if(saveData.endgameNewBestTimeDaily)
			{
				newBestTimeText.gameObject.SetActive(true);
				newBestTimeText.text = "NEW DAILY";
				ColorCycleTime(true);
				saveData.newBestTime = false;
				saveData.endgameNewBestTime = false;
				saveData.endgameNewBestTimeDaily = false;
				saveData.SaveTimeScoreDaily();
			}
			else
				newBestTimeText.gameObject.SetActive(false);

			// Unlockable achievement here.
			if(gameGrid.modeList[(int)gameGrid.gameOptions.gameMode].stageList[currentStage].cleared)
				Achievements.instance.UnlockAchievement(gameGrid.modeList[(int)gameGrid.gameOptions.gameMode].stageList[currentStage].difficulty);
		}
		else
		{
			// Outside survival the time flags are still cleared and saved the same way, only
			// without a label, and the achievement check uses the stage's perfect flag instead of
			// cleared.
			survivalText.SetActive(false);

			// Best time
			if(saveData.endgameNewBestTime)
			{
				saveData.newBestTime = false;
				saveData.endgameNewBestTime = false;
				saveData.endgameNewBestTimeDaily = false;
				saveData.SaveTimeScore();
				saveData.SaveTimeScoreDaily();
			}
			else if(saveData.endgameNewBestTimeDaily)
			{
				saveData.newBestTime = false;
				saveData.endgameNewBestTime = false;
				saveData.endgameNewBestTimeDaily = false;
				saveData.SaveTimeScoreDaily();
			}

			// Unlockable achievement here.
			if(gameGrid.modeList[(int)gameGrid.gameOptions.gameMode].stageList[currentStage].perfect)
				Achievements.instance.UnlockAchievement(gameGrid.modeList[(int)gameGrid.gameOptions.gameMode].stageList[currentStage].difficulty);
		}

		// Same pattern for the score: an all-time record plays the high-score sound, pulses label,
		// static text and value, and saves both score tables; a daily-only record saves only the
		// daily table.
		if(saveData.endgameNewHighScore)
		{
			gameGrid.sfxEngine.PlaySFX(SFX.HighScore);
			newHighScoreText.gameObject.SetActive(true);
			newHighScoreText.text = "NEW RECORD";
			ColorCycle(false);
			saveData.newHighScore = false;
			saveData.endgameNewHighScore = false;
			saveData.endgameNewHighScoreDaily = false;
			saveData.SaveScore();
			saveData.SaveScoreDaily();
		}
		else if(saveData.endgameNewHighScoreDaily)
		{
			newHighScoreText.gameObject.SetActive(true);
			newHighScoreText.text = "NEW DAILY";
			ColorCycle(true);
			saveData.newHighScore = false;
			saveData.endgameNewHighScore = false;
			saveData.endgameNewHighScoreDaily = false;
			saveData.SaveScoreDaily();
		}
		else
			newHighScoreText.gameObject.SetActive(false);

		// Receives the values captured on entry, since by now every record flag that was set has
		// been cleared.
		LeaderboardOnline.instance.AddScoreEndGame(gameGrid.modeList[(int)gameGrid.gameOptions.gameMode].stageList[
			currentStage].difficulty, survival, (GameModes)gameGrid.gameOptions.gameMode, endgameNewHighScoreTempHold, endgameNewHighScoreDailyTempHold, endgameNewBestTimeTempHold, endgameNewBestTimeDailyTempHold);
    }

    /// <summary>
    /// The pulses loop forever, so stopping coroutines first keeps a pulse from an earlier showing
    /// from running on. Stage data is saved each time the panel turns on.
    /// </summary>
    void OnEnable()
    {
        StopAllCoroutines();
		ResetTextColor();
		saveData.SaveStageData();
	}

	void OnDisable()
	{
		if(gameOverPrompt != null)
			this.gameOverPrompt.SetActive(false);
	}

    /// <summary>
    /// Sets all six labels to colorGrayMax, the value at which a pulse wraps back to its minimum.
    /// </summary>
    public void ResetTextColor()
    {
        highscoreStaticText.color = new Color(colorGrayMax, colorGrayMax, colorGrayMax);
        machLevelText.color = new Color(colorGrayMax, colorGrayMax, colorGrayMax);
        newHighScoreText.color = new Color(colorGrayMax, colorGrayMax, colorGrayMax);

		timeStaticText.color = new Color(colorGrayMax, colorGrayMax, colorGrayMax);
		bestTimeText.color = new Color(colorGrayMax, colorGrayMax, colorGrayMax);
		newBestTimeText.color = new Color(colorGrayMax, colorGrayMax, colorGrayMax);
    }

    void ColorCycle(bool onlyNew)
    {
        StartCoroutine(ColorCycleCoroutine(onlyNew));
    }

    /// <summary>
    /// Brightens from colorGrayMin at colorRate per second and jumps back to the minimum once past
    /// colorGrayMax; with min 0.2, max 1 and rate 0.8 one cycle lasts one second. With onlyNew only
    /// the NEW label pulses. The loop never ends on its own.
    /// </summary>
    public IEnumerator ColorCycleCoroutine(bool onlyNew)
    {
        float grayscale = colorGrayMin;

        while(true)
        {
            grayscale += colorRate * Time.deltaTime;

            if(grayscale > colorGrayMax)
                grayscale = colorGrayMin;

            if(!onlyNew)
            {
                highscoreStaticText.color = new Color(grayscale, grayscale, grayscale);
                machLevelText.color = new Color(grayscale, grayscale, grayscale);
            }
            newHighScoreText.color = new Color(grayscale, grayscale, grayscale);

            yield return null;
        }
    }

	void ColorCycleTime(bool onlyNew)
    {
        StartCoroutine(ColorCycleTimeCoroutine(onlyNew));
    }

    /// <summary>
    /// Same sawtooth as ColorCycleCoroutine, applied to the time labels.
    /// </summary>
    public IEnumerator ColorCycleTimeCoroutine(bool onlyNew)
    {
        float grayscale = colorGrayMin;

        while(true)
        {
            grayscale += colorRate * Time.deltaTime;

            if(grayscale > colorGrayMax)
                grayscale = colorGrayMin;

            if(!onlyNew)
            {
                timeStaticText.color = new Color(grayscale, grayscale, grayscale);
                bestTimeText.color = new Color(grayscale, grayscale, grayscale);
            }

            newBestTimeText.color = new Color(grayscale, grayscale, grayscale);

            yield return null;
        }
    }

    /// <summary>
    /// Mode 0 shows the modern art and any other mode the arcade art.
    /// </summary>
    public void ShowGameOverPrompt()
    {
		if((int)gameGrid.gameOptions.gameMode == 0)
		{
			gameOverModern.SetActive(true);
			gameOverArcade.SetActive(false);
		}
		else
		{
			gameOverModern.SetActive(false);
			gameOverArcade.SetActive(true);
		}

		// Started by name so StopCoroutine by the same name can end an earlier slide, restarting
		// from the start position instead of running two slides at once.
		StopCoroutine("ShowGameOverCoroutine");
		StartCoroutine("ShowGameOverCoroutine");
    }

    public IEnumerator ShowGameOverCoroutine()
    {
		gameOverPrompt.SetActive(true);
		this.gameOverPrompt.transform.position = gameOverStartPos;

		// MoveTowards never overshoots, so the position lands exactly on gameOverEndPos and this
		// equality check ends the loop; with gameOverMoveRate 1 the prompt moves one unit per
		// second.
		while(gameOverPrompt.transform.position != gameOverEndPos)
        {
            gameOverPrompt.transform.position = Vector3.MoveTowards(gameOverPrompt.transform.position, gameOverEndPos, gameOverMoveRate * Time.deltaTime);
            yield return null;
        }
    }
}
