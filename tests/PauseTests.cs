/*
 * Drives the pause screen by touch. Four entries sit two world units apart along the camera's
 * middle line: the first two under the continue/quit group, the last two under the yes/no group,
 * and each takes the PauseScreenOption matching its index. Touching x=2 opens the quit question
 * and x=6 goes back to the first group. Touching x=0 resumes, leaving the menu state alone.
 * Touching x=2 and then x=4 leaves for the title.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PauseTests : HostReset
{
	[Fact]
	public void EntriesResumeAskAndLeaveForTheTitle()
	{
		GameGrid grid = RecordsScene.Grid(Path.Combine(Path.GetTempPath(), "no-saves"), "");
		PauseEngine pause = RecordsScene.Add<PauseEngine>("pause");
		pause.gameGrid = grid;
		pause.pauseScreen = pause.gameObject;
		pause.pauseOptions = RecordsScene.Add<Transform>("continueQuit", pause).gameObject;
		pause.quitOptions = RecordsScene.Add<Transform>("yesNo", pause).gameObject;
		pause.quitOptions.SetActive(false);
		GameObject[] groups = { pause.pauseOptions, pause.pauseOptions, pause.quitOptions, pause.quitOptions };
		for (int i = 0; i < 4; i++)
		{
			// Entry i sits at x = i*2, so Touch(2f) hits option 1 and Touch(6f) hits option 3.
			PauseColliderCheck entry = RecordsScene.Entry<PauseColliderCheck>("entry" + i, groups[i], i * 2);
			entry.pauseEngine = pause;
			entry.pauseScreenOption = (PauseScreenOption)i;
		}
		grid.mainMenu.ShowScreen(MainMenuState.STAGESELECT);
		AudioListener.pause = true;
		Host.Frame(1f / 60f);

		RecordsScene.Touch(2f);
		Assert.True(pause.quitOptions.activeSelf && !pause.pauseOptions.activeSelf);
		Assert.True(RecordsScene.Playing(grid, SFX.PauseMenuSelect));
		RecordsScene.Touch(6f);
		Assert.True(pause.pauseOptions.activeSelf && !pause.quitOptions.activeSelf);
		RecordsScene.Touch(0f);
		Assert.False(pause.gameObject.activeSelf);
		Assert.False(AudioListener.pause);
		Assert.Equal(MainMenuState.STAGESELECT, grid.mainMenu.mainMenuState);

		pause.gameObject.SetActive(true);
		AudioListener.pause = true;
		RecordsScene.Touch(2f);
		RecordsScene.Touch(4f);
		Assert.False(pause.gameObject.activeSelf);
		Assert.False(AudioListener.pause);
		Assert.Equal(MainMenuState.TITLESCREEN, grid.mainMenu.mainMenuState);
		Assert.True(pause.pauseOptions.activeSelf);
	}
}
