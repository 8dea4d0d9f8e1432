/*
 * Lets the player change the song for the current endless-style stage and retimes the stage to
 * that song's tempo. Up and down come from key presses polled each frame or from on-screen buttons
 * through ButtonPress; both step the stage's songNumber with wraparound or, in sound-test mode,
 * move the sound test's selection instead. SetStageParams copies the song's BPM to every level in
 * the stage and derives the starting level's reset time and pattern time multiplier and the
 * stage's starting time from the beat length 60/BPM, with multiples chosen by endlessType. It also
 * runs on enable, except in sound test.
 */
using UnityEngine;

public class EndlessMenu : MonoBehaviour
{
	public EndlessType endlessType;
	public GameGrid gameGrid;
	public BeatSync beatSync;
	public KeyPressEngine keyPressEngine;

	/// <summary>
	/// Runs on every enable, so the stage's timing matches its current songNumber before play.
	/// </summary>
	private void OnEnable()
	{
		if(endlessType != EndlessType.SOUNDTEST)
			SetStageParams();
	}

	private void Update()
	{
		// Up is checked first, so when both presses register in one frame only SongUp runs.
		if(keyPressEngine.GetDirectionPress(KeyDirection.UP))
		{
			SongUp();
		}
		else if(keyPressEngine.GetDirectionPress(KeyDirection.DOWN))
		{
			SongDown();
		}
	}

	/// <summary>
	/// Button values other than UP and DOWN do nothing.
	/// </summary>
	public void ButtonPress(EndlessMenuButtons buttonIn)
	{
		if(buttonIn == EndlessMenuButtons.UP)
			SongUp();
		else if(buttonIn == EndlessMenuButtons.DOWN)
			SongDown();
	}

	private void SongDown()
	{
		// The sound plays in every mode, sound test included.
		this.gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchDown);

		if(endlessType != EndlessType.SOUNDTEST)
		{
			// Stepping down from 0 wraps to the last song: with 5 songs, 0 becomes 4.
			gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber--;

			if(gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber < 0)
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber = beatSync.songList.Count -1;

			// Copies the new song's BPM to every level; SetStageParams below copies it again and
			// sets the derived times.
			for(int i = 0; i < gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList.Count; i++)
			{
					gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[i].levelBPM = beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm;
			}

			SetStageParams();
		}
		else
		{
			gameGrid.mainMenu.soundTest.DecrementSelectedSound();
		}
	}

	private void SongUp()
	{
		this.gameGrid.sfxEngine.PlaySFX(SFX.MenuSwitchUp);

		if(endlessType != EndlessType.SOUNDTEST)
		{
			// Stepping past the last song wraps to 0: with 5 songs, 4 becomes 0.
			gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber++;
			if(gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber >= beatSync.songList.Count)
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber = 0;

			SetStageParams();
		}
		else
		{
			gameGrid.mainMenu.soundTest.IncrementSelectedSound();
		}
	}

	/// <summary>
	/// Reads the song through the stage's songNumber, so songNumber must be a valid index into
	/// songList. The beat length is 60/BPM seconds, for example 0.5 s at 120 BPM.
	/// </summary>
	private void SetStageParams()
	{
		// Every level in the stage gets the song's BPM, but only the starting level gets the
		// timing values below.
		for(int i = 0; i < gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList.Count; i++)
		{
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[i].levelBPM = beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm;
		}

			// An endlessType matching none of the branches below only gets the BPM copy.
			if(endlessType == EndlessType.ENDLESS)
			{
				// ENDLESS gives the player four beats before play begins, more than the other
				// modes.
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].resetTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				// At 120 BPM the reset time above is 1 s, this pattern time multiplier 1 s, and
				// the starting time below 2 s.
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].patternTimeMultiplier = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 4f);
			}
			else if(endlessType == EndlessType.UNZEN)
			{
				// UNZEN cuts the reset time and starting time to one beat but keeps the pattern
				// time multiplier at two beats: 0.5, 1 and 0.5 s at 120 BPM.
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].resetTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].patternTimeMultiplier = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm);
			}
			else if(endlessType == EndlessType.ZEN)
			{
				// ZEN uses two beats for all three times and also takes the song's default speed
				// multiplier and bouncer scale for the starting level.
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].resetTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].patternTimeMultiplier = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].levelSpeedMultiplier = beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].defaultSpeedMultiplier;
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].beatBouncerScale = beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].defaultBouncerScale;
			}
			else if(endlessType == EndlessType.THEATER)
			{
				// THEATER sets the same values as ZEN, then has the grid recompute its
				// auto-complete time only after the timings are written.
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].resetTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].patternTimeMultiplier = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm * 2f);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].levelSpeedMultiplier = beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].defaultSpeedMultiplier;
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].beatBouncerScale = beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].defaultBouncerScale;
				gameGrid.SetAutoCompleteTime();
			}
			else if(endlessType == EndlessType.HYPERTHEATER)
			{
				// HYPERTHEATER uses one beat for all three times, so each is 0.5 s at 120 BPM,
				// leaves speed multiplier and bouncer scale untouched, and recomputes the
				// auto-complete time last.
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].resetTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].levelList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingLevel].patternTimeMultiplier = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm);
				gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].startingTime = (60f / beatSync.songList[gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].songNumber].bpm);
				gameGrid.SetAutoCompleteTime();
			}
	}
}
