// Stand-in for Unity (UnityEngine), not Unity itself: Time, Input, Screen, Debug, PlayerPrefs, Application and RenderSettings.
// The host (example/ and the tests) sets the input and the connection through Engine; PlayerPrefs live in memory
// for the run, or are kept in a file when the host names one (Engine.KeepPrefs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		UpArrow,
		DownArrow,
		Escape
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
		public int fingerId { get; internal set; }

		public Vector2 position { get; internal set; }

		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static bool mouseDown;
		internal static bool mouseUp;

		public static Vector3 mousePosition { get; internal set; }

		public static Vector3 acceleration { get; internal set; } = new Vector3(0, 0, -1);

		public static Touch[] touches
		{
			get { return touchList.ToArray(); }
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		// What lasts one frame ends: key and button edges; an ended touch goes, a moving one stands.
		internal static void endFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = mouseUp = false;
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch touch = touchList[i];
				touch.phase = TouchPhase.Stationary;
				touchList[i] = touch;
			}
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		// A line a key: the key, its kind (int or string) and its value, tab apart.
		internal static void read(string path)
		{
			file = path;
			if (!File.Exists(path))
				return;
			foreach (string[] words in File.ReadAllLines(path).Select(line => line.Split('\t', 3)).Where(words => words.Length == 3))
			{
				prefs[words[0]] = words[1] == "int" ? int.Parse(words[2]) : words[2];
			}
		}

		static void write()
		{
			if (file != null)
				File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
			write();
		}

		public static string GetString(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
			write();
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		Android,
		LinuxPlayer
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		// A desktop player: neither Android nor the editor.
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		// Reachable unless the host says otherwise.
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		// The scene loads at the end of the frame.
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}
}
