/*
 * Exercises the in-game HUD pieces one component at a time on a shared grid and colour map: the Hz
 * and time readouts, the checkpoint and song-name banners, the chain and survival counters,
 * hearts, alerts, time alerts, warnings, time rings and the Hz label. Each test wires only the
 * fields its component reads, runs frames of fixed length, and checks positions, scales, colours
 * and texts against values worked out from the rates it set. Frames of Q, a quarter second, keep
 * the timer arithmetic exact.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudTests : HostReset
{
	const float F = Scene5.F, Q = 0.25f;
	GameGrid grid;
	ColorMap colors;

	public HudTests()
	{
		grid = Scene5.Grid();
		colors = Scene5.Colors();
	}

	[Fact]
	public void HudShowsHzTimeCheckpointSongNameBannersChainAndSurvivalTime()
	{
		HUD hud = Scene5.Add<HUD>();
		hud.machLevelText = Scene5.Text(); hud.timeText = Scene5.Text(); hud.checkpointText = Scene5.Text();
		ColorCyclerAlpha cycler = hud.checkpointColorCycler = hud.checkpointText.gameObject.AddComponent<ColorCyclerAlpha>();
		cycler.textMeshList = new List<TextMesh> { hud.checkpointText }; cycler.colorRate = 1f; cycler.colorAlphaMax = 1f; cycler.enabled = false;
		hud.animator = hud.gameObject.AddComponent<Animator>();
		hud.songName = Scene5.Text(); hud.songNameObject = hud.songName.gameObject;
		// Each slide step moves songSlideRate × Q = 2.5 between x 10 and x 5, and songShowTime 1
		// is four frames.
		hud.songHidePosition = new Vector3(10, 0, 0); hud.songShowPosition = new Vector3(5, 0, 0); hud.songSlideRate = 10f; hud.songShowTime = 1f;
		hud.midgameNew = Scene5.Go(); hud.midgameNewText = Scene5.Text(); hud.midgameNewDisplayTime = 2f;
		Scene5.Music(grid);
		Scene5.Rings(grid, colors);
		ChainEngine chain = Scene5.Add<ChainEngine>();
		chain.gameGrid = grid; chain.chainCam1 = Scene5.Text(); chain.chainCam2 = Scene5.Text(); chain.chainAnimator = chain.gameObject.AddComponent<Animator>();
		SurvivalTime survival = Scene5.Add<SurvivalTime>();
		survival.timeCam1 = Scene5.Text(); survival.timeCam2 = Scene5.Text();
		Host.Frame(Q);
		hud.IncrementMachLevel(1, 3);
		Assert.Equal("0.3", hud.machLevelText.text);
		Assert.Equal("Beat", hud.animator.currentState);
		hud.IncrementMachLevel(3, 12);
		Assert.Equal("0.1K", hud.machLevelText.text);
		hud.ResetTime(10f);
		survival.ResetTime();
		// Ten frames of Q are 2.5 seconds: the countdown from 10 reads 7.5 as "7:50", and survival
		// time reads 2.5 as "2:50".
		Host.Frames(10, Q);
		hud.UpdateTime();
		survival.UpdateTime();
		Assert.Equal("TIME 7:50", hud.timeText.text);
		Assert.Equal("SURVIVAL TIME   2:50", survival.timeCam2.text);
		hud.PauseTime();
		// While paused, four more frames leave the countdown at 7:50.
		Host.Frames(4, Q);
		hud.UpdateTime();
		Assert.Equal("TIME 7:50", hud.timeText.text);
		// A start 2.5 seconds back counts 2.5 of the 10 as spent, leaving 7.5, and AddTime's 1.25
		// makes 8.75.
		hud.StartTime((float)AudioSettings.dspTime - 2.5f);
		hud.AddTime(1.25f);
		hud.UpdateTime();
		Assert.Equal("TIME 8:75", hud.timeText.text);
		hud.SetCheckpoint(3, false);
		Host.Frame(Q);
		Assert.Equal("STAGE CLEAR IN 03", hud.checkpointText.text);
		Assert.Equal(0.5f, hud.checkpointText.color.a);
		hud.SetCheckpoint(8, false);
		Assert.Equal(1f, hud.checkpointText.color.a);

		// The call itself takes the first step, from 10 to 7.5. One frame then reaches 5, four
		// frames hold it for the show time, and two more slide it back to 10.
		hud.ShowSongName("ONE");
		Assert.Equal(7.5f, hud.songNameObject.transform.localPosition.x);
		Host.Frames(5, Q);
		Assert.Equal(5f, hud.songNameObject.transform.localPosition.x);
		Host.Frames(2, Q);
		Assert.Equal(10f, hud.songNameObject.transform.localPosition.x);
		hud.ShowMidgameNewHighScore(Difficulty.NORMAL);
		Host.Frames(2, Q);
		hud.ShowMidgameNewBestTime(Difficulty.NORMAL);
		Assert.Equal("NEW BEST TIME \nNEW HIGH SCORE", hud.midgameNewText.text);
		// Nine frames after the high-score notice it is still up, past the 8 frames of
		// midgameNewDisplayTime, because the best-time notice restarted the timer; the eighth
		// frame after that clears it.
		Host.Frames(7, Q);
		Assert.True(hud.midgameNew.activeSelf);
		Host.Frame(Q);
		Assert.Null(hud.midgameNewScore);

		// The chain text on camera 2 and the second RMS ring of the audio ring both follow the
		// count, and ResetChain hides that ring again.
		for (int i = 0; i < 15; i++) chain.IncrementChain();
		Assert.Equal("15 CHAIN", chain.chainCam2.text);
		Assert.Equal(1.5f, grid.audioRingVisualizer.rmsRing2scaler.transform.localScale.x);
		chain.ResetChain();
		Assert.Equal("ResetChain", chain.chainAnimator.triggers[chain.chainAnimator.triggers.Count - 1]);
		Assert.False(grid.audioRingVisualizer.rmsRing2scaler.activeSelf);
	}

	[Fact]
	public void HeartsGrowInBlinkOutRefillAndGoInfinite()
	{
		HealthEngine h = Scene5.Add<HealthEngine>();
		h.colorMap = colors; h.colorMapNumber = 6; h.totalHearts = 3; h.lifeLossBlinkTime = 0.1f; h.OneUpShowTime = 1f;
		GameObject container = Scene5.Go();
		Scene5.Go(container);
		GrowInShrinkOut g = container.AddComponent<GrowInShrinkOut>();
		// Hearts grow and shrink at 4 per second, so a full grow takes 15 frames of F, and they
		// slide down at 2 per second while shrinking.
		g.growRate = g.shrinkRate = 4f; g.slideRate = 2f;
		h.fullHeartObjectContainer = h.emptyHeartObjectContainer = Host.MakeAsset(container);
		h.fullHeartObjectCam1 = h.fullHeartObjectCam2 = h.emptyHeartObjectCam1 = h.emptyHeartObjectCam2 = Host.MakeAsset(Scene5.Sprite());
		h.heartObjectParent = Scene5.Go();
		h.infiniteContainer = Scene5.Go(); h.infiniteCam1 = Scene5.Sprite(h.infiniteContainer); h.infiniteCam2 = Scene5.Sprite(h.infiniteContainer);
		h.OneUpObject = Scene5.Go();
		Host.Frame(F);
		List<GameObject> full = h.fullHeartContainerList;
		// Two hearts are shown; the second starts at scale 0 and grows in.
		h.SetMaxHearts(2);
		h.SetCurrentHearts(2);
		Assert.Equal(0f, full[1].transform.localScale.x);
		Host.Frames(15, F);
		Assert.Equal(Vector3.one, full[1].transform.localScale);
		// Losing both hearts blinks them white for lifeLossBlinkTime 0.1, six frames, before the
		// palette colour returns.
		h.SetCurrentHearts(0);
		SpriteRenderer heart1 = h.fullHeartCam1List[1].GetComponent<SpriteRenderer>();
		Assert.Equal(Color.white, heart1.color);
		Host.Frames(7, F);
		Assert.Equal(Scene5.Palette(0, 6), heart1.color);
		// The shrink starts at once: after seven frames the scale is near 1 - 4 × 7/60 ≈ 0.53 and
		// y near -2 × 7/60 ≈ -0.23.
		Assert.True(full[1].transform.localPosition.y < -0.1f && full[1].transform.localScale.x < 0.7f);
		Host.Frames(10, F);
		// In 17 frames the hearts shrink by more than their full scale of 1, so both are hidden.
		Assert.False(full[0].activeSelf || full[1].activeSelf);
		h.SetCurrentHearts(2);
		Host.Frames(15, F);
		// After a refill, one heart is lost, and the call below catches it four frames into its
		// shrink.
		h.SetCurrentHearts(1);
		Host.Frames(4, F);
		// Grown back in mid-shrink, the heart stops sliding and blinking.
		h.SetCurrentHearts(2);
		Color blink = heart1.color;
		Host.Frames(15, F);
		Assert.Equal(Vector3.one, full[1].transform.localScale);
		Assert.Equal(0f, full[1].transform.localPosition.y);
		Assert.Equal(blink, heart1.color);
		// In infinite mode the hearts are hidden and the infinite sprites shown. The one-up lasts
		// OneUpShowTime 1, sixty frames, so it is up at 20 frames and gone by 65.
		h.SetInfinite();
		h.ShowOneUp();
		Host.Frames(20, F);
		Assert.True(h.infiniteContainer.activeSelf && h.OneUpObject.activeSelf);
		Assert.False(full[1].activeSelf || h.emptyHeartContainerList[1].activeSelf);
		Host.Frames(45, F);
		Assert.False(h.OneUpObject.activeSelf);
		// Setting a maximum heart count ends infinite mode.
		h.SetMaxHearts(3);
		Assert.False(h.infinite || h.infiniteContainer.activeSelf);
	}

	[Fact]
	public void AlertsTakeTurnsAndTimeAlertsRiseFadeAndGoBackToThePool()
	{
		AlertEngine al = Scene5.Add<AlertEngine>();
		al.scaler = Scene5.Go();
		for (int i = 0; i < 2; i++)
		{
			GameObject alert = Scene5.Go(al.scaler);
			AlertSpriteColorChanger sc = Scene5.Add<AlertSpriteColorChanger>(alert);
			sc.colorMap = colors; sc.camNumber = 2; sc.spriteRenderer = sc.gameObject.AddComponent<SpriteRenderer>();
			AlertTextColorChanger tc = Scene5.Add<AlertTextColorChanger>(alert);
			tc.colorMap = colors; tc.camNumber = 1; tc.gameObject.AddComponent<MeshRenderer>();
			alert.SetActive(false);
			al.alertList.Add(alert);
		}
		// Alerts grow from 0.2 to 1 at 4 per second and shrink at 5 per second.
		al.startingSize = 0.2f; al.fullSize = 1f; al.growRate = 4f; al.shrinkRate = 5f;
		Host.Frame(F);
		// Background palette 3 is set for camera 2 only: the sprite changer set to camera 2 picks
		// it up, and the text changer on camera 1 keeps palette 0.
		colors.SetBgColor(2, 3);
		al.SendAlert(0, 1f, false);
		Host.Frames(3, F);
		Assert.Equal(0, al.currentAlert);
		// The call plus three frames give four grow steps of 4/60, so the scale is 0.2 + 16/60.
		Assert.Equal(0.2f + 16f / 60f, al.scaler.transform.localScale.x, 3);
		Assert.Equal(Scene5.Palette(3, 6), ((SpriteRenderer)al.alertList[0].transform.GetChild(0).gameObject.renderer).color);
		Assert.Equal(Scene5.Palette(0, 6), al.alertList[0].transform.GetChild(1).gameObject.renderer.material.color);
		// A second alert sent while the first shows does not replace the current one.
		al.SendAlert(1, 1f, false);
		Assert.Equal(0, al.nextAlert);
		al.SendAlert(1, 0.5f, true);
		Host.Frames(30, F);
		Assert.True(al.alertList[1].activeSelf);
		Assert.False(al.alertList[0].activeSelf);
		al.ClearAlert();
		// ClearAlert shrinks at 5 per second; 15 frames take 1.25 off a scale of at most 1, so the
		// alert is gone and currentAlert is back to -1.
		Host.Frames(15, F);
		Assert.Equal(-1, al.currentAlert);
		Assert.False(al.alertList[1].activeSelf);

		TimeAlertParams tp = Scene5.Add<TimeAlertParams>();
		tp.tag = "TimeAlertParams";
		tp.movement = Vector3.up; tp.offset = new Vector3(0, 0.5f, 0); tp.startAlpha = 1f; tp.fadeRate = 2f; tp.healthAlertOffset = -Vector3.up; tp.offsetTime = 0.5f;
		GameObject prefab = Scene5.Text().gameObject;
		prefab.AddComponent<TimeAlertText>();
		TextMeshPooler pool = Scene5.Add<TextMeshPooler>();
		pool.pooledObject = Host.MakeAsset(prefab); pool.pooledAmount = 1; pool.pooledTextMeshs = new List<TextMesh>();
		TimeAlertEngine ta = Scene5.Add<TimeAlertEngine>();
		// A lastLifeAlertTime of -10 is far outside offsetTime 0.5, so the first time alert gets
		// no extra offset.
		ta.timeAlertPool = pool; ta.timeAlertParams = tp; ta.target = Scene5.Go(); ta.lastLifeAlertTime = -10f;
		ta.target.transform.position = new Vector3(1, 2, 0);
		Host.Frame(F);
		// Three alerts from a pool of one grow the pool to three.
		ta.ShowTimeAlert(1.5f);
		ta.ShowTimeLifeAlert(2f);
		ta.ShowTimeAlert(0.5f);
		Assert.Equal(3, pool.pooledObjects.Count);
		Assert.Equal("-1 LIFE, +2.00 SEC", pool.pooledTextMeshs[1].text);
		Assert.Equal(new Vector3(1, 2.5f, 0), pool.pooledTextMeshs[0].transform.localPosition);
		// A time alert that comes within offsetTime of a life alert also takes healthAlertOffset:
		// 2 + 0.5 - 1 = 1.5.
		Assert.Equal(new Vector3(1, 1.5f, 0), pool.pooledTextMeshs[2].transform.localPosition);
		// In 15 frames the text rises 0.25 at movement 1 per second and fades by 2 × 0.25 = 0.5
		// from alpha 1.
		Host.Frames(15, F);
		Assert.Equal(new Vector3(1, 2.75f, 0), pool.pooledTextMeshs[0].transform.localPosition);
		Assert.InRange(pool.pooledTextMeshs[0].color.a, 0.5f, 0.54f);
		// By 35 frames the alpha of 1 - 2 × 35/60 is below zero, and every pooled text is inactive
		// again.
		Host.Frames(20, F);
		Assert.Empty(pool.pooledObjects.FindAll(o => o.activeSelf));
	}

	[Fact]
	public void WarningsTimeRingsAndTheHzLabelKeepTheirTimesAndPlaces()
	{
		WarningEngine w = Scene5.Add<WarningEngine>();
		w.gameGrid = grid; w.wrongInputMessageTime = 1f; w.getReadyMessageTime = 2f;
		w.warningMessageKeyboardModeMain = Scene5.Go(); w.warningMessageMouseModeMain = Scene5.Go(); w.warningMessageKeyboardMode = Scene5.Go(); w.warningMessageMouseMode = Scene5.Go();
		w.warningMessageGetReady = Scene5.Go(); w.warningMessageGameStart = Scene5.Go(); w.warningMessageUnlockStage = Scene5.Go(); w.warningMessageGameCenter = Scene5.Go();
		grid.sfxEngine = Scene5.Add<SoundEffectsEngine>();
		grid.sfxEngine.gameGrid = grid;
		// The eight sound slots cover the BadChoice index read below.
		for (int i = 0; i < 8; i++) grid.sfxEngine.soundEffectsList.Add(new SFXParams { audioSource = Scene5.Add<AudioSource>() });
		TimeRing ring = Scene5.Add<TimeRing>();
		ring.colorMap = colors; ring.maxScale = 2f; ring.minScale = 0.5f; ring.timeRingCam1 = Scene5.Sprite(); ring.timeRingCam2 = Scene5.Sprite();
		HzPosition hz = Scene5.Add<HzPosition>();
		hz.textMatch = Scene5.Text(); hz.offset = new Vector3(0.5f, 0, 0);
		Host.Frame(Q);
		w.HideWarningMessages();
		// Get-ready stays up past four frames of Q, one second, because getReadyMessageTime is 2.
		w.ShowWarningMessage(WarningType.GETREADY, 1);
		Host.Frames(4, Q);
		Assert.True(w.warningMessageGetReady.activeSelf);
		// A newer message hides the older and cancels its timer.
		w.ShowWarningMessage(WarningType.WRONG_INPUT_RESTARTSCREEN, 2);
		Assert.False(w.warningMessageGetReady.activeSelf || w.warningMessageKeyboardMode.activeSelf);
		Assert.True(w.warningMessageMouseMode.activeSelf && grid.sfxEngine.soundEffectsList[(int)SFX.BadChoice].audioSource.isPlaying);
		// wrongInputMessageTime 1 is four frames of Q, after which the mouse-mode message is
		// hidden.
		Host.Frames(4, Q);
		Assert.False(w.warningMessageMouseMode.activeSelf);

		// The ring shrinks from maxScale 2 to minScale 0.5 over the 3 seconds given. After 1.5
		// seconds, 6 frames, it is 2 - 0.75 = 1.25; it is still active at 3 seconds and off one
		// frame later.
		ring.TimeRingActivate(1, new Vector3(1, 2, 0), 3f);
		Assert.Equal(Scene5.Palette(0, 8), ((SpriteRenderer)ring.timeRingCam1.renderer).color);
		Host.Frames(6, Q);
		Assert.Equal(1.25f, ring.timeRingCam1.transform.localScale.x);
		Host.Frames(6, Q);
		Assert.True(ring.IsActive(1));
		Host.Frame(Q);
		Assert.False(ring.IsActive(1));
		// The label keeps to the right of its text as the text grows.
		hz.textMatch.text = "0.3";
		Host.Frame(Q);
		// 3.5 is the text's right edge plus the offset of 0.5; one more character moves the label
		// 1 further, to 4.5.
		Assert.Equal(3.5f, hz.transform.position.x);
		hz.textMatch.text = "12.5";
		Host.Frame(Q);
		Assert.Equal(4.5f, hz.transform.position.x);
	}
}
