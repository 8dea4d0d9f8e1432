/*
 * Builds a two-camera scene with one background drawer per camera and checks tile layout, colour
 * stripes, scrolling, the mover's easing, the wipe that switches cameras, and HSL conversion. The
 * constructor fills one BackgroundDrawerParams that every drawer and the mover read, so each rate
 * checked below comes from its values. Transition calls Masks once per camera and Drawer once per
 * camera, and hands the same colour map to every coloured part.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BackgroundTests : HostReset
{
	/// <summary>
	/// Length of every frame run here; each moved distance checked below is a rate times the frame
	/// count times F.
	/// </summary>
	const float F = Scene5.F;
	GameGrid grid;
	ColorMap colors;
	BackgroundDrawerParams bg;

	public BackgroundTests()
	{
		grid = Scene5.Grid();
		colors = Scene5.Colors();
		Scene5.Music(grid);
		bg = Scene5.Add<BackgroundDrawerParams>();
		bg.gameOptions = grid.gameOptions; bg.beatSync = grid.beatSync; bg.backgroundMoverEnabled = true;
		bg.stageSpeedMultiplier = bg.stageSkyScaleMultiplier = bg.stageSkySpeedMultiplier = bg.floorTileScale = 1f;
		bg.floorScrollRateX = bg.floorScrollRateY = 2f; bg.floorScrollRateMultiplierX = bg.floorScrollRateMultiplierY = 1f;
		bg.floorScrollRateMaxMultiplierX = 1.5f; bg.floorScrollRateMinMultiplierX = 0.5f;
		// These bounds fix the tile counts checked later: floor columns -2 to 2 by rows 0 to 1
		// make 10 tiles, and sky columns -3 to 3 make 7.
		bg.floorStartX = -2; bg.floorEndX = 2; bg.floorEndY = 1; bg.floorRecycleX = bg.floorRecycleY = 2;
		bg.skyScrollRate = 1f; bg.skyStartX = -3; bg.skyEndX = 3; bg.skyTileScaleMinY = 1; bg.skyTileScaleMaxY = 3;
		bg.skyStartScale = new Vector3(1, 0, 1); bg.skyEndScale = Vector3.one; bg.bounceRatio = 0.5f; bg.minGrowBPM = 60;
		bg.sky2RotationRate = 10; bg.backgroundOffPosition = new Vector3(0, 0, 50);
	}

	/// <summary>
	/// Builds one drawer for the given camera. Both building-tile pools start with 0 objects, yet
	/// 10 and 7 tiles are active after one frame, so they grow as tiles are laid out. The sky2 pool
	/// holds 12 copies of a two-vertex mesh whose vertex colours carry the palette, and its
	/// BackgroundSky2Rotator turns the pool at sky2RotationRate.
	/// </summary>
	BackgroundDrawer Drawer(int camNumber)
	{
		BackgroundDrawer d = Scene5.Add<BackgroundDrawer>();
		d.camNumber = camNumber; d.bgParams = bg; d.colorMap = colors;
		d.floorRotator = Scene5.Go(d.gameObject);
		d.floorBuildingTilePool = Scene5.Pool(Host.MakeAsset(Scene5.Sprite()), 0, d.floorRotator);
		d.skyBuildingTilePool = Scene5.Pool(Host.MakeAsset(Scene5.Sprite()), 0, d.gameObject);
		GameObject sky2 = Scene5.Go();
		sky2.AddComponent<MeshFilter>().mesh.vertices = new Vector3[] { Vector3.zero, Vector3.right };
		d.sky2Pool = Scene5.Pool(Host.MakeAsset(sky2), 12, d.gameObject);
		d.sky2Pool.gameObject.AddComponent<BackgroundSky2Rotator>().bgParams = bg;
		d.floorBackgroundTile = Scene5.Sprite(d.gameObject); d.horizonTile = Scene5.Sprite(d.gameObject); d.defaultBackgroundTile = Scene5.Sprite(d.gameObject);
		d.skyTileList = new List<GameObject>();
		d.sky2MeshList = new List<Mesh>();
		return d;
	}

	/// <summary>
	/// Builds a selector with two masks under mask and two outline sprites under outline, then
	/// hides both parents so no wipe shows until a switch turns one on.
	/// </summary>
	CameraMaskSelector Masks(out GameObject mask, out GameObject outline)
	{
		CameraMaskSelector masks = Scene5.Add<CameraMaskSelector>();
		mask = Scene5.Go();
		outline = Scene5.Go();
		masks.masks = new GameObject[] { Scene5.Go(mask), Scene5.Go(mask) };
		masks.maskOutlines = new GameObject[] { Scene5.Sprite(outline), Scene5.Sprite(outline) };
		Scene5.Sprite(masks.maskOutlines[0]);
		mask.SetActive(false);
		outline.SetActive(false);
		return masks;
	}

	/// <summary>
	/// Wires a CameraTransition to every HUD part that has a per-camera colour, so one switch can
	/// be checked to recolour each of them. Camera 2 starts inactive, and the target at (1, 2, 0)
	/// is where camera 1's mask is placed. Wipe types 0 and 1 grow at 10 per second and type 100 at
	/// 40, all up to size 20.
	/// </summary>
	CameraTransition Transition()
	{
		CameraTransition ct = Scene5.Add<CameraTransition>();
		ct.colorMap = colors;
		ct.target = Scene5.Go();
		ct.target.transform.position = new Vector3(1, 2, 0);
		ct.camera1 = Scene5.Add<Camera>(); ct.camera2 = Scene5.Add<Camera>();
		ct.camera2.gameObject.SetActive(false);
		ct.camera1MaskSelector = Masks(out ct.camera1Mask, out ct.camera1MaskOutline);
		ct.camera2MaskSelector = Masks(out ct.camera2Mask, out ct.camera2MaskOutline);
		ct.characterBase = Scene5.Add<SpriteRenderer>(); ct.characterColor1 = Scene5.Add<SpriteRenderer>(); ct.characterColor2 = Scene5.Add<SpriteRenderer>();
		ct.glowColorer = Scene5.Add<GlowColorer>();
		ct.glowColorer.colorMap = colors; ct.glowColorer.colorMapNumber = 9;
		ct.glowColorer.glowSprites.Add(Scene5.Add<SpriteRenderer>());
		ct.audioRingVisualizer = Scene5.Rings(grid, colors);
		ct.beatRingVisualizer = Scene5.BeatRings(grid, colors, 1);
		HealthEngine health = ct.healthEngine = Scene5.Add<HealthEngine>();
		health.colorMap = colors; health.infiniteCam1 = Scene5.Sprite(); health.infiniteCam2 = Scene5.Sprite();
		ScoreEngine score = ct.scoreEngine = Scene5.Add<ScoreEngine>();
		score.colorMap = colors; score.colorMapNumber = 7; score.scoreCam1 = Scene5.Text(); score.scoreCam2 = Scene5.Text();
		ChainEngine chain = ct.chainEngine = Scene5.Add<ChainEngine>();
		chain.colorMap = colors; chain.chainCam1 = Scene5.Text(); chain.chainCam2 = Scene5.Text();
		SurvivalTime time = ct.survivalTime = Scene5.Add<SurvivalTime>();
		time.colorMap = colors; time.timeCam1 = Scene5.Text(); time.timeCam2 = Scene5.Text();
		ct.backgroundDrawer1 = Drawer(1); ct.backgroundDrawer2 = Drawer(2);
		ct.transition0rate = ct.transition1rate = 10f; ct.transition100rate = 40f;
		ct.t0maxSize = ct.t1maxSize = ct.t100maxSize = 20f;
		ct.t0OutlineScale = 1.1f; ct.t1OutlineThickness = 0.5f; ct.t1minRotationRate = 30f; ct.t1maxRotationRate = 90f;
		return ct;
	}

	/// <summary>
	/// Reads a tile's tint; the cast throws if the renderer is not a SpriteRenderer.
	/// </summary>
	static Color Colour(GameObject g) { return ((SpriteRenderer)g.renderer).color; }

	[Fact]
	public void DrawsAndScrollsTheBackgroundAndAWipeHandsOverToTheOtherCamera()
	{
		CameraTransition ct = Transition();
		BackgroundDrawer d = ct.backgroundDrawer1;
		// After one frame the drawer has laid out 5 floor columns by 2 rows and 7 sky columns,
		// while camera 2's drawer is still off.
		Host.Frame(F);
		Assert.Equal(10, Scene5.Active(d.floorBuildingTilePool));
		Assert.Equal(7, Scene5.Active(d.skyBuildingTilePool));
		Assert.False(ct.backgroundDrawer2.gameObject.activeSelf);
		// Scrolling right, the stripes run by column: x -2 light, -1 dark.
		Assert.Equal(Scene5.Palette(0, 0), Colour(d.floorBuildingTilePool.pooledObjects[0]));
		// Index 2 is column -1 because the pool fills both rows of a column before it starts the
		// next.
		Assert.Equal(Scene5.Palette(0, 1), Colour(d.floorBuildingTilePool.pooledObjects[2]));
		Assert.Equal(Scene5.Palette(0, 4), d.sky2MeshList[0].colors[0]);
		Vector3 floor = d.floorBuildingTilePool.transform.localPosition, sky = d.skyTileList[0].transform.localPosition;
		float angle = d.sky2Pool.transform.localEulerAngles.z;
		// 15 frames at the shared rates: floor 2 per second moves 0.5, sky 1 per second moves
		// 0.25, and sky2 at 10 degrees per second turns 2.5.
		Host.Frames(15, F);
		Assert.Equal(floor.x - 0.5f, d.floorBuildingTilePool.transform.localPosition.x, 3);
		Assert.Equal(sky.x - 0.25f, d.skyTileList[0].transform.localPosition.x, 3);
		Assert.Equal(angle + 2.5f, d.sky2Pool.transform.localEulerAngles.z, 2);

		// Switching to camera 2 recolours every wired part from palette 2 during the call and
		// turns camera 2 and its drawer on, while camera 1 stays on under its mask at the target.
		ct.SwitchCamera(0, 2, Direction.UP);
		Assert.Equal(2, ct.currentCamera);
		Assert.Equal(Scene5.Palette(2, 9), ct.glowColorer.glowSprites[0].color);
		Assert.Equal(Scene5.Palette(2, 7), ct.scoreEngine.scoreCam2.renderer.material.color);
		Assert.True(ct.camera2.gameObject.activeSelf && ct.backgroundDrawer2.gameObject.activeSelf);
		Assert.Equal(Scene5.Palette(2, 0), Colour(ct.backgroundDrawer2.floorBuildingTilePool.pooledObjects[0]));
		Assert.Equal(new Vector3(1, 2, 0), ct.camera1Mask.transform.localPosition);
		// The wipe's first step runs at the call: 61 steps of 10/60.
		Host.Frames(60, F);
		Assert.Equal(61f / 6f, ct.camera1Mask.transform.localScale.x, 3);
		Assert.Equal(61f / 6f * 1.1f, ct.camera1MaskOutline.transform.localScale.x, 3);
		Assert.True(ct.camera1.gameObject.activeSelf);
		// 61 more steps bring the scale to 122 × 10/60 ≈ 20.3, past t0maxSize 20 (reached at step
		// 120), so the wipe ends and camera 1 and its drawer turn off.
		Host.Frames(61, F);
		Assert.False(ct.camera1Mask.activeSelf);
		Assert.False(ct.camera1.gameObject.activeSelf || d.gameObject.activeSelf);
	}

	[Fact]
	public void ANewerSwitchCutsTheOlderWipeShortAndAnUnknownWipeSwapsAtOnce()
	{
		CameraTransition ct = Transition();
		Host.Frame(F);
		ct.SwitchCamera(1, 3, Direction.LEFT, 2f);
		Host.Frames(10, F);
		Assert.Equal(0, ct.camera1MaskSelector.currentMask);
		// For a type 1 wipe the outline is the mask's scale plus t1OutlineThickness 0.5, not a
		// multiple of it.
		Assert.Equal(ct.camera1Mask.transform.localScale.x + 0.5f, ct.camera1MaskOutline.transform.localScale.x, 3);
		// A type 100 switch in the middle of the type 1 wipe drops camera 1's mask and sets
		// currentCamera back to 1, then runs under camera 2's mask with both cameras on.
		ct.SwitchCamera(100, 4, Direction.DOWN, false, false);
		Host.Frame(F);
		Assert.Equal(1, ct.currentCamera);
		Assert.False(ct.camera1Mask.activeSelf);
		Assert.True(ct.camera2Mask.activeSelf && ct.camera1.gameObject.activeSelf && ct.camera2.gameObject.activeSelf);
		Assert.Equal(Color.white, ct.camera2MaskSelector.maskOutlineSprites[0].color);
		Assert.Equal(Vector3.one, ct.backgroundDrawer1.skyBuildingTilePool.transform.localScale);
		// Type 100 grows at 40 per second, so 30 frames reach t100maxSize 20 and camera 2 and its
		// drawer turn off.
		Host.Frames(30, F);
		Assert.False(ct.camera2.gameObject.activeSelf || ct.backgroundDrawer2.gameObject.activeSelf);
		// Type 7 has no wipe rate set, and the cameras swap during the call itself.
		ct.SwitchCamera(7, 5, Direction.RIGHT);
		Assert.False(ct.camera1.gameObject.activeSelf);
		Assert.True(ct.camera2.gameObject.activeSelf);
		// Mask number 5 is beyond the selector's two masks; mask 1 and its outline must stay
		// hidden.
		ct.camera1MaskSelector.changeMask(5);
		Assert.False(ct.camera1MaskSelector.masks[1].activeSelf || ct.camera1MaskSelector.maskOutlines[1].activeSelf);
	}

	[Fact]
	public void UpStripesByRowAndBackgroundOffLeavesTheBackdropWhileTheMoverEases()
	{
		BackgroundDrawer d = Drawer(1);
		BackgroundMover mover = Scene5.Add<BackgroundMover>();
		mover.bgParams = bg; mover.gameGrid = grid; mover.backgroundGroup1 = Scene5.Go(); mover.backgroundGroup2 = Scene5.Go();
		mover.maxGroupPositionX = new Vector3(2, 0, 0); mover.maxGroupPositionY = new Vector3(0, 1, 0);
		mover.positionRateX = mover.positionRateY = 1f;
		// With targetX at 7 the mover's target x comes out equal to maxGroupPositionX's 2.
		grid.targetX = 7;
		Host.Frames(30, F);
		// With no song the tempo is held at 60 bpm: the sky is in the last frame of its half-beat grow.
		Assert.InRange(d.skyBuildingTilePool.transform.localScale.y, 0.95f, 1f);
		Assert.Equal(new Vector3(2, -0.75f, 0), mover.positionTarget);
		// At positionRate 1 each axis moves at most 30 × F = 0.5 in 30 frames, so the group is
		// still short of the target on both axes.
		Assert.Equal(new Vector3(0.5f, -0.5f, 0), mover.backgroundGroup1.transform.localPosition);
		Host.Frames(120, F);
		// 150 frames in all are enough to close the gap of 2 in x and 0.75 in y.
		Assert.Equal(new Vector3(2, -0.75f, 0), mover.backgroundGroup2.transform.localPosition);
		// The mover has changed the floor scroll multiplier from 1, within the min 0.5 and max 1.5
		// set in the constructor.
		Assert.Equal(0.5f + 0.875f, bg.floorScrollRateMultiplierX, 4);
		bg.backgroundMoverEnabled = false;
		// Scrolling up, the stripes run by row, so index 1, the second row of the first column, is
		// dark.
		d.SetBackground(0, Direction.UP, false);
		Assert.Equal(Scene5.Palette(0, 1), Colour(d.floorBuildingTilePool.pooledObjects[1]));
		// With the background option off, SetBackground hides every tile, the sky2 pool, the floor
		// backdrop and the horizon, and parks the default tile at backgroundOffPosition.
		grid.gameOptions.gameData.graphicsBackground = false;
		d.SetBackground(0, Direction.LEFT);
		Assert.Equal(0, Scene5.Active(d.floorBuildingTilePool) + Scene5.Active(d.skyBuildingTilePool));
		Assert.False(d.sky2Pool.gameObject.activeSelf || d.floorBackgroundTile.activeSelf || d.horizonTile.activeSelf);
		Assert.Equal(bg.backgroundOffPosition, d.defaultBackgroundTile.transform.localPosition);
	}

	[Fact]
	public void HslConvertsBothWays()
	{
		HSLColor magenta = new Color(1, 0, 1), light = new Color(1, 0.5f, 0.5f);
		Assert.Equal(300f, magenta.h);
		// (1, 0.5, 0.5) has max 1 and min 0.5, so l is their mean 0.75; since l is above 0.5, s is
		// (max - min) / (2 - max - min) = 1.
		Assert.Equal(new Vector3(0f, 1f, 0.75f), new Vector3(light.h, light.s, light.l));
		// Converting to HSL and back keeps the alpha of 0.5.
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.5f), (Color)new HSLColor(new Color(0.2f, 0.4f, 0.6f, 0.5f)));
		// For l 0.75 and s 0.5 the chroma is (1 - |2l - 1|) × s = 0.25 and the base is l - 0.125 =
		// 0.625; hue 240 adds the chroma to blue only.
		Assert.Equal(new Color(0.625f, 0.625f, 0.875f), new HSLColor(240, 0.5f, 0.75f).ToRGBA());
	}
}
