/*
 * Runs the loader scene and small startup components frame by frame. LoaderScene wires the
 * loader's screens, sounds and sign-in part with a three-second wait, optionally stores a social
 * save, and runs the first frame. Press sends any key or a named button and runs one more frame.
 * The loader tests follow the paths from the first key: sign-in then a refused licence, a stored
 * save that skips sign-in, and a sign-in that times out, each ending on a key that requests Main,
 * and Esc, which quits. The rest cover the loading screen, the first-frame flag and the
 * achievement status text.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartupTests : HostReset
{
	/// <summary>
	/// One frame at 60 fps, so 60 frames make one second.
	/// </summary>
	const float frame = 1f / 60f;

	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// worldPositionStays false keeps the local transform as made; the object starts
			// inactive whether or not it has a parent.
			go.transform.SetParent(parent.transform, false);
		}
		go.SetActive(false);
		return go;
	}

	// The loader scene as the example wires it, with socialSave stored (or none when null); runs its first frame.
	static Loader LoaderScene(string socialSave)
	{
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StartupTests")).FullName;
		string file = Path.Combine(Application.persistentDataPath, "SocialSave.xml");
		if (socialSave == null)
		{
			// File.Delete does nothing when the file is absent, so a null save also works on a
			// fresh folder.
			File.Delete(file);
		}
		else
		{
			File.WriteAllText(file, socialSave);
		}
		new GameObject("social").AddComponent<Social>();
		new GameObject("socialSaveState").AddComponent<SocialSaveState>();
		Loader loader = new GameObject("loader").AddComponent<Loader>();
		loader.warning = new GameObject("warning");
		loader.pressStartText = loader.warning.AddComponent<Text>();
		loader.loading = Hidden("loading", null);
		loader.signIn = Hidden("signIn", null);
		loader.signInFailedText = Hidden("signInFailed", null);
		loader.licenseFailedText = Hidden("licenseFailed", null);
		loader.sfxOK = new GameObject("ok").AddComponent<AudioSource>();
		loader.sfxBAD = new GameObject("bad").AddComponent<AudioSource>();
		loader.loaderSignIn = loader.signIn.AddComponent<LoaderSignIn>();
		loader.loaderSignIn.loader = loader;
		// Three seconds is 180 frames, which AnUnreachableSignInFailsOnceWaitTimeHasPassed
		// brackets with 170 and 190.
		loader.loaderSignIn.waitTime = 3f;
		loader.loaderSignIn.iosConnect = Hidden("ios", loader.signIn);
		loader.loaderSignIn.googlePlayConnect = Hidden("connect", loader.signIn);
		loader.loaderSignIn.googlePlayLicense = Hidden("license", loader.signIn);
		Host.Frame(frame);
		return loader;
	}

	static void Press(string button)
	{
		if (button == null)
		{
			Input.PressAnyKey();
		}
		else
		{
			Input.PressButton(button);
		}
		Host.Frame(frame);
	}

	[Fact]
	public void AKeySignsInTheLicenceIsRefusedAndAKeyThenLoadsMain()
	{
		Loader loader = LoaderScene(null);
		Press(null);
		Assert.False(loader.warning.activeSelf);
		Assert.True(loader.signIn.activeSelf);
		Assert.Equal(SocialConnectionState.CONNECTED, Social.instance.GetConnectionState());
		// Within three frames of the key, the licence has been refused and the refusal sound
		// plays.
		Host.Frames(3, frame);
		Assert.True(loader.licenseFailedText.activeSelf);
		Assert.False(loader.signIn.activeSelf);
		Assert.True(loader.sfxBAD.isPlaying);
		// It waits at the message, past waitTime, for a key.
		Host.Frames(300, frame);
		Assert.Null(Application.requestedLevel);
		Press(null);
		Assert.True(loader.loading.activeSelf);
		Assert.False(loader.licenseFailedText.activeSelf);
		Assert.Equal("Main", Application.requestedLevel);
	}

	[Fact]
	public void AStoredSaveWithoutLogInLoadsMainAtTheFirstKey()
	{
		Loader loader = LoaderScene("<SocialSave><tryLogIn>false</tryLogIn></SocialSave>");
		Press(null);
		Assert.Equal("Main", Application.requestedLevel);
		Assert.True(loader.loading.activeSelf);
		// The connection was never configured, so no sign-in was tried.
		Assert.Equal(GPConnectionState.STATE_UNCONFIGURED, GooglePlayConnection.state);
	}

	[Fact]
	public void AnUnreachableSignInFailsOnceWaitTimeHasPassed()
	{
		GooglePlayConnection.unreachable = true;
		Loader loader = LoaderScene(null);
		Press(null);
		// 170 frames is about 2.83 s, short of waitTime.
		Host.Frames(170, frame);
		Assert.True(loader.signIn.activeSelf);
		Assert.False(loader.signInFailedText.activeSelf);
		// 190 frames in all is about 3.17 s, past waitTime, so the failure shows.
		Host.Frames(20, frame);
		Assert.True(loader.signInFailedText.activeSelf);
		Assert.False(loader.signIn.activeSelf);
		Assert.True(loader.sfxBAD.isPlaying);
		Press(null);
		Assert.Equal("Main", Application.requestedLevel);
	}

	[Fact]
	public void EscQuitsWithoutSigningIn()
	{
		Loader loader = LoaderScene(null);
		Press("Esc");
		Assert.True(Application.quitRequested);
		Assert.False(loader.signIn.activeSelf);
		Assert.True(loader.warning.activeSelf);
	}

	[Fact]
	public void TheLoadingScreenIsMadeOnceAndHiddenWithItsEngineWhenNoLevelLoads()
	{
		// loadingScreen is static and would carry over from other tests, so it is cleared first.
		LoadingScreenEngine.loadingScreen = null;
		GameObject prefab = Host.MakeAsset(new GameObject("loadingScreen"));
		Application.isLoadingLevel = true;
		LoadingScreenEngine first = new GameObject("engine").AddComponent<LoadingScreenEngine>();
		first.loadingScreenPrefab = prefab;
		Host.Frame(frame);
		GameObject screen = LoadingScreenEngine.loadingScreen;
		// A second engine with the same prefab reuses the existing screen rather than making
		// another.
		LoadingScreenEngine second = new GameObject("engine2").AddComponent<LoadingScreenEngine>();
		second.loadingScreenPrefab = prefab;
		Host.Frames(2, frame);
		Assert.Same(screen, LoadingScreenEngine.loadingScreen);
		Assert.True(screen.activeSelf && first.loading && first.gameObject.activeSelf);
		// Once no level is loading, one frame hides the screen and deactivates both engines.
		Application.isLoadingLevel = false;
		Host.Frame(frame);
		Assert.False(screen.activeSelf);
		Assert.False(first.loading || first.gameObject.activeSelf || second.gameObject.activeSelf);
	}

	[Fact]
	public void TheLoadingScreenDestroysItselfOnceStartedAndNoLevelLoads()
	{
		LoadingScreen screen = new GameObject("loadingScreen").AddComponent<LoadingScreen>();
		Host.Frame(frame);
		// Comparing with null reports whether the object has been destroyed.
		Assert.False(screen.gameObject == null);
		// Started but still loading, the screen stays; once loading ends, the next frame destroys
		// it.
		screen.gameProperlyStarted = true;
		Application.isLoadingLevel = true;
		Host.Frame(frame);
		Assert.False(screen.gameObject == null);
		Application.isLoadingLevel = false;
		Host.Frame(frame);
		Assert.True(screen.gameObject == null);
	}

	[Fact]
	public void FirstFrameSwitchesOffAtItsThirdLateUpdate()
	{
		FirstFrame first = new GameObject("firstFrame").AddComponent<FirstFrame>();
		// Two frames leave the flag on; the third turns both the flag and the object off.
		Host.Frames(2, frame);
		Assert.True(first.firstFrame && first.gameObject.activeSelf);
		Host.Frame(frame);
		Assert.False(first.firstFrame || first.gameObject.activeSelf);
	}

	[Fact]
	public void AchievementStatusFollowsTheSignInState()
	{
		new GameObject("social").AddComponent<Social>();
		AchievementStatus status = new GameObject("status").AddComponent<AchievementStatus>();
		status.statusText = status.gameObject.AddComponent<TextMesh>();
		Host.Frame(frame);
		Assert.Equal("OFFLINE", status.statusText.text);
		// While unreachable, Connect leaves the state connecting; once reachable, it connects; a
		// later disconnect shows OFFLINE again.
		GooglePlayConnection.unreachable = true;
		Social.instance.Connect();
		Host.Frame(frame);
		Assert.Equal("CONNECTING", status.statusText.text);
		GooglePlayConnection.unreachable = false;
		Social.instance.Connect();
		Host.Frame(frame);
		Assert.Equal("ACHIEVEMENTS", status.statusText.text);
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Host.Frame(frame);
		Assert.Equal("OFFLINE", status.statusText.text);
	}
}
