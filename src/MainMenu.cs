using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one menu screen at a time; menuScreens follows MainMenuState's order.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public static MainMenu instance;
	public GameGrid gameGrid;
	public SoundTest soundTest;
	public CameraTransition cameraTransition;
	public Leaderboard leaderboard;
	public MainMenuState mainMenuState;
	public List<GameObject> menuScreens = new List<GameObject>();

	void Awake()
	{
		instance = this;
	}

	public void ShowScreen(MainMenuState state)
	{
		for (int i = 0; i < menuScreens.Count; i++)
		{
			menuScreens[i].SetActive(i == (int)state);
		}
		mainMenuState = state;
	}

	public void BackToMenuFromOptions()
	{
		gameGrid.sfxEngine.PlaySFX(SFX.MainMenuExit);
		ShowScreen(MainMenuState.STAGESELECT);
	}

	// The incoming side is drawn with the background setting as it now stands.
	public void SwitchCameraForOptions()
	{
		cameraTransition.SwitchCamera(0, gameGrid.modeList[gameGrid.gameOptions.gameMode].stageList[gameGrid.currentStage].stageColor, Direction.NODIR);
	}

	public void StartScoreboard(bool getOnline, bool daily)
	{
		ShowScreen(MainMenuState.SCOREBOARD);
		leaderboard.StartLeaderboard(getOnline, daily);
	}
}
