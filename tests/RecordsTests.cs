/*
 * Builds the main scene's record-keeping parts by hand and checks what happens when a game ends:
 * the end screen's texts and sound, saved bests that survive a reload, achievements and
 * leaderboard posts only while signed in, daily records that reset on a later day, and clearing
 * data. RecordsScene.Grid wires the grid, save data, leaderboard client, sound list, HUD and menu,
 * then runs one frame. EndGameScene adds the ring wave, target and end screen on top of that.
 * PlayTo sets a score and time, records them, then walks the end sequence. Each test gets its own
 * save folder and leaderboard server, and Dispose removes both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The main scene's parts that records, leaderboards and pause use, wired as the scene would.
static class RecordsScene
{
	/// <summary>
	/// The new() constraint lets tests add any component this way; a given parent puts the new
	/// object under that component's transform.
	/// </summary>
	public static T Add<T>(string name, Component parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go.AddComponent<T>();
	}

	// Every unset TextMesh and GameObject field gets an object of its own, as the prefab has them.
	public static T Fill<T>(T c) where T : Component
	{
		// GetFields with no flags visits public fields only, and a field already set is left
		// alone, so callers may assign some fields themselves.
		foreach (FieldInfo f in c.GetType().GetFields())
		{
			if (f.GetValue(c) == null && f.FieldType == typeof(TextMesh))
			{
				f.SetValue(c, Add<TextMesh>(f.Name, c));
			}
			else if (f.GetValue(c) == null && f.FieldType == typeof(GameObject))
			{
				f.SetValue(c, Add<Transform>(f.Name, c).gameObject);
			}
		}
		return c;
	}

	// Mode 0 has a cleared BEGINNER survival stage and a NORMAL one; menu screens in MainMenuState order.
	public static GameGrid Grid(string dataPath, string serverUrl)
	{
		// Set before any component is added, so everything created below sees this folder.
		Application.persistentDataPath = dataPath;
		GameGrid grid = Add<GameGrid>("grid");
		grid.gameOptions = grid.gameObject.AddComponent<GameOptions>();
		grid.modeList.Add(new Mode());
		grid.modeList.Add(new Mode());
		grid.modeList[0].stageList.Add(new Stage { difficulty = Difficulty.BEGINNER, survival = true, cleared = true });
		grid.modeList[0].stageList.Add(new Stage { difficulty = Difficulty.NORMAL });
		Add<Social>("social");
		Add<Achievements>("achievements");
		Add<SaveData>("save").gameGrid = grid;
		Add<LeaderboardOnline>("online").serverUrl = serverUrl;
		grid.sfxEngine = Add<SoundEffectsEngine>("sfx");
		grid.sfxEngine.gameGrid = grid;
		// Sixteen sources, one per index, because Playing reads soundEffectsList[(int)sfx]; an SFX
		// value of 16 or more would be out of range.
		for (int i = 0; i < 16; i++)
		{
			grid.sfxEngine.soundEffectsList.Add(new SFXParams { audioSource = Add<AudioSource>("sfx" + i, grid.sfxEngine) });
		}
		grid.beatSync = Add<BeatSync>("beatSync");
		grid.beatSync.songList = new List<SongParams> { new SongParams { audioSourceIntro = Add<AudioSource>("intro"), audioSourceBody = Add<AudioSource>("body") } };
		grid.keyPressEngine = Add<KeyPressEngine>("keys");
		grid.tutorialEngine = Add<TutorialEngine>("tutorials");
		grid.hud = Fill(Add<HUD>("hud"));
		grid.hud.scoreEngine = grid.hud.gameObject.AddComponent<ScoreEngine>();
		grid.hud.survivalTime = grid.hud.gameObject.AddComponent<SurvivalTime>();
		grid.hud.gameGrid = grid;
		grid.mainMenu = Add<MainMenu>("menu");
		grid.mainMenu.gameGrid = grid;
		// Enum.GetNames returns names sorted by their values, so screen n is the MainMenuState
		// that comes nth in value order.
		foreach (string screen in Enum.GetNames(typeof(MainMenuState)))
		{
			grid.mainMenu.menuScreens.Add(Add<Transform>(screen, grid.mainMenu).gameObject);
		}
		GameObject camera = new GameObject("camera");
		// Camera.main finds the camera by this tag, and Touch reads its aspect.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		Add<OnTouchDownSetup>("touches");
		// One frame lets the components just added run; SaveData.instance is read only after it.
		Host.Frame(1f / 60f);
		grid.hud.saveData = SaveData.instance;
		return grid;
	}

	// A touchable entry at x on the camera's middle line.
	public static T Entry<T>(string name, GameObject parent, float x) where T : Component, new()
	{
		T c = Add<T>(name, parent.transform);
		c.gameObject.AddComponent<BoxCollider>();
		c.transform.position = new Vector3(x, 0f, 0f);
		return c;
	}

	public static void Touch(float x)
	{
		// Maps world x to a screen pixel, taking the view as 5*aspect world units either side of
		// centre: x=0 gives width/2 and x=5*aspect gives the right edge. The y value is the
		// screen's middle, matching Entry's y=0. One frame then runs so the touch is handled.
		Input.SetTouches(new Touch(new Vector3((x / (5f * Camera.main.aspect) + 1f) / 2f * Screen.width, Screen.height / 2f, 0f), TouchPhase.Began));
		Host.Frame(1f / 60f);
	}

	public static bool Playing(GameGrid grid, SFX sfx)
	{
		return grid.sfxEngine.soundEffectsList[(int)sfx].audioSource.isPlaying;
	}
}

public class RecordsTests : HostReset, IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each one gets a fresh, uniquely named folder
	/// and its own server.
	/// </summary>
	string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "records-" + Guid.NewGuid())).FullName;
	LeaderboardServer server = new LeaderboardServer(0);
	const int beginner = (int)Difficulty.BEGINNER;

	public RecordsTests()
	{
		// The unlocked list is static and would carry over from earlier tests, so it is emptied
		// for every test.
		GooglePlayManager.unlockedAchievements.Clear();
	}

	public void Dispose()
	{
		server.Stop();
		// Deletes recursively, so save files the test wrote go too.
		Directory.Delete(folder, true);
	}

	// The end of a game: its ring wave, the target's circle clear and the end screen.
	GameGrid EndGameScene(out BeatRingVisualizer rings)
	{
		GameGrid grid = RecordsScene.Grid(folder, server.url);
		ColorMap colors = RecordsScene.Add<ColorMap>("colors");
		// Six-entry background color arrays give the ring visualizer colors to read; below, the
		// three pools share one ring asset.
		colors.colorArray = new Color2DArray[] { new Color2DArray { bgColor = new Color[6] } };
		colors.selectedBgColor1 = new Color[6];
		colors.selectedBgColor2 = new Color[6];
		rings = RecordsScene.Add<BeatRingVisualizer>("rings");
		rings.gameGrid = grid;
		rings.colorMap = colors;
		rings.rmsRings = new GameObject("rms");
		GameObject ring = Host.MakeAsset(new GameObject("ring"));
		ring.AddComponent<SpriteRenderer>();
		rings.beatRingPool1 = RecordsScene.Add<ObjectPooler>("pool1");
		rings.beatRingPool2 = RecordsScene.Add<ObjectPooler>("pool2");
		rings.beatRingPool3 = RecordsScene.Add<ObjectPooler>("pool3");
		rings.beatRingPool1.pooledObject = rings.beatRingPool2.pooledObject = rings.beatRingPool3.pooledObject = ring;
		grid.targetAnimations = RecordsScene.Add<TargetAnimations>("target");
		grid.targetAnimations.gameGrid = grid;
		grid.targetAnimations.animator = grid.targetAnimations.gameObject.AddComponent<Animator>();
		grid.endScoreDisplay = RecordsScene.Fill(RecordsScene.Add<EndScoreDisplay>("end"));
		grid.endScoreDisplay.gameGrid = grid;
		grid.endScoreDisplay.saveData = SaveData.instance;
		Host.Frame(1f / 60f);
		return grid;
	}

	static void PlayTo(GameGrid grid, BeatRingVisualizer rings, ulong score, float time)
	{
		// UpdateHighScore records this score and time for mode 0, BEGINNER, with the level text;
		// GameEndFire then starts the end sequence.
		grid.hud.scoreEngine.currentScore = score;
		grid.hud.survivalTime.currentTime = time;
		grid.hud.machLevelText.text = "12.3K";
		grid.hud.UpdateHighScore(0, "LEVEL 3", Difficulty.BEGINNER);
		rings.GameEndFire();
		// Waits at most 60 frames, one second at 60 fps, for the target's CircleClear trigger; the
		// loop stops early once it is set, and the message below is sent either way.
		for (int i = 0; i < 60 && !grid.targetAnimations.animator.triggers.Contains("CircleClear"); i++)
		{
			Host.Frame(1f / 60f);
		}
		// The circle clear animation's event, as the host sends it.
		grid.targetAnimations.gameObject.SendMessage("CircleClearComplete");
	}

	[Fact]
	public void EndOfGameShowsSavesUnlocksAndPostsTheNewRecords()
	{
		// Signed in, so achievements can unlock and the score can post.
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		BeatRingVisualizer rings;
		GameGrid grid = EndGameScene(out rings);
		PlayTo(grid, rings, 123456, 10.1f);

		EndScoreDisplay end = grid.endScoreDisplay;
		// The score shows as twelve zero-padded digits, so 123456 becomes 000000123456; 10.1
		// seconds shows as 10:10.
		Assert.Equal("000000123456", end.machLevelText.text);
		Assert.Equal("NEW RECORD", end.newHighScoreText.text);
		Assert.Equal("10:10 SECONDS", end.bestTimeText.text);
		Assert.Equal("NEW RECORD", end.newBestTimeText.text);
		Assert.True(RecordsScene.Playing(grid, SFX.HighScore));
		Assert.True(end.gameOverPrompt.activeSelf);
		Assert.Equal(new[] { "BEGINNER" }, GooglePlayManager.unlockedAchievements);
		LeaderboardOnline.instance.GetScores(LeaderboardPlatforms.Android, GameModes.ORIGINAL, Difficulty.BEGINNER, true, "", true, 0, 5);
		Assert.Equal(new[] { "1. Player 10:10" }, LeaderboardOnline.instance.scoreRows);

		// Rebuilding from the same folder after a reset shows the records reached disk: the
		// all-time best score, the daily level text and the daily best time.
		Host.Reset();
		RecordsScene.Grid(folder, server.url);
		Assert.Equal(123456UL, SaveData.instance.scoreSavedData.modeScores[0].bestScore[beginner]);
		Assert.Equal("LEVEL 3", SaveData.instance.scoreSavedDataDaily.modeScores[0].levelReached[beginner]);
		Assert.Equal(10.1f, SaveData.instance.timeScoreSavedDataDaily.modeTimeScores[0].bestTime[beginner]);
	}

	[Fact]
	public void SignedOutNothingIsUnlockedOrPosted()
	{
		// No connection state is set here, so the record still shows locally but nothing unlocks
		// or posts.
		BeatRingVisualizer rings;
		GameGrid grid = EndGameScene(out rings);
		PlayTo(grid, rings, 500, 10f);

		Assert.Equal("NEW RECORD", grid.endScoreDisplay.newHighScoreText.text);
		Assert.Empty(GooglePlayManager.unlockedAchievements);
		LeaderboardOnline.instance.GetScores(LeaderboardPlatforms.Android, GameModes.ORIGINAL, Difficulty.BEGINNER, false, "", false, 0, 5);
		Assert.Empty(LeaderboardOnline.instance.scoreRows);
	}

	[Fact]
	public void ALaterDayClearsOnlyTheDailyRecords()
	{
		GameGrid grid = RecordsScene.Grid(folder, server.url);
		SaveData save = SaveData.instance;
		grid.hud.scoreEngine.currentScore = 500;
		grid.hud.survivalTime.currentTime = 20f;
		grid.hud.UpdateHighScore(0, "LEVEL 3", Difficulty.BEGINNER);
		// Clears the flags left by the first play so the next call's results stand alone.
		save.endgameNewHighScore = save.endgameNewHighScoreDaily = save.endgameNewBestTime = save.endgameNewBestTimeDaily = false;

		grid.hud.scoreEngine.currentScore = 400;
		grid.hud.survivalTime.currentTime = 10f;
		// 400 points and 10 seconds both lose to 500 and 20, so no daily record is set; a longer
		// time counts as better.
		grid.hud.UpdateHighScore(0, "LEVEL 2", Difficulty.BEGINNER);
		Assert.False(save.endgameNewHighScoreDaily || save.endgameNewBestTimeDaily);

		// Moving the clock a day ahead starts a new daily period: the same 400 and 10 now set
		// daily records, while the all-time 500 stays.
		save.hoursOffset = 24f;
		grid.hud.UpdateHighScore(0, "LEVEL 2", Difficulty.BEGINNER);
		Assert.True(save.endgameNewHighScoreDaily && save.endgameNewBestTimeDaily);
		Assert.False(save.endgameNewHighScore || save.endgameNewBestTime);
		Assert.Equal(400UL, save.scoreSavedDataDaily.modeScores[0].bestScore[beginner]);
		Assert.Equal(10.0, save.timeScoreSavedDataDaily.modeTimeScores[0].bestTime[beginner]);
		Assert.Equal(500UL, save.scoreSavedData.modeScores[0].bestScore[beginner]);
	}

	[Fact]
	public void ClearDataDeletesTheSavesAndReloadsTheLevelAfterThreeSeconds()
	{
		GameGrid grid = RecordsScene.Grid(folder, server.url);
		// Writes save files so the clear has something to delete.
		SaveData.instance.SaveScore();
		SaveData.instance.SaveStageData();
		Application.loadedLevelName = "Main";
		OptionsEngine options = RecordsScene.Add<OptionsEngine>("options");
		options.mainMenu = grid.mainMenu;
		options.keyPressEngine = grid.keyPressEngine;
		options.orientationObject = new GameObject("orientation");
		for (int i = 0; i < 10; i++)
		{
			options.subMenusList.Add(new GameObject("page" + i));
		}
		Host.Frame(1f / 60f);

		// Files are removed at once, but the reload waits: after 170 frames, about 2.83 s, no
		// level is requested; after 190, about 3.17 s, Main is.
		options.OptionAccept(OptionScreenOption.YESCLEAR);
		Assert.Empty(Directory.GetFiles(folder));
		Host.Frames(170, 1f / 60f);
		Assert.Null(Application.requestedLevel);
		Host.Frames(20, 1f / 60f);
		Assert.Equal("Main", Application.requestedLevel);
	}
}
