/*
 * Exercises the endless menu, the sound test and the stage map on one shared grid. The constructor
 * wires the grid, beat sync, effects engine and a main camera, then runs a frame. Helpers add each
 * component under test to an inactive object, set its references and only then activate it.
 * Results are read from the first stage's levels through Timing, from whether effect sources are
 * playing, and from label text and animator triggers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : HostReset
{
	/// <summary>
	/// Kept per test instance; stage is the first stage of the only mode, which every endless menu
	/// below retimes and whose songNumber the menus step.
	/// </summary>
	GameGrid grid;
	BeatSync beatSync;
	SoundEffectsEngine sfx;
	Stage stage;

	/// <summary>
	/// The 30000-sample clip at 1000 Hz lasts 30 s, longer than any test runs, so a started source
	/// still reports isPlaying when it is checked.
	/// </summary>
	static AudioSource Source(GameObject go)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = AudioClip.Create("clip", 30000, 1, 1000, false);
		return source;
	}

	// Songs at 120, 150 and 60 bpm, sixteen effects, four chimes, four stages starting at level 1.
	public MenuTests()
	{
		GameObject g = new GameObject("GameGrid");
		grid = g.AddComponent<GameGrid>();
		grid.gameOptions = g.AddComponent<GameOptions>();
		grid.gameOptions.gameData.soundVolumeMod = 0.5f;
		grid.keyPressEngine = g.AddComponent<KeyPressEngine>();
		grid.mainMenu = g.AddComponent<MainMenu>();
		grid.mainMenu.gameGrid = grid;
		Mode mode = new Mode();
		for (int i = 0; i < 4; i++)
		{
			// Songs 0, 1, 2, 0 by i % 3; starting time 9 appears in no expected timing, so every
			// check also proves the menu rewrote it.
			mode.stageList.Add(new Stage { songNumber = i % 3, startingLevel = 1, startingTime = 9f, levelList = new List<Level> { new Level(), new Level() } });
		}
		grid.modeList.Add(mode);
		stage = mode.stageList[0];
		beatSync = grid.beatSync = g.AddComponent<BeatSync>();
		beatSync.gameGrid = grid;
		beatSync.songList = new List<SongParams>();
		float[] bpms = { 120f, 150f, 60f };
		string[] names = { "Alpha", "Beta", "Gamma" };
		for (int i = 0; i < 3; i++)
		{
			// Speed 2, 3, 4 and bouncer 3, 4, 5 differ per song, so the timing arrays show whose
			// defaults were copied.
			beatSync.songList.Add(new SongParams { songName = names[i], bpm = bpms[i], baseVolume = 0.8f, audioSourceIntro = Source(g), audioSourceBody = Source(g), defaultSpeedMultiplier = 2f + i, defaultBouncerScale = 3f + i });
		}
		sfx = grid.sfxEngine = g.AddComponent<SoundEffectsEngine>();
		sfx.gameGrid = grid;
		for (int i = 0; i < 16; i++)
			sfx.soundEffectsList.Add(new SFXParams { baseVolume = 0.8f, audioSource = Source(g), pitchModMin = 0.5f, pitchModMax = 0.6f });
		for (int i = 0; i < 4; i++)
			sfx.increaserSFXList.Add(new SFXParams { audioSource = Source(g) });
		sfx.increaserBaseVolume = 0.6f;
		sfx.increaserCycle = 2;
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<OnTouchDownSetup>();
		Host.Frame(0.02f);
	}

	/// <summary>
	/// Activating after the type and references are set lets activation alone retime the stage; the
	/// endless-type test reads Timing straight after this call, with no frame in between.
	/// </summary>
	EndlessMenu Menu(EndlessType type)
	{
		GameObject go = new GameObject("EndlessMenu");
		go.SetActive(false);
		EndlessMenu menu = go.AddComponent<EndlessMenu>();
		menu.endlessType = type;
		menu.gameGrid = grid;
		menu.beatSync = beatSync;
		menu.keyPressEngine = grid.keyPressEngine;
		go.SetActive(true);
		return menu;
	}

	/// <summary>
	/// Registered as the main menu's sound test, which opens on slot 1, "@ Beta".
	/// </summary>
	SoundTest NewSoundTest()
	{
		GameObject go = new GameObject("SoundTest");
		go.SetActive(false);
		SoundTest soundTest = grid.mainMenu.soundTest = go.AddComponent<SoundTest>();
		soundTest.currentSoundText = go.AddComponent<TextMesh>();
		go.SetActive(true);
		return soundTest;
	}

	bool Played(SFX effect)
	{
		return sfx.soundEffectsList[(int)effect].audioSource.isPlaying;
	}

	/// <summary>
	/// Packs, in this order, the first level's bpm, then the second level's bpm, reset time and
	/// pattern time multiplier, the stage's starting time, the second level's speed multiplier and
	/// bouncer scale, and the grid's auto-complete time, so one comparison checks a whole retiming.
	/// </summary>
	float[] Timing()
	{
		Level level = stage.levelList[1];
		return new float[] { stage.levelList[0].levelBPM, level.levelBPM, level.resetTime, level.patternTimeMultiplier, stage.startingTime, level.levelSpeedMultiplier, level.beatBouncerScale, grid.autoCompleteTime };
	}

	[Fact]
	public void EndlessMenuStepsTheSongByKeyAndTouchAndRetimesTheTheater()
	{
		EndlessMenu menu = Menu(EndlessType.THEATER);
		GameObject down = new GameObject("Down");
		down.transform.position = new Vector3(0f, -2f, 5f);
		down.AddComponent<BoxCollider>();
		EndlessMenuColliders collider = down.AddComponent<EndlessMenuColliders>();
		collider.endlessMenu = menu;
		collider.endlessMenuButton = EndlessMenuButtons.DOWN;

		Input.PressButton("Up");
		Host.Frame(0.02f);
		Assert.Equal(1, stage.songNumber);
		// Song 1 at 150 bpm has a 0.4 s beat: reset, pattern multiplier and starting time are two
		// beats (0.8), auto-complete is four (1.6), and speed 3 and bouncer 4 are song 1's
		// defaults.
		Assert.Equal(new float[] { 150f, 150f, 0.8f, 0.8f, 0.8f, 3f, 4f, 1.6f }, Timing());
		Assert.True(Played(SFX.MenuSwitchUp));

		// World y -2 is screen y 216 on the 720-high screen.
		Input.SetTouches(new Touch(new Vector2(640f, 216f), TouchPhase.Began));
		Host.Frame(0.02f);
		Assert.Equal(0, stage.songNumber);
		Assert.Equal(new float[] { 120f, 120f, 1f, 1f, 1f, 2f, 3f, 2f }, Timing());
		Assert.True(Played(SFX.MenuSwitchDown));
	}

	[Fact]
	public void EachEndlessTypeTimesItsStartingLevelAndSongsWrap()
	{
		// At 120 bpm a beat is 0.5 s; unset speed, bouncer and auto-complete stay 0.
		Menu(EndlessType.ENDLESS);
		Assert.Equal(new float[] { 120f, 120f, 1f, 1f, 2f, 0f, 0f, 0f }, Timing());
		// Each Menu call retimes the same stage: ENDLESS starts after four beats, UNZEN resets and
		// starts after one, and ZEN after two with song 0's speed and bouncer.
		Menu(EndlessType.UNZEN);
		Assert.Equal(new float[] { 120f, 120f, 0.5f, 1f, 0.5f, 0f, 0f, 0f }, Timing());
		Menu(EndlessType.ZEN);
		Assert.Equal(new float[] { 120f, 120f, 1f, 1f, 1f, 2f, 3f, 0f }, Timing());
		EndlessMenu hyper = Menu(EndlessType.HYPERTHEATER);
		Assert.Equal(new float[] { 120f, 120f, 0.5f, 0.5f, 0.5f, 2f, 3f, 1f }, Timing());

		// DOWN from song 0 wraps to song 2; at 60 bpm the one-beat values become 1 and
		// auto-complete becomes 2, while speed and bouncer stay 2 and 3, not song 2's 4 and 5.
		hyper.ButtonPress(EndlessMenuButtons.DOWN);
		Assert.Equal(2, stage.songNumber);
		Assert.Equal(new float[] { 60f, 60f, 1f, 1f, 1f, 2f, 3f, 2f }, Timing());
		hyper.ButtonPress(EndlessMenuButtons.UP);
		Assert.Equal(0, stage.songNumber);

		// In SOUNDTEST the stage stays as it is and the sound test steps instead.
		SoundTest soundTest = NewSoundTest();
		EndlessMenu test = Menu(EndlessType.SOUNDTEST);
		test.ButtonPress(EndlessMenuButtons.UP);
		Assert.Equal("@ Gamma", soundTest.currentSoundText.text);
		test.ButtonPress(EndlessMenuButtons.DOWN);
		Assert.Equal("@ Beta", soundTest.currentSoundText.text);
		Assert.Equal(0, stage.songNumber);
	}

	[Fact]
	public void SoundTestPlaysTheSongTheEffectAndTheChime()
	{
		SoundTest soundTest = NewSoundTest();
		Assert.Equal("@ Beta", soundTest.currentSoundText.text);
		// Sixty 0.02 s frames give 1.2 s of song 1's 0.4 s beats, by which point beat 2 is
		// expected.
		soundTest.TestSound();
		Host.Frames(60, 0.02f);
		Assert.Equal(1, beatSync.currentSong);
		Assert.True(beatSync.songList[1].audioSourceBody.isPlaying);
		Assert.Equal(2, beatSync.currentBeat);

		// Slot 3 + 6 is the seventh effect, CharacterMove, played at 0.8 * 0.5 and pitch 1.
		for (int i = 0; i < 8; i++)
			soundTest.IncrementSelectedSound();
		Assert.Equal("SFX 007", soundTest.currentSoundText.text);
		soundTest.TestSound();
		AudioSource move = sfx.soundEffectsList[(int)SFX.CharacterMove].audioSource;
		Assert.True(move.isPlaying);
		Assert.Equal(new float[] { 0.4f, 1f }, new float[] { move.volume, move.pitch });

		// The slot past the effects climbs the chimes, then cycles the last two.
		for (int i = 0; i < 10; i++)
			soundTest.IncrementSelectedSound();
		Assert.Equal("SFX 017", soundTest.currentSoundText.text);
		List<int> order = new List<int>();
		for (int i = 0; i < 6; i++)
		{
			soundTest.TestSound();
			// increaserValue is one past the chime just played, so this records which chime
			// sounded.
			order.Add(sfx.increaserValue - 1);
		}
		Assert.Equal(new List<int> { 0, 1, 2, 3, 2, 3 }, order);
		Assert.Equal(0.3f, sfx.increaserSFXList[2].audioSource.volume);
	}

	[Fact]
	public void SoundTestWrapsAndEffectsFollowTheirRules()
	{
		SoundTest soundTest = NewSoundTest();
		sfx.increaserValue = 3;
		// Two steps down from slot 1 pass slot 0 and wrap to the last slot, 19.
		soundTest.DecrementSelectedSound();
		soundTest.DecrementSelectedSound();
		// Below 0 is the chime slot, which restarts the chimes.
		Assert.Equal("SFX 017", soundTest.currentSoundText.text);
		Assert.Equal(0, sfx.increaserValue);
		soundTest.IncrementSelectedSound();
		Assert.Equal("@ Alpha", soundTest.currentSoundText.text);

		for (int i = 0; i < 20; i++)
		{
			sfx.PlaySFX(SFX.CharacterMove, true);
			Assert.InRange(sfx.soundEffectsList[(int)SFX.CharacterMove].audioSource.pitch, 0.5f, 0.6f);
		}

		// At value 2 with false, the counter resets to 0 and CompleteDown sounds instead of a
		// chime.
		sfx.increaserValue = 2;
		sfx.PlayIncreaserSFX(false);
		Assert.Equal(0, sfx.increaserValue);
		Assert.True(Played(SFX.CompleteDown));
	}

	[Fact]
	public void StageMapShowsTheStagesSlidesAndTurnsTheCharacter()
	{
		// Stage 0 is unlocked and cleared, 1 only unlocked, 2 cleared but locked, and 3 neither,
		// giving the four ring states expected below.
		grid.modeList[0].stageList[0].unlocked = grid.modeList[0].stageList[0].cleared = true;
		grid.modeList[0].stageList[1].unlocked = true;
		grid.modeList[0].stageList[2].cleared = true;
		grid.currentStage = 1;
		grid.character = new GameObject("Character");

		GameObject prefab = new GameObject("Node");
		prefab.AddComponent<StageMapNode>();
		GameObject ring1 = new GameObject("Ring1") { tag = "BeatCounterRing1" };
		ring1.AddComponent<Animator>().Play("BeatCounterEmpty");
		ring1.transform.parent = prefab.transform;
		GameObject ring2 = new GameObject("Ring2") { tag = "BeatCounterRing2" };
		ring2.AddComponent<Animator>().Play("BeatCounterEmpty");
		ring2.transform.parent = ring1.transform;
		Host.MakeAsset(prefab);

		GameObject mapObject = new GameObject("StageMap");
		mapObject.SetActive(false);
		StageMap map = mapObject.AddComponent<StageMap>();
		map.mainMenu = grid.mainMenu;
		map.stageMapNodePrefab = prefab;
		map.stageMapNodeContainer = new GameObject("Container");
		// Nodes 2 apart put node 3 at x 6, and current stage 1 starts the container at -1 * 2 =
		// -2.
		map.moveRate = 4f;
		map.xDistBetweenNodes = 2f;
		GameObject name = new GameObject("SongName");
		name.AddComponent<TextMesh>();
		name.AddComponent<StageSelectSongName>().gameGrid = grid;
		GameObject button = new GameObject("Button");
		button.AddComponent<Animator>();
		GameObject collider = new GameObject("ButtonCollider");
		collider.transform.position = new Vector3(0f, 0f, 5f);
		collider.AddComponent<BoxCollider>();
		collider.AddComponent<StageSelectButtonCollider>().stageSelectButton = button.AddComponent<StageSelectButton>();
		mapObject.SetActive(true);

		Assert.Equal(4, map.stageMapNodeList.Count);
		Assert.Equal(6f, map.stageMapNodeList[3].transform.localPosition.x);
		Assert.Equal(-2f, map.stageMapNodeContainer.transform.localPosition.x);
		List<string> shown = new List<string>();
		foreach (StageMapNode node in map.stageMapNodeList)
		{
			foreach (Animator ring in new[] { node.beatCounterRing1, node.beatCounterRing2 })
			{
				object beat;
				ring.parameters.TryGetValue("Beat", out beat);
				// Each entry is a ring's triggers joined plus its Beat parameter, so "Enter5" is
				// the Enter trigger with Beat 5 and "" is a ring left alone.
				shown.Add(string.Join(",", ring.triggers) + beat);
			}
		}
		// Cleared: five beats and one; unlocked: one beat; cleared but locked, or locked: nothing.
		Assert.Equal(new[] { "Enter5", "Enter1", "Enter1", "", "", "", "", "" }, shown);

		grid.currentStage = 0;
		// Stage 0 targets x 0: a 0.25 s frame at moveRate 4 moves the container one unit, from -2
		// to -1, and the character's x scale is -1 while it slides.
		Host.Frame(0.25f);
		Assert.Equal(-1f, map.stageMapNodeContainer.transform.localPosition.x);
		Assert.Equal(-1f, grid.character.transform.localScale.x);
		Assert.Equal("@ Alpha", name.GetComponent<TextMesh>().text);
		Host.Frame(0.25f);
		Assert.Equal(1f, grid.character.transform.localScale.x);

		Input.SetTouches(new Touch(new Vector2(640f, 360f), TouchPhase.Began));
		Host.Frame(0.02f);
		Assert.Equal(new List<string> { "ButtonPressed" }, button.GetComponent<Animator>().triggers);

		// Shown again in a mode with more stages, the map builds that mode's nodes.
		Mode more = new Mode();
		for (int i = 0; i < 5; i++)
		{
			more.stageList.Add(new Stage { unlocked = true });
		}
		grid.modeList.Add(more);
		StageMapNode oldNode = map.stageMapNodeList[0];
		grid.gameOptions.gameMode = 1;
		grid.currentStage = 0;
		// Reactivating the map rebuilds the nodes for game mode 1; Unity's == reports the
		// destroyed old node as null.
		mapObject.SetActive(false);
		mapObject.SetActive(true);
		Host.Frame(0.02f);
		Assert.Equal(5, map.stageMapNodeList.Count);
		Assert.Equal(new List<string> { "Enter" }, map.stageMapNodeList[4].beatCounterRing1.triggers);
		Assert.True(oldNode == null);
	}
}
