using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main scene's hub: holds the modes, the current stage and the engines the other scripts reach
/// through it.
/// </summary>
public class GameGrid : MonoBehaviour
{
	public static GameGrid instance;
	public GameOptions gameOptions;
	public GameState gameState;
	// Set by the scene; Builder.BuildGameFromXML builds none (see Encryptor).
	public List<Mode> modeList = new List<Mode>();
	public int currentStage;
	public int gridwidth;
	public int gridheight;
	public int targetX;
	public int targetY;
	public int beatsRemaining;
	public float autoCompleteTime;
	public SoundEffectsEngine sfxEngine;
	public MainMenu mainMenu;
	public BeatSync beatSync;
	public AudioRingVisualizer audioRingVisualizer;
	public KeyPressEngine keyPressEngine;
	public MouseCursor mouseCursor;
	public HUD hud;
	public TutorialEngine tutorialEngine;
	public TargetAnimations targetAnimations;
	public EndScoreDisplay endScoreDisplay;
	public GameObject character;

	void Awake()
	{
		instance = this;
	}

	public void MainMenuInitialize()
	{
		gameState = GameState.MainMenu;
		hud.Hide();
		tutorialEngine.ClearAllTutorials();
		mainMenu.ShowScreen(MainMenuState.TITLESCREEN);
	}

	public void EndGamePhase2(bool alternate)
	{
		targetAnimations.CircleClear(alternate);
	}

	public void EndGamePhase3(bool alternate)
	{
		endScoreDisplay.UpdateScoreDisplay(currentStage, modeList[gameOptions.gameMode].stageList[currentStage].survival, alternate);
		if (!alternate)
		{
			endScoreDisplay.ShowGameOverPrompt();
		}
	}

	/// <summary>
	/// Seconds from the stage's start until its first pattern completes itself.
	/// </summary>
	public void SetAutoCompleteTime()
	{
		Stage stage = modeList[gameOptions.gameMode].stageList[currentStage];
		autoCompleteTime = stage.startingTime + stage.levelList[stage.startingLevel].patternTimeMultiplier;
	}

	/// <summary>
	/// The character faces left or right by the sign of its x scale.
	/// </summary>
	public void SetCharacterDirection(Direction direction)
	{
		Vector3 scale = character.transform.localScale;
		if ((direction == Direction.LEFT && scale.x > 0f) || (direction == Direction.RIGHT && scale.x < 0f))
		{
			scale.x = -scale.x;
			character.transform.localScale = scale;
		}
	}
}
