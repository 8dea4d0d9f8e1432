/*
 * Drives a full mobile MainScene through its input paths: touches reaching menu rows, swipes
 * turned into direction presses, tutorial panels closed by a button or a tap, the frame-rate and
 * system utilities, and the on-screen reporter. Scene builds the scene and runs one 0.02 s frame,
 * so every component has started before a test touches it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class InputTests : HostReset
{
	static MainScene Scene()
	{
		MainScene s = new MainScene(GameSystems.MOBILE);
		Host.Frame(0.02f);
		return s;
	}

	[Fact]
	public void TouchSendsOnTouchDownToWhatANewTouchHits()
	{
		MainScene s = Scene();
		s.grid.mainMenu.ShowScreen(MainMenuState.OPTIONS);
		Vector3 row = s.rows[(int)OptionScreenOption.SETTINGS].transform.position;
		// Neither this held touch, already in the Moved phase, nor a tap at (5, 0, 0) changes the
		// suboption.
		Input.SetTouches(new Touch(new Vector2(640f, 648f), TouchPhase.Moved));
		MainScene.Tap(new Vector3(5f, 0f, 0f));
		Assert.Equal(OptionSuboption.MAIN, s.options.currentSuboption);
		MainScene.Tap(row);
		Assert.Equal(OptionSuboption.SETTINGS, s.options.currentSuboption);
		s.backButton.SetActive(true);
		// Two new touches in one tap act on both things they hit: the virtual keyboard row turns
		// its setting on, and the back button returns to the main suboption.
		MainScene.Tap(s.rows[(int)OptionScreenOption.VIRTUALKEYBOARD].transform.position, s.backButton.transform.position);
		Assert.True(s.data.settingsVirtualKeyboard);
		Assert.Equal(OptionSuboption.MAIN, s.options.currentSuboption);
	}

	[Fact]
	public void SwipeTurnsDragsIntoPressesOfTheNextFrame()
	{
		MainScene s = Scene();
		SwipeEngine swipe = MainScene.Add<SwipeEngine>();
		swipe.gameGrid = s.grid;
		swipe.firstXDelta = 0.5f;
		swipe.firstXOffset = 0.3f;
		swipe.xDeltaForSwipe = 1f;
		Host.Frame(0.02f);
		float[] xs = { 0f, -0.2f, -0.6f, -0.8f, -1.5f, -2f, -2.5f, -1.5f, -0.2f, 1f };
		string seen = "";
		// Two extra frames with no new sample let the last moves show up as presses.
		for (int i = 0; i < xs.Length + 2; i++)
		{
			if (i < xs.Length)
			{
				// Maps world x to a pixel x with 640 at x 0. The first sample begins the touch and
				// the rest move it.
				Input.SetTouches(new Touch(new Vector2((xs[i] / 5f * 9f / 16f + 1f) * 640f, 360f), i == 0 ? TouchPhase.Began : TouchPhase.Moved));
			}
			Host.Frame(0.02f);
			seen += s.keys.GetDirectionPress(KeyDirection.LEFT) ? "L" : s.keys.GetDirectionPress(KeyDirection.RIGHT) ? "R" : "-";
		}
		// The first press after 0.5, then one per further 1 past the moved baseline, or on turning back.
		Assert.Equal("---R-R-RLLL-", seen);
	}

	[Fact]
	public void TutorialShowsOnePanelAtATimeAndLeavesToTheTitle()
	{
		MainScene s = Scene();
		TutorialEngine t = s.grid.tutorialEngine;
		s.grid.gameState = GameState.Running;
		t.ShowTutorial(1);
		// 30 frames of 0.02 s fully open panel 1.
		Host.Frames(30, 0.02f);
		Assert.Equal(1f, t.tutorialList[1].transform.localScale.y);
		t.ShowTutorial(2);
		Host.Frames(5, 0.02f);
		Assert.True(t.tutorialList[1].transform.localScale.y < 1f && t.tutorialList[2].transform.localScale.y > 0f && t.tutorialList[1].activeSelf);
		Host.Frames(30, 0.02f);
		Assert.False(t.tutorialList[1].activeSelf);
		Assert.Equal(1f, t.tutorialList[2].transform.localScale.y);
		// Shown again while open, the panel stretches in again and stays.
		t.ShowTutorial(2);
		Host.Frames(30, 0.02f);
		Assert.True(t.tutorialList[2].activeSelf);
		Assert.Equal(1f, t.tutorialList[2].transform.localScale.y);
		// Confirm leaves the tutorial for the title screen, moves the HUD to y 20 and plays the
		// menu exit sound.
		MainScene.Press("Confirm");
		Assert.Equal(GameState.MainMenu, s.grid.gameState);
		Assert.True(s.grid.mainMenu.menuScreens[(int)MainMenuState.TITLESCREEN].activeSelf);
		Assert.Equal(20f, s.grid.hud.transform.localPosition.y);
		Assert.False(t.tutorialList[2].activeSelf);
		Assert.True(s.Played(SFX.MainMenuExit));
		s.grid.gameState = GameState.Running;
		t.ShowTutorial(1);
		Host.Frames(30, 0.02f);
		MainScene.Tap(new Vector3(0f, -3f, 0f));
		Assert.Equal(GameState.MainMenu, s.grid.gameState);
	}

	[Fact]
	public void DisplayUtilitiesFollowRateTargetAndSystem()
	{
		MainScene s = Scene();
		FpsDisplay fps = MainScene.Add<FpsDisplay>();
		float[] rates = { 60f, 20f, 5f };
		Color[] colours = { Color.green, Color.yellow, Color.red };
		for (int i = 0; i < 3; i++)
		{
			// One second at each rate: the text gives the rate to two decimals, and the colour
			// goes from green to yellow to red as the rate falls.
			Host.Frames((int)rates[i], 1f / rates[i]);
			Assert.Equal("Current framerate: " + rates[i].ToString("F2"), fps.guiText.text);
			Assert.Equal(colours[i], fps.guiText.material.color);
		}
		// The limiter replaces a targetFrameRate of 120 with its target of 30 and turns vSync off.
		FramerateLimiter limiter = MainScene.Add<FramerateLimiter>();
		limiter.target = 30;
		Application.targetFrameRate = 120;
		Host.Frame(0.02f);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(30, Application.targetFrameRate);
		// A new chooser is built for each system: only MOBILE shows the touch-hint list, and the
		// other system shows the key-hint list.
		foreach (GameSystems system in new[] { GameSystems.MOBILE, GameSystems.CONSOLE })
		{
			s.grid.gameOptions.gameSystem = system;
			SystemChooser chooser = MainScene.Add<SystemChooser>();
			chooser.gameGrid = s.grid;
			chooser.mobileObjects = new List<GameObject> { new GameObject("touch hint") };
			chooser.regularObjects = new List<GameObject> { new GameObject("key hint") };
			Host.Frame(0.02f);
			Assert.Equal(system == GameSystems.MOBILE, chooser.mobileObjects[0].activeSelf);
			Assert.Equal(system != GameSystems.MOBILE, chooser.regularObjects[0].activeSelf);
		}
	}

	[Fact]
	public void ReporterGUIDrawsWhatTheGamePrinted()
	{
		MainScene s = Scene();
		Reporter reporter = MainScene.Add<Reporter>();
		reporter.gameObject.AddComponent<ReporterGUI>();
		reporter.screen = new StringWriter();
		Host.Frame(0.02f);
		// An SFX value with no sound assigned makes the engine print an error, which the reporter
		// writes to its screen writer.
		s.grid.sfxEngine.PlaySFX((SFX)16);
		Host.Frame(0.02f);
		Assert.Equal("Error: Attempting to play unassigned sound effect", reporter.screen.ToString().Trim());
	}
}
