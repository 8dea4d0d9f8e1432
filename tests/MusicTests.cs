/*
 * Checks beat-synchronised playback, tempo changes, pauses and fades, and the ring visualisers
 * that follow the music. Scene5 builds a grid, a colour map and a beat sync whose songs are
 * synthetic clips with a loud click on every beat, so beat times and loudness are known in
 * advance. The test class records the DSP time of each beat through delegateEveryBeat and checks
 * beat counts and the gaps between them. Frames advance in steps of F, 1/60 s.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Builds the parts of the main scene that music, backgrounds and the HUD run on, wired as the scene does.
static class Scene5
{
	public const float F = 1f / 60f;

	public static GameObject Go(GameObject parent = null)
	{
		GameObject g = new GameObject("go");
		g.transform.parent = parent == null ? null : parent.transform;
		return g;
	}
	public static T Add<T>(GameObject parent = null) where T : Component, new() { return Go(parent).AddComponent<T>(); }
	public static GameObject Sprite(GameObject parent = null) { return Add<SpriteRenderer>(parent).gameObject; }
	public static TextMesh Text() { return Add<MeshRenderer>().gameObject.AddComponent<TextMesh>(); }
	/// <summary>
	/// A distinct, predictable colour for each palette and slot.
	/// </summary>
	public static Color Palette(int p, int slot) { return new Color(p * 0.1f, slot * 0.1f, 0.5f); }
	public static int Active(ObjectPooler pool) { return pool.pooledObjects.FindAll(o => o.activeSelf).Count; }

	public static GameGrid Grid()
	{
		GameGrid grid = Add<GameGrid>();
		grid.gameOptions = Add<GameOptions>();
		grid.gameOptions.gameData.musicVolumeMod = 0.5f;
		grid.gameOptions.gameData.graphicsBackground = true;
		grid.gridwidth = grid.gridheight = 8;
		grid.targetAnimations = Add<TargetAnimations>();
		grid.targetAnimations.animator = grid.targetAnimations.gameObject.AddComponent<Animator>();
		return grid;
	}

	public static ColorMap Colors()
	{
		ColorMap colors = Add<ColorMap>();
		colors.selectedBgColor1 = new Color[10];
		colors.selectedBgColor2 = new Color[10];
		for (int p = 0; p < colors.colorArray.Length; p++)
		{
			colors.colorArray[p] = new Color2DArray { bgColor = new Color[10], spriteColor = new Color[] { Color.red, Color.green } };
			for (int i = 0; i < 10; i++) colors.colorArray[p].bgColor[i] = Palette(p, i);
		}
		return colors;
	}

	// A 0.05 s click at 0.8 on each beat over a 0.1 hum, at 8000 Hz.
	static AudioSource Source(GameObject parent, float seconds, float bpm, bool loop)
	{
		// period is samples per beat: 120 bpm gives 0.5 s * 8000 = 4000, of which the first 400
		// samples, 0.05 s, are the click; 90 bpm gives 5333.
		int n = (int)(seconds * 8000), period = (int)(60f / bpm * 8000);
		float[] data = new float[n];
		for (int i = 0; i < n; i++) data[i] = i % period < 400 ? 0.8f : 0.1f * Mathf.Sin(i * 0.17f);
		AudioSource source = Add<AudioSource>(parent);
		// A clip of n samples at 8000 Hz lasts exactly the requested seconds.
		source.clip = AudioClip.Create("song", n, 1, 8000, false);
		source.clip.SetData(data, 0);
		source.loop = loop;
		return source;
	}

	// Song 0: a 2.2 s intro (2 s of beats and 0.2 s overlap) and a 4 s body at 120 bpm; song 1: a 3 s body at 90 bpm.
	public static BeatSync Music(GameGrid grid)
	{
		BeatSync beats = grid.beatSync = Add<BeatSync>();
		beats.tag = "BeatSync";
		beats.gameGrid = grid;
		beats.defaultFadeTime = 1f;
		beats.fadeInTimeMenu = 2f;
		GameObject g = beats.gameObject;
		// Only song 0 has an intro; song 1 starts on its body.
		beats.songList = new List<SongParams> {
			new SongParams { bpm = 120, baseVolume = 0.8f, hasIntro = true, overlapTime = 0.2f, rmsRingMaxSize = 3f, audioSourceIntro = Source(g, 2.2f, 120, false), audioSourceBody = Source(g, 4f, 120, true) },
			new SongParams { bpm = 90, baseVolume = 0.5f, audioSourceIntro = Source(g, 1f, 90, false), audioSourceBody = Source(g, 3f, 90, true) } };
		return beats;
	}

	public static AudioRingVisualizer Rings(GameGrid grid, ColorMap colors)
	{
		AudioRingVisualizer rings = grid.audioRingVisualizer = Add<AudioRingVisualizer>();
		rings.beatSync = grid.beatSync; rings.colorMap = colors;
		rings.rmsRing11 = Sprite(); rings.rmsRing12 = Sprite();
		rings.rmsRing2scaler = Go();
		rings.rmsRing21 = Sprite(rings.rmsRing2scaler); rings.rmsRing22 = Sprite(rings.rmsRing2scaler);
		rings.ring2max = 2f; rings.chainRing2start = 10; rings.chainRing2end = 20;
		return rings;
	}

	public static ObjectPooler Pool(GameObject prefab, int amount, GameObject parent = null)
	{
		ObjectPooler pool = Add<ObjectPooler>(parent);
		pool.pooledObject = prefab;
		pool.pooledAmount = amount;
		// willGrow false caps each pool at pooledAmount, which the ring counts in the tests depend
		// on.
		pool.willGrow = false;
		return pool;
	}

	public static BeatRingVisualizer BeatRings(GameGrid grid, ColorMap colors, int amount)
	{
		// One sprite prefab serves all three pools.
		GameObject ring = Host.MakeAsset(Sprite());
		BeatRingVisualizer rings = Add<BeatRingVisualizer>();
		rings.gameGrid = grid; rings.colorMap = colors; rings.rmsRings = grid.audioRingVisualizer.gameObject;
		rings.beatRingPool1 = Pool(ring, amount); rings.beatRingPool2 = Pool(ring, amount); rings.beatRingPool3 = Pool(ring, amount);
		return rings;
	}
}

public class MusicTests : HostReset
{
	const float F = Scene5.F;
	GameGrid grid;
	ColorMap colors;
	BeatSync beats;
	List<double> fired = new List<double>();

	public MusicTests()
	{
		grid = Scene5.Grid();
		colors = Scene5.Colors();
		beats = Scene5.Music(grid);
		beats.delegateEveryBeat += () => fired.Add(AudioSettings.dspTime);
	}

	void AssertGaps(double beat)
	{
		// Each gap between consecutive beats must be within 0.02 s of the beat, about one 1/60 s
		// frame.
		for (int i = 1; i < fired.Count; i++) Assert.InRange(fired[i] - fired[i - 1], beat - 0.02, beat + 0.02);
	}

	[Fact]
	public void PlaySongBeatsThroughIntroAndBodyAndTheRingsFollow()
	{
		BeatBouncer bouncer = Scene5.Add<BeatBouncer>();
		bouncer.minScale = new Vector3(0.5f, 0.5f, 1); bouncer.maxScale = Vector3.one; bouncer.bounceRatio = 0.25f;
		AudioRingVisualizer rings = Scene5.Rings(grid, colors);
		BeatRingVisualizer beatRings = Scene5.BeatRings(grid, colors, 2);
		Host.Frame(F);
		beats.PlaySong(0, false, false);
		float minBounce = 1f, maxRing = 0f;
		// 240 frames are 4 s; at 0.5 s a beat, the test expects seven beats and the body playing
		// by the end.
		for (int i = 0; i < 240; i++)
		{
			Host.Frame(F);
			minBounce = Mathf.Min(minBounce, bouncer.transform.localScale.x);
			maxRing = Mathf.Max(maxRing, rings.transform.localScale.x);
		}
		Assert.Equal(7, fired.Count);
		Assert.Equal(7, beats.currentBeat);
		AssertGaps(0.5);
		Assert.True(beats.isAudioSourceBodyReallyPlaying());
		// The bouncer is expected to dip to about its minScale of 0.5.
		Assert.InRange(minBounce, 0.5f, 0.55f);
		// The whole click in the window at volume 0.4 gives rms 0.2: 1 + 2 * 0.2.
		Assert.InRange(maxRing, 1.38f, 1.42f);
		beatRings.BeatRingFire();
		beatRings.LifeRingWave();
		// One ring comes from pool 1 at once; the life wave shows two from pool 3 after six
		// frames, and none remain 120 frames later.
		Assert.Equal(1, Scene5.Active(beatRings.beatRingPool1));
		Host.Frames(6, F);
		Assert.Equal(2, Scene5.Active(beatRings.beatRingPool3));
		Host.Frames(120, F);
		Assert.Equal(0, Scene5.Active(beatRings.beatRingPool1) + Scene5.Active(beatRings.beatRingPool3));
		// Eight rings from a pool of two; the grid hears once all are launched, and the rate is kept till they end.
		beatRings.GameEndFire();
		Host.Frames(12, F);
		Assert.Equal(2, Scene5.Active(beatRings.beatRingPool2));
		Assert.Empty(grid.targetAnimations.animator.triggers);
		Host.Frames(16, F);
		Assert.Contains("CircleClear", grid.targetAnimations.animator.triggers);
		Assert.Equal(80f, beatRings.increaseRate);
		Host.Frames(12, F);
		Assert.Equal(20f, beatRings.increaseRate);
	}

	[Fact]
	public void TempoSetsThePitchReschedulesTheBodyAndPauseHoldsTheBeats()
	{
		Host.Frame(F);
		beats.PlaySong(0, false, false);
		Host.Frames(30, F);
		// 150 over the song's 120 bpm is a pitch of 1.25, and the body is rescheduled by the intro
		// span left before 2.1 s, divided by that pitch.
		beats.current_bpm = 150;
		Host.Frame(F);
		Assert.Equal(1.25f, beats.audioSourceBody.pitch);
		Assert.Equal(AudioSettings.dspTime + (2.1 - beats.audioSourceIntro.time) / 1.25, beats.bodyScheduledDSPTime, 3);
		Host.Frames(120, F);
		fired.Clear();
		// 120 frames are 2 s, five beats of 0.4 s at 150 bpm.
		Host.Frames(120, F);
		Assert.Equal(5, fired.Count);
		AssertGaps(0.4);
		beats.PauseMusic();
		float time = beats.audioSourceBody.time;
		// While paused, no beats fire and the body's time stays put.
		Host.Frames(60, F);
		Assert.Equal(5, fired.Count);
		Assert.Equal(time, beats.audioSourceBody.time);
		beats.RestartMusic();
		Host.Frames(60, F);
		// One second after restarting, at least two more beats have fired.
		Assert.True(fired.Count >= 7);
	}

	[Fact]
	public void FadesStopTheSongRiseToItsVolumeOrHandOverToTheNext()
	{
		Host.Frame(F);
		// Song 1's base 0.5 times the music setting 0.5 gives 0.25; half a second into the 1 s
		// fade, about half of it, 0.125, is expected.
		beats.PlaySong(1, false, false);
		beats.FadeMusic(1f);
		Host.Frames(30, F);
		Assert.InRange(beats.audioSourceBody.volume, 0.12f, 0.13f);
		Host.Frames(32, F);
		Assert.False(beats.audioSourceBody.isPlaying);
		// The fade-in starts the intro at 0 and rises toward song 0's 0.8 * 0.5 = 0.4.
		beats.PlaySongFadeIn(0, false);
		Assert.Equal(0f, beats.audioSourceIntro.volume);
		Host.Frames(60, F);
		Assert.InRange(beats.audioSourceIntro.volume, 0.25f, 0.35f);
		Host.Frames(70, F);
		Assert.Equal(0.4f, beats.audioSourceBody.volume, 4);
		// The song already playing is not restarted unless repeatable.
		AudioSource old = beats.audioSourceBody;
		beats.PlaySongWithFade(0, true, false, false, false);
		// Handing over to song 1 first fades the old body, about halfway down from 0.4 after 30
		// frames, and currentSong changes only after it stops.
		beats.PlaySongWithFade(1, true, false, false, false);
		Host.Frames(30, F);
		Assert.Equal(0, beats.currentSong);
		Assert.True(old.isPlaying);
		Assert.InRange(old.volume, 0.15f, 0.25f);
		Host.Frames(40, F);
		fired.Clear();
		Host.Frames(120, F);
		Assert.False(old.isPlaying);
		Assert.Equal(0.25f, beats.audioSourceBody.volume);
		// Song 1's body now plays at 0.25, with beats 60 / 90 s apart.
		AssertGaps(60.0 / 90);
	}
}
