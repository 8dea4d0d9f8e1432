// The start: builds the loader scene from the game's classes, runs it at 60 frames a second and turns each
// typed line into a key press ("esc" is Esc, any other line is any key). It prints each message as it
// shows or hides and each sound as it plays, and stops when the game asks for the Main level or to quit,
// or once input has ended and the sign-in wait has passed. With the argument "offline" the sign-in
// service can't be reached. A SocialSave.xml in the current folder is read as the stored SocialSave.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float frameTime = 1f / 60f;
	const float keyGap = 0.5f; // lines typed ahead are pressed this far apart, as a player would
	static ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
	static volatile bool inputEnded;
	static List<GameObject> messages = new List<GameObject>();
	static List<bool> shown = new List<bool>();
	static List<AudioSource> sounds = new List<AudioSource>();
	static List<bool> playing = new List<bool>();

	public static void Main(string[] args)
	{
		Application.persistentDataPath = Directory.GetCurrentDirectory();
		GooglePlayConnection.unreachable = args.Length > 0 && args[0] == "offline";

		// The loader scene, wired as the scene wires it.
		new GameObject("Social").AddComponent<Social>();
		new GameObject("SocialSaveState").AddComponent<SocialSaveState>();
		Loader loader = new GameObject("Loader").AddComponent<Loader>();
		loader.warning = Message("warning", null, true);
		loader.pressStartText = Message("pressStartText", loader.warning, true).AddComponent<Text>();
		loader.loading = Message("loading", null, false);
		loader.signIn = Message("signIn", null, false);
		loader.signInFailedText = Message("signInFailedText", null, false);
		loader.licenseFailedText = Message("licenseFailedText", null, false);
		loader.sfxOK = Sound("sfxOK");
		loader.sfxBAD = Sound("sfxBAD");
		LoaderSignIn signIn = loader.signIn.AddComponent<LoaderSignIn>();
		signIn.loader = loader;
		signIn.waitTime = 3f;
		signIn.iosConnect = Message("iosConnect", loader.signIn, false);
		signIn.googlePlayConnect = Message("googlePlayConnect", loader.signIn, false);
		signIn.googlePlayLicense = Message("googlePlayLicense", loader.signIn, false);
		loader.loaderSignIn = signIn;

		Console.WriteLine("save folder: " + Application.persistentDataPath + (GooglePlayConnection.unreachable ? ", sign-in unreachable" : ""));
		Thread reader = new Thread(ReadInput);
		reader.IsBackground = true;
		reader.Start();

		Stopwatch clock = Stopwatch.StartNew();
		float lastPress = 0f; // the first key counts once the title has shown
		while (true)
		{
			string line;
			if (Time.time - lastPress >= keyGap && lines.TryDequeue(out line))
			{
				lastPress = Time.time;
				if (line.Trim().ToLowerInvariant() == "esc")
				{
					Input.PressButton("Esc");
				}
				else
				{
					Input.PressAnyKey();
				}
				Console.WriteLine(Stamp(Time.time + frameTime) + "key " + line);
			}
			Host.Frame(frameTime);
			Report();
			if (Application.requestedLevel == "Main" || Application.quitRequested)
			{
				Console.WriteLine(Stamp(Time.time) + (Application.quitRequested ? "Quit asked" : "LoadLevel(\"Main\") asked"));
				return;
			}
			if (inputEnded && lines.IsEmpty && Time.time - lastPress > signIn.waitTime + 1f)
			{
				Console.WriteLine(Stamp(Time.time) + "input ended");
				return;
			}
			int wait = (int)(Time.frameCount * frameTime * 1000f - clock.ElapsedMilliseconds);
			if (wait > 0)
			{
				Thread.Sleep(wait);
			}
		}
	}

	static GameObject Message(string name, GameObject parent, bool active)
	{
		GameObject message = new GameObject(name);
		if (parent != null)
		{
			message.transform.SetParent(parent.transform, false);
		}
		message.SetActive(active);
		messages.Add(message);
		shown.Add(false);
		return message;
	}

	// A sound with a short clip, so that it stops and can be heard playing again.
	static AudioSource Sound(string name)
	{
		AudioSource source = new GameObject(name).AddComponent<AudioSource>();
		source.clip = AudioClip.Create(name, 4410, 1, 44100, false);
		sounds.Add(source);
		playing.Add(false);
		return source;
	}

	static void Report()
	{
		for (int i = 0; i < messages.Count; i++)
		{
			if (messages[i].activeInHierarchy != shown[i])
			{
				shown[i] = messages[i].activeInHierarchy;
				Text text = messages[i].GetComponent<Text>();
				Console.WriteLine(Stamp(Time.time) + messages[i].name + (shown[i] ? " shows" : " hides") + (shown[i] && text != null ? ": " + text.text : ""));
			}
		}
		for (int i = 0; i < sounds.Count; i++)
		{
			if (sounds[i].isPlaying && !playing[i])
			{
				Console.WriteLine(Stamp(Time.time) + sounds[i].name + " plays");
			}
			playing[i] = sounds[i].isPlaying;
		}
	}

	static string Stamp(float time)
	{
		return time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "s  ";
	}

	static void ReadInput()
	{
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			lines.Enqueue(line);
		}
		inputEnded = true;
	}
}
