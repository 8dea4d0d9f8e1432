// Stand-in for Unity's player services (UnityEngine is a host program, not rebuilt here): time, input,
// screen, application, resources, logging. What the player would set, the host sets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
		public static int frameCount;

		internal static void Advance(float seconds)
		{
			frameCount++;
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
			AudioSettings.dspTime = 0.0;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;

		public Touch(Vector2 position, TouchPhase phase)
		{
			this.position = position;
			this.phase = phase;
		}
	}

	// The host sets the next frame's input; it is cleared when the frame ends.
	public static class Input
	{
		static HashSet<string> buttonsDown = new HashSet<string>();
		static bool anyKey;
		static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;

		public static bool GetButtonDown(string buttonName)
		{
			return buttonsDown.Contains(buttonName);
		}

		public static bool anyKeyDown { get { return anyKey || buttonsDown.Count > 0; } }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		// Host: a button of the input manager goes down in the next frame.
		public static void PressButton(string buttonName)
		{
			buttonsDown.Add(buttonName);
		}

		// Host: a key that no button names goes down in the next frame.
		public static void PressAnyKey()
		{
			anyKey = true;
		}

		// Host: the touches of the next frame; as in Unity, the mouse position follows the first one.
		public static void SetTouches(params Touch[] current)
		{
			touches = current;
			if (current.Length > 0)
			{
				mousePosition = current[0].position;
			}
		}

		internal static void EndFrame()
		{
			buttonsDown.Clear();
			anyKey = false;
			touches = new Touch[0];
		}
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public static class Screen
	{
		public static int width;
		public static int height;
		public static bool showCursor;
		public static int sleepTimeout;
		public static ScreenOrientation orientation;

		internal static void Reset()
		{
			width = 1280;
			height = 720;
			showCursor = true;
			sleepTimeout = -2;
			orientation = ScreenOrientation.LandscapeLeft;
		}

		static Screen()
		{
			Reset();
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static string loadedLevelName = "";
		public static bool isLoadingLevel;
		public static int targetFrameRate = -1;
		public static string persistentDataPath = Path.GetTempPath();
		// What the game asked of the player, for the host to act on.
		public static string requestedLevel;
		public static bool quitRequested;

		public static void LoadLevel(string levelName)
		{
			requestedLevel = levelName;
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		internal static void Log(string message, LogType type)
		{
			if (logMessageReceived != null)
			{
				logMessageReceived(message, "", type);
			}
		}

		internal static void Reset()
		{
			loadedLevelName = "";
			isLoadingLevel = false;
			targetFrameRate = -1;
			requestedLevel = null;
			quitRequested = false;
			logMessageReceived = null;
		}
	}

	public static class Debug
	{
		// Host: where the log lines go besides the log callback; null keeps them quiet.
		public static TextWriter output = Console.Out;

		public static void Log(object message)
		{
			Write(message, LogType.Log);
		}

		public static void LogError(object message)
		{
			Write(message, LogType.Error);
		}

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			if (output != null)
			{
				output.WriteLine(text);
			}
			Application.Log(text, type);
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes;

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		// Host: the folder that holds the game's Resources; a file there is found by its name without extension.
		public static string folder = "Resources";

		public static Object Load(string path)
		{
			if (!Directory.Exists(folder))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(folder))
			{
				if (Path.GetFileNameWithoutExtension(file) == path)
				{
					TextAsset asset = new TextAsset();
					asset.name = path;
					asset.bytes = File.ReadAllBytes(file);
					return asset;
				}
			}
			return null;
		}
	}
}
