// The typed commands of the start, one a line:
//   tap NAME, press NAME, release NAME     the pointer on a button (tap: pressed and released, a frame apart)
//   key down KEY, key up KEY               UpArrow, DownArrow or Escape
//   touch began|moved|ended X Y            a finger on the screen, pixels from the bottom left
//   tilt X                                 the device tilted sideways, -1 to 1
//   network off, network on                the device's connection
//   wait SECONDS                           frames of 1/30 s
//   show, show NAME                        the scene, or one object (and its material)
//   quit
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	public const float frame = 1f / 30;

	public static void run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode key;
		TouchPhase phase;
		if (words.Length == 0)
		{
			return;
		}
		if (words.Length == 2 && (words[0] == "tap" || words[0] == "press" || words[0] == "release"))
		{
			GameObject go = Scenes.find(words[1]);
			if (go == null)
			{
				Console.WriteLine("no object named " + words[1]);
				return;
			}
			bool taken = true;
			if (words[0] != "release")
				taken = Engine.Press(go);
			if (words[0] == "tap")
				step(1);
			if (words[0] != "press")
				taken = Engine.Release(go) && taken;
			if (!taken)
				Console.WriteLine(words[1] + " does not take the pointer now");
			step(1);
		}
		else if (words.Length == 3 && words[0] == "key" && (words[1] == "down" || words[1] == "up") && Enum.TryParse(words[2], out key))
		{
			if (words[1] == "down")
				Engine.KeyDown(key);
			else
				Engine.KeyUp(key);
			step(1);
		}
		else if (words.Length == 4 && words[0] == "touch" && Enum.TryParse(words[1], true, out phase))
		{
			Engine.Touch(phase, number(words[2]), number(words[3]));
			step(1);
		}
		else if (words.Length == 2 && words[0] == "tilt")
		{
			Engine.Tilt(number(words[1]));
			step(1);
		}
		else if (words.Length == 2 && words[0] == "network" && (words[1] == "off" || words[1] == "on"))
		{
			Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			step(1);
		}
		else if (words.Length == 2 && words[0] == "wait")
		{
			step((int)Math.Round(number(words[1]) / frame));
		}
		else if (words.Length == 1 && words[0] == "show")
		{
			show();
		}
		else if (words.Length == 2 && words[0] == "show")
		{
			GameObject go = Scenes.find(words[1]);
			Renderer renderer = go == null ? null : go.GetComponent<Renderer>();
			Console.WriteLine(go == null ? "no object named " + words[1] : go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position + (renderer != null && renderer.material != null ? ", material " + renderer.material.name : ""));
		}
		else if (words.Length == 1 && words[0] == "quit")
		{
			Application.Quit();
		}
		else
		{
			Console.WriteLine("unknown command: " + line);
		}
	}

	static float number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void step(int frames)
	{
		for (int i = 0; i < frames && !Engine.quit; i++)
		{
			Engine.Step(frame);
		}
	}

	// The scene, the cash, the open popups, the text of every active TextMesh, and the truck in gameplay.
	static void show()
	{
		Console.WriteLine("scene " + Engine.scene + ", cash $" + PlayerPrefs.GetInt("totalcash"));
		GameObject[] active = Engine.sceneObjects.Where(o => o.activeInHierarchy).ToArray();
		Console.WriteLine("popups: " + string.Join(", ", active.Where(o => (o.name.StartsWith("popup") || o.name.StartsWith("goPopup")) && !o.name.EndsWith("Holder")).Select(o => o.name)));
		foreach (TextMesh tm in active.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null && t.text != ""))
		{
			Console.WriteLine("  " + tm.name + ": " + tm.text.Replace("\n", " / "));
		}
		if (Engine.scene == "gameplay" && SmoothFollow.target != null)
		{
			Console.WriteLine("truck " + SmoothFollow.target.name + " at " + SmoothFollow.target.position);
		}
	}
}
