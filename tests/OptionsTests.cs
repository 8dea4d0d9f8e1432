/*
 * Drives the options screen through keys, touches and the back button, and checks what it stores
 * in GameData, how pages flip and where the selection lands. MainScene builds the engines, main
 * menu, options pages, HUD, tutorial and a two-camera transition, and places one touch row per
 * option on its page. Tap turns world points into screen touches and runs a frame, and Press sends
 * each key on its own frame. Open builds a scene for one game system and shows the options screen;
 * each test then checks currentOption and currentSuboption after its inputs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The main scene's engines, menu, options screen, tutorial and camera wipe, wired as the scene wires them.
public class MainScene
{
	public GameGrid grid;
	public GameData data;
	public OptionsEngine options;
	public KeyPressEngine keys;
	public CameraTransition cams;
	public OnScreenKeyboardPositioner positioner;
	public GameObject keyboard, backButton;
	/// <summary>
	/// Indexed by OptionScreenOption value; labels are keyed by the name passed to Label.
	/// </summary>
	public OptionColliderCheck[] rows = new OptionColliderCheck[27];
	public Dictionary<string, TextMesh> labels = new Dictionary<string, TextMesh>();

	public static GameObject Child(GameObject parent = null)
	{
		GameObject go = new GameObject();
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	public static T Add<T>(GameObject parent = null) where T : Component, new()
	{
		return Child(parent).AddComponent<T>();
	}

	// A touch target: a unit box at (x, y).
	static T Row<T>(GameObject parent, float x, float y) where T : Component, new()
	{
		T c = Add<T>(parent);
		c.transform.position = new Vector3(x, y, 0f);
		c.gameObject.AddComponent<BoxCollider>();
		return c;
	}

	// Touches begin on these world points (the UI camera looks at the origin), then a frame runs.
	public static void Tap(params Vector3[] points)
	{
		Touch[] touches = new Touch[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			// Maps world to screen for a view 5 units above and below the origin on a 1280 by 720
			// screen, with x narrowed by 9/16: world (-1, -1) becomes (-0.2 * 9/16 + 1) * 640 =
			// 568 and (-0.2 + 1) * 360 = 288.
			touches[i] = new Touch(new Vector2((points[i].x / 5f * 9f / 16f + 1f) * 640f, (points[i].y / 5f + 1f) * 360f), TouchPhase.Began);
		}
		Input.SetTouches(touches);
		Host.Frame(0.02f);
	}

	public static void Press(params string[] buttons)
	{
		foreach (string b in buttons)
		{
			// One frame per key, so each registers as a separate press.
			Input.PressButton(b);
			Host.Frame(0.02f);
		}
	}

	public bool Played(SFX sfx)
	{
		return grid.sfxEngine.soundEffectsList[(int)sfx].audioSource.isPlaying;
	}

	TextMesh Label(string name, GameObject parent)
	{
		TextMesh t = Add<TextMesh>(parent);
		t.gameObject.AddComponent<MeshRenderer>();
		// A later label with the same name replaces the earlier one in labels.
		return labels[name] = t;
	}

	public MainScene(GameSystems system)
	{
		// The main camera sits at z -10 facing the origin, the view that Tap's mapping assumes.
		Add<OnTouchDownSetup>().gameObject.AddComponent<Camera>().tag = "MainCamera";
		Camera.main.transform.position = new Vector3(0f, 0f, -10f);
		grid = Add<GameGrid>();
		GameObject g = grid.gameObject;
		grid.gameOptions = g.AddComponent<GameOptions>();
		grid.gameOptions.gameSystem = system;
		data = grid.gameOptions.gameData;
		// One mode with one stage, so code reading the current stage finds one.
		grid.modeList.Add(new Mode());
		grid.modeList[0].stageList.Add(new Stage());
		keys = grid.keyPressEngine = g.AddComponent<KeyPressEngine>();
		grid.mouseCursor = g.AddComponent<MouseCursor>();
		grid.sfxEngine = g.AddComponent<SoundEffectsEngine>();
		grid.sfxEngine.gameGrid = grid;
		// Sixteen effect slots, each with its own source, so Played can check any SFX value.
		for (int i = 0; i < 16; i++)
		{
			grid.sfxEngine.soundEffectsList.Add(new SFXParams());
			grid.sfxEngine.soundEffectsList[i].audioSource = g.AddComponent<AudioSource>();
		}
		grid.beatSync = g.AddComponent<BeatSync>();
		grid.beatSync.gameGrid = grid;
		grid.beatSync.songList = new List<SongParams> { new SongParams() };
		grid.beatSync.songList[0].baseVolume = 0.8f;
		grid.beatSync.songList[0].audioSourceIntro = g.AddComponent<AudioSource>();
		grid.beatSync.songList[0].audioSourceBody = g.AddComponent<AudioSource>();

		MainMenu menu = grid.mainMenu = Add<MainMenu>();
		menu.gameGrid = grid;
		for (int i = 0; i < 5; i++)
		{
			// Five hidden screens; the OPTIONS one carries the engine, so showing that screen
			// activates it.
			menu.menuScreens.Add(Child());
			menu.menuScreens[i].SetActive(false);
		}
		options = menu.menuScreens[(int)MainMenuState.OPTIONS].AddComponent<OptionsEngine>();
		options.mainMenu = menu;
		options.keyPressEngine = keys;
		keys.optionsEngine = options;
		options.mobileSettings = g.AddComponent<MobileSettings>();
		options.mobileSettings.gameOptions = grid.gameOptions;
		for (int i = 0; i < 10; i++)
		{
			// Ten pages, indexed by OptionSuboption value.
			options.subMenusList.Add(Child(options.gameObject));
		}
		// An arrow and a touch row for every option, the rows on their page in the enum's order.
		int[] pageOf = { 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 5, 6, 6, 9, 9, 9, 9 };
		for (int i = 0; i < 27; i++)
		{
			options.arrowsList.Add(Child(options.gameObject));
			// A page's first row sits at y 4 and each later row one unit lower: option 7, whose
			// page starts at index 6, gets 4 - 7 + 6 = 3.
			rows[i] = Row<OptionColliderCheck>(options.subMenusList[pageOf[i]], 0f, 4f - i + System.Array.IndexOf(pageOf, pageOf[i]));
			rows[i].optionsEngine = options;
			rows[i].optionScreenOption = (OptionScreenOption)i;
		}
		options.orientationObject = rows[(int)OptionScreenOption.ORIENTATION].gameObject;
		for (int i = 0; i < 6; i++)
		{
			// Six on/off labels, the first two on page 2 and the rest on page 1, each named after
			// its OptionOnOffEnum value so tests can read labels["VIRTUALKEYBOARD"] and
			// labels["BACKGROUND"].
			OptionsOnOffUpdater onOff = Label(((OptionOnOffEnum)i).ToString(), options.subMenusList[i < 2 ? 2 : 1]).gameObject.AddComponent<OptionsOnOffUpdater>();
			onOff.gameOptions = grid.gameOptions;
			onOff.optionOnOff = (OptionOnOffEnum)i;
		}
		// The back button sits at (7, 4), outside every page's rows.
		backButton = options.backButton = Row<BackButtonCollider>(null, 7f, 4f).gameObject;
		backButton.GetComponent<BackButtonCollider>().keyPressEngine = keys;
		backButton.AddComponent<BackButton>().gameOptions = grid.gameOptions;
		// Sound page: music and sound colliders, increase at x 3, decrease at x -3; a display for each.
		for (int i = 0; i < 4; i++)
		{
			// Index i sets x by i < 2, y by parity, type to i % 2 and direction to i / 2: i 1 is
			// at (3, -1) with type 1 and direction 0, the collider the volume test taps to raise
			// sound alone.
			SoundVolumeCollider v = Row<SoundVolumeCollider>(options.subMenusList[3], i < 2 ? 3f : -3f, i % 2 == 0 ? 1f : -1f);
			v.gameGrid = grid;
			v.volumeColliderType = (VolumeColliderType)(i % 2);
			v.volumeColliderDirection = (VolumeColliderDirection)(i / 2);
			SoundVolumeDisplayUpdater d = Label("volume " + i, options.subMenusList[3]).gameObject.AddComponent<SoundVolumeDisplayUpdater>();
			d.gameGrid = grid;
			d.volumeType = (VolumeColliderType)(i % 2);
		}
		OrientationDisplay od = Add<OrientationDisplay>(options.subMenusList[9]);
		od.gameGrid = grid;
		// Both landscape texts share one label; the portrait label is expected to turn onColor
		// when selected.
		od.landscapeText = od.landscapeReverseText = Label("LANDSCAPE", od.gameObject);
		od.portraitText = Label("PORTRAIT", od.gameObject);
		od.onColor = Color.green;

		// The on-screen keyboard, and the positioner's page with its size colliders at y -4.
		OnScreenKeyboard osk = Add<OnScreenKeyboard>();
		osk.gameOptions = grid.gameOptions;
		osk.onScreenKeyboardButtons = Child(osk.gameObject);
		keyboard = keys.onScreenKeyboard = osk.gameObject;
		keyboard.SetActive(false);
		positioner = Add<OnScreenKeyboardPositioner>(options.subMenusList[8]);
		positioner.gameGrid = grid;
		positioner.optionsEngine = options;
		positioner.onScreenKeyboard = osk;
		positioner.setPosMessage = Child(positioner.gameObject);
		positioner.setSizeMessage = Child(positioner.gameObject);
		for (int i = 0; i < 3; i++)
		{
			// Types 0, 1, 2 sit at x -2, 0, 2; the tests tap x -2 to set MEDIUM and x 2 to accept.
			OnScreenKeyboardSizeCollider s = Row<OnScreenKeyboardSizeCollider>(positioner.setSizeMessage, 2f * i - 2f, -4f);
			s.positioner = positioner;
			s.type = (OnScreenKeyboardSizeColliderType)i;
		}

		// The HUD, and three tutorial panels, each with its exit collider at y -3.
		grid.hud = Add<HUD>();
		grid.hud.machLevelText = Label("mach", grid.hud.gameObject);
		grid.hud.midgameNew = Child(grid.hud.gameObject);
		grid.hud.hidePosition = new Vector3(0f, 20f, 0f);
		TutorialEngine tutorial = grid.tutorialEngine = Add<TutorialEngine>();
		tutorial.gameGrid = grid;
		tutorial.stretchInRate = tutorial.shrinkOutRate = 4f;
		for (int i = 0; i < 3; i++)
		{
			tutorial.tutorialList.Add(Child(tutorial.gameObject));
			// Each tutorial panel's exit collider sits at y -3.
			TutorialCollider exit = Row<TutorialCollider>(tutorial.tutorialList[i], 0f, -3f);
			exit.tutorialEngine = tutorial;
			exit.keyPressEngine = keys;
		}
		menu.cameraTransition = cams = CameraTransition();
		// The grid shares the transition's audio ring visualiser.
		grid.audioRingVisualizer = cams.audioRingVisualizer;
	}

	// Two cameras, two background drawers, and what a switch recolours (sharing one sprite and one text).
	CameraTransition CameraTransition()
	{
		CameraTransition c = Add<CameraTransition>();
		ColorMap map = c.colorMap = c.gameObject.AddComponent<ColorMap>();
		map.selectedBgColor1 = new Color[6];
		map.selectedBgColor2 = new Color[6];
		// Palettes 0 to 6 each get six background colours.
		for (int i = 0; i < 7; i++)
		{
			map.colorArray[i] = new Color2DArray();
			map.colorArray[i].bgColor = new Color[6];
		}
		GameObject sprite = Add<SpriteRenderer>().gameObject;
		c.camera1 = Add<Camera>();
		c.camera2 = Add<Camera>();
		c.camera2.gameObject.SetActive(false);
		// All four masks and the target are one object, and both mask selectors are one component.
		c.camera1Mask = c.camera2Mask = c.camera1MaskOutline = c.camera2MaskOutline = c.target = Child();
		c.camera1MaskSelector = c.camera2MaskSelector = Add<CameraMaskSelector>();
		c.camera1MaskSelector.masks = c.camera1MaskSelector.maskOutlines = new GameObject[] { sprite, sprite };
		c.transition0rate = c.t0maxSize = 1f;
		c.characterBase = c.characterColor1 = c.characterColor2 = sprite.GetComponent<SpriteRenderer>();
		c.glowColorer = Add<GlowColorer>();
		c.beatRingVisualizer = Add<BeatRingVisualizer>();
		c.beatRingVisualizer.beatRingPool1 = c.beatRingVisualizer.beatRingPool2 = c.beatRingVisualizer.beatRingPool3 = Add<ObjectPooler>();
		// The visualiser's shared pool holds no rings.
		c.beatRingVisualizer.beatRingPool1.pooledAmount = 0;
		c.audioRingVisualizer = Add<AudioRingVisualizer>();
		c.audioRingVisualizer.beatSync = grid.beatSync;
		c.audioRingVisualizer.rmsRing11 = c.audioRingVisualizer.rmsRing12 = c.audioRingVisualizer.rmsRing21 = c.audioRingVisualizer.rmsRing22 = sprite;
		c.healthEngine = Add<HealthEngine>();
		c.healthEngine.infiniteCam1 = c.healthEngine.infiniteCam2 = sprite;
		c.scoreEngine = Add<ScoreEngine>();
		c.chainEngine = Add<ChainEngine>();
		c.survivalTime = Add<SurvivalTime>();
		c.scoreEngine.scoreCam1 = c.scoreEngine.scoreCam2 = c.chainEngine.chainCam1 = c.chainEngine.chainCam2 = c.survivalTime.timeCam1 = c.survivalTime.timeCam2 = Label("hud text", null);
		c.glowColorer.colorMap = c.beatRingVisualizer.colorMap = c.audioRingVisualizer.colorMap = c.healthEngine.colorMap = c.scoreEngine.colorMap = c.chainEngine.colorMap = c.survivalTime.colorMap = map;

		BackgroundDrawerParams bg = Add<BackgroundDrawerParams>();
		bg.gameOptions = grid.gameOptions;
		bg.beatSync = grid.beatSync;
		bg.floorStartX = -2f;
		bg.floorEndX = bg.floorEndY = 2f;
		// Prefabs shared by both drawers: a sky segment holding a mesh, and a sprite tile.
		GameObject segment = Host.MakeAsset(Child());
		segment.AddComponent<MeshFilter>();
		GameObject tile = Host.MakeAsset(Add<SpriteRenderer>().gameObject);
		c.backgroundDrawer1 = Drawer(1, bg, map, tile, segment);
		c.backgroundDrawer2 = Drawer(2, bg, map, tile, segment);
		return c;
	}

	static BackgroundDrawer Drawer(int camNumber, BackgroundDrawerParams bg, ColorMap map, GameObject tile, GameObject segment)
	{
		// Each drawer owns its tile and sky pools under its own object; the horizon, default tile
		// and floor rotator share one sprite.
		BackgroundDrawer d = Add<BackgroundDrawer>();
		d.camNumber = camNumber;
		d.bgParams = bg;
		d.colorMap = map;
		d.floorBuildingTilePool = Add<ObjectPooler>(d.gameObject);
		d.skyBuildingTilePool = Add<ObjectPooler>(d.gameObject);
		d.floorBuildingTilePool.pooledObject = d.skyBuildingTilePool.pooledObject = tile;
		d.sky2Pool = Add<ObjectPooler>(d.gameObject);
		d.sky2Pool.pooledObject = segment;
		d.floorBackgroundTile = Add<SpriteRenderer>(d.gameObject).gameObject;
		d.horizonTile = d.defaultBackgroundTile = d.floorRotator = Add<SpriteRenderer>(d.gameObject).gameObject;
		d.skyTileList = new List<GameObject>();
		d.sky2MeshList = new List<Mesh>();
		return d;
	}
}

public class OptionsTests : HostReset
{
	static MainScene Open(GameSystems system)
	{
		// A frame lets the scene start before the options screen is shown, and another runs after.
		MainScene s = new MainScene(system);
		Host.Frame(0.02f);
		s.grid.mainMenu.ShowScreen(MainMenuState.OPTIONS);
		Host.Frame(0.02f);
		return s;
	}

	static Vector3 At(MainScene s, OptionScreenOption row)
	{
		return s.rows[(int)row].transform.position;
	}

	[Fact]
	public void OptionsPagesFlipStoreAndLeave()
	{
		MainScene s = Open(GameSystems.MOBILE);
		// The screen opens on BACKTOMENU with that row's arrow showing.
		Assert.Equal(OptionScreenOption.BACKTOMENU, s.options.currentOption);
		Assert.True(s.options.arrowsList[(int)OptionScreenOption.BACKTOMENU].activeSelf);
		MainScene.Press("Down", "Confirm");
		Assert.True(s.options.subMenusList[(int)OptionSuboption.SETTINGS].activeSelf);
		// Tapping three on/off rows turns each setting on; the back button and cursor then show.
		MainScene.Tap(At(s, OptionScreenOption.BACKBUTTON));
		MainScene.Tap(At(s, OptionScreenOption.CURSOR));
		MainScene.Tap(At(s, OptionScreenOption.VIRTUALKEYBOARD));
		Host.Frame(0.02f);
		Assert.True(s.data.settingsBackButton && s.data.settingsMouseCursor && s.data.settingsVirtualKeyboard && s.backButton.activeSelf && Screen.showCursor);
		Assert.Equal("ON", s.labels["VIRTUALKEYBOARD"].text);
		// The orientation page, then its PORTRAIT row.
		MainScene.Tap(At(s, OptionScreenOption.ORIENTATION));
		MainScene.Tap(At(s, OptionScreenOption.PORTRAIT));
		Host.Frame(0.02f);
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.Equal(Color.green, s.labels["PORTRAIT"].color);
		// Esc from the orientation page returns to settings on the ORIENTATION row.
		MainScene.Press("Esc");
		Assert.Equal(OptionScreenOption.ORIENTATION, s.options.currentOption);

		// The positioner: a drag places the buttons, a size collider grows them, ACCEPT returns.
		MainScene.Tap(At(s, OptionScreenOption.VIRTUALSIZE));
		Host.Frame(0.02f);
		MainScene.Tap(new Vector3(-1f, -1f, 0f));
		// Screen (352, 216) maps back to world ((0.55 - 1) * 5 * 16 / 9, (0.6 - 1) * 5) = (-4,
		// -2), the stored position.
		Input.SetTouches(new Touch(new Vector2(352f, 216f), TouchPhase.Moved));
		Host.Frames(2, 0.02f);
		Assert.Equal(-4f, s.data.settingsVirtualPositionX, 3);
		Assert.Equal(-2f, s.data.settingsVirtualPositionY, 3);
		// The size collider at x -2 sets MEDIUM, whose button scale is 1.
		MainScene.Tap(new Vector3(-2f, -4f, 0f));
		Assert.Equal(OnScreenKeyboardSize.MEDIUM, s.data.settingsVirtualSize);
		Assert.Equal(Vector3.one, s.keyboard.transform.GetChild(0).localScale);
		MainScene.Tap(new Vector3(2f, -4f, 0f));
		Assert.Equal(OptionSuboption.SETTINGS, s.options.currentSuboption);
		Assert.False(s.keyboard.activeSelf);
		// Opened by confirm on the still-selected row, the positioner stays open.
		MainScene.Press("Confirm");
		Host.Frame(0.02f);
		Assert.Equal(OptionSuboption.VIRTUALPOS, s.options.currentSuboption);
		MainScene.Press("Esc");

		// Graphics: the background goes off and the incoming camera's side is drawn without it.
		MainScene.Press("Esc", "Down", "Confirm", "Down", "Confirm");
		Assert.False(s.data.graphicsBackground);
		// The toggle switches to camera 2, and after 50 frames of 0.02 s camera 1 is off.
		Assert.Equal(2, s.cams.currentCamera);
		Assert.False(s.cams.backgroundDrawer2.floorBackgroundTile.activeSelf);
		Host.Frames(50, 0.02f);
		Assert.False(s.cams.camera1.gameObject.activeSelf);
		Assert.Equal("OFF", s.labels["BACKGROUND"].text);

		// Sound: one step down for music and sound; the music follows at once.
		MainScene.Press("Esc", "Down", "Confirm", "Left");
		Host.Frame(0.02f);
		Assert.Equal(0.9f, s.data.soundVolumeMod, 4);
		// 0.72 is song 0's base 0.8 times the music setting, now 0.9.
		Assert.Equal(0.72f, s.grid.beatSync.audioSourceBody.volume, 4);
		Assert.Equal("9", s.labels["volume 0"].text);

		// The back button steps back like Esc; Esc on the main page leaves through the menu.
		MainScene.Tap(s.backButton.transform.position);
		MainScene.Press("Esc");
		Assert.Equal(MainMenuState.STAGESELECT, s.grid.mainMenu.mainMenuState);
		Assert.False(s.options.gameObject.activeSelf);
		Assert.True(s.Played(SFX.MainMenuExit));
	}

	[Fact]
	public void UpAndDownWrapWithinEachPage()
	{
		// From, key, to; the settings page has its orientation row only on mobile.
		string pc = "SETTINGS Up BACKTOMENU,BACKTOMENU Down SETTINGS,BACKTOMENU Up CREDITS,BACKBUTTON Up BACKSETTINGS,"
			+ "BACKSETTINGS Down BACKBUTTON,BACKSETTINGS Up CURSOR,CURSOR Down BACKSETTINGS,BACKGROUND Up BACKGRAPHICS,"
			+ "BACKGRAPHICS Down BACKGROUND,MUSICVOLUME Up BACKSOUND,BACKSOUND Down MUSICVOLUME,CLEARDATA Up BACKDATA,"
			+ "BACKDATA Down CLEARDATA,NOCLEAR Down YESCLEAR,YESCLEAR Up NOCLEAR,BACKCREDITS Up BACKCREDITS,BACKCREDITS Down BACKCREDITS";
		string mobile = "BACKSETTINGS Up ORIENTATION,CURSOR Down ORIENTATION,ORIENTATION Down BACKSETTINGS,VIRTUALKEYBOARD Up ORIENTATION,"
			+ "VIRTUALSIZE Down BACKSETTINGS,LANDSCAPE Up BACKORIENTATION,BACKORIENTATION Down LANDSCAPE,PORTRAIT Down BACKORIENTATION";
		foreach (string steps in new[] { pc, mobile })
		{
			MainScene s = Open(steps == pc ? GameSystems.PC : GameSystems.MOBILE);
			foreach (string step in steps.Split(','))
			{
				string[] w = step.Split(' ');
				// currentOption is set directly before each key, and the whole step string is
				// compared so a failure names the step.
				s.options.currentOption = System.Enum.Parse<OptionScreenOption>(w[0]);
				MainScene.Press(w[1]);
				Assert.Equal(step, w[0] + " " + w[1] + " " + s.options.currentOption);
			}
		}
	}

	[Fact]
	public void EachPageOpensAtItsBackRowWhichReturns()
	{
		MainScene s = Open(GameSystems.MOBILE);
		// Page row, its back row, the page shown, the page and row the back row returns to.
		string pages = "SETTINGS BACKSETTINGS SETTINGS MAIN SETTINGS,GRAPHICS BACKGRAPHICS GRAPHICS MAIN GRAPHICS,SOUND BACKSOUND SOUND MAIN SOUND,"
			+ "DATA BACKDATA DATA MAIN DATA,CREDITS BACKCREDITS CREDITS MAIN CREDITS,CLEARDATA NOCLEAR CLEAR DATA CLEARDATA,ORIENTATION BACKORIENTATION ORIENTATION SETTINGS ORIENTATION";
		foreach (string page in pages.Split(','))
		{
			string[] w = page.Split(' ');
			s.options.currentOption = System.Enum.Parse<OptionScreenOption>(w[0]);
			MainScene.Press("Confirm");
			// The first Confirm opens the page on its back row; a second Confirm on that row
			// returns.
			Assert.Equal(w[1] + " " + w[2], s.options.currentOption + " " + s.options.currentSuboption);
			Assert.True(s.options.subMenusList[(int)s.options.currentSuboption].activeSelf);
			MainScene.Press("Confirm");
			Assert.Equal(w[3] + " " + w[4], s.options.currentSuboption + " " + s.options.currentOption);
		}
	}

	[Fact]
	public void EscStepsBackAsEachPageSays()
	{
		MainScene s = Open(GameSystems.MOBILE);
		s.options.OptionAccept(OptionScreenOption.DATA);
		s.options.OptionAccept(OptionScreenOption.CLEARDATA);
		// Esc from the clear page skips the data page and lands on MAIN at BACKTOMENU.
		MainScene.Press("Esc");
		Assert.Equal(OptionSuboption.MAIN, s.options.currentSuboption);
		Assert.Equal(OptionScreenOption.BACKTOMENU, s.options.currentOption);
		s.options.OptionAccept(OptionScreenOption.SETTINGS);
		s.options.OptionAccept(OptionScreenOption.ORIENTATION);
		MainScene.Press("Esc");
		Assert.Equal(OptionSuboption.SETTINGS, s.options.currentSuboption);
		Assert.Equal(OptionScreenOption.ORIENTATION, s.options.currentOption);
		// Esc from the positioner hides the keyboard again.
		s.options.OptionAccept(OptionScreenOption.VIRTUALSIZE);
		Host.Frame(0.02f);
		Assert.True(s.keyboard.activeSelf);
		MainScene.Press("Esc");
		Assert.Equal(OptionSuboption.SETTINGS, s.options.currentSuboption);
		Assert.False(s.keyboard.activeSelf);
		// The RESETTING page ignores Esc.
		s.options.DisplaySuboption(OptionSuboption.RESETTING);
		MainScene.Press("Esc");
		Assert.Equal(OptionSuboption.RESETTING, s.options.currentSuboption);
		s.options.DisplaySuboption(OptionSuboption.MAIN);
		MainScene.Press("Esc");
		Assert.Equal(MainMenuState.STAGESELECT, s.grid.mainMenu.mainMenuState);
		// Once the options screen has closed, a further Esc leaves the menu state as it is.
		MainScene.Press("Esc");
		Assert.Equal(MainMenuState.STAGESELECT, s.grid.mainMenu.mainMenuState);
	}

	[Fact]
	public void VolumesStayWithinZeroAndOne()
	{
		MainScene s = Open(GameSystems.PC);
		s.options.OptionAccept(OptionScreenOption.SOUND);
		// Right at the top leaves music at 1.
		MainScene.Press("Right");
		Assert.Equal(1f, s.data.musicVolumeMod);
		// Eleven steps down from 1 would pass 0 by one step; both volumes stop at 0 and the body
		// source goes silent.
		for (int i = 0; i < 11; i++)
		{
			MainScene.Press("Left");
		}
		Host.Frame(0.02f);
		Assert.Equal(0f, s.data.musicVolumeMod);
		Assert.Equal(0f, s.data.soundVolumeMod);
		Assert.Equal(0f, s.grid.beatSync.audioSourceBody.volume);
		Assert.Equal("0", s.labels["volume 1"].text);
		// The collider at (3, -1) raises sound alone, to 0.1.
		MainScene.Tap(new Vector3(3f, -1f, 0f));
		Assert.Equal(0f, s.data.musicVolumeMod);
		Assert.Equal(0.1f, s.data.soundVolumeMod, 4);
	}

	[Fact]
	public void KeyboardSizeWrapsBothWays()
	{
		MainScene s = Open(GameSystems.MOBILE);
		s.options.OptionAccept(OptionScreenOption.VIRTUALSIZE);
		// Decrease gives LARGE and a following increase gives SMALL, so the size wraps at both
		// ends; the buttons scale 1.25 for LARGE and 0.75 for SMALL.
		s.positioner.DecreaseSize();
		Assert.Equal(OnScreenKeyboardSize.LARGE, s.data.settingsVirtualSize);
		Assert.Equal(1.25f, s.keyboard.transform.GetChild(0).localScale.x);
		s.positioner.IncreaseSize();
		Assert.Equal(OnScreenKeyboardSize.SMALL, s.data.settingsVirtualSize);
		Assert.Equal(0.75f, s.keyboard.transform.GetChild(0).localScale.x);
	}
}
