// The Unity stand-in's own part, not Unity API: what Unity's player does, driven by a host (example/ and the tests).
// It keeps the scene's objects, loads scenes through the builders that the host registers, runs frames,
// finds where colliders begin to touch, and takes the host's input: keys, the pointer on an object, a touch, the tilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pendingScene;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		// The scene loaded last.
		public static string scene { get; private set; }

		// Application.Quit was called.
		public static bool quit { get; internal set; }

		// Every object of the scene, inactive ones too.
		public static IReadOnlyList<GameObject> sceneObjects
		{
			get { return objects; }
		}

		public static void RegisterScene(string name, Action build)
		{
			builders[name] = build;
		}

		// Saved data kept in a file between runs, as Unity keeps a player's PlayerPrefs: read now, written at each change.
		public static void KeepPrefs(string path)
		{
			PlayerPrefs.read(path);
		}

		// A new run: no saved data, no input, time running, the connection up.
		public static void Reset()
		{
			PlayerPrefs.prefs.Clear();
			Input.held.Clear();
			Input.endFrame();
			Input.touchList.Clear();
			Input.acceleration = new Vector3(0, 0, -1);
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			quit = false;
			pendingScene = null;
		}

		// Every object of the scene goes, and the builder registered under that name builds the next one.
		public static void LoadScene(string name)
		{
			objects.Clear();
			contacts.Clear();
			scene = name;
			builders[name]();
		}

		// One frame of the given length: Awake, Start, Update, collisions, LateUpdate, then a scene that was asked for.
		public static void Step(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			MonoBehaviour[] behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.awoken = true;
					behaviour.invoke("Awake");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.awoken && !behaviour.started && behaviour.running)
				{
					behaviour.started = true;
					behaviour.invoke("Start");
				}
			}
			call(behaviours, "Update");
			collide();
			call(behaviours, "LateUpdate");
			Input.endFrame();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static void call(MonoBehaviour[] behaviours, string methodName)
		{
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && behaviour.running)
				{
					behaviour.invoke(methodName);
				}
			}
		}

		// An object with a Rigidbody is told when its collider begins to overlap another outside its hierarchy.
		static void collide()
		{
			Collider[] colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
			foreach (Collider own in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
			{
				foreach (Collider other in colliders.Where(c => c.transform.root != own.transform.root))
				{
					if (!own.bounds.Intersects(other.bounds))
					{
						contacts.Remove((own, other));
					}
					else if (contacts.Add((own, other)))
					{
						if (other.isTrigger)
						{
							own.gameObject.SendMessage("OnTriggerEnter", other);
						}
						else
						{
							own.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
						}
					}
				}
			}
		}

		// The pointer goes down on an object: OnMouseDown, when it is active and has an enabled collider.
		public static bool Press(GameObject go)
		{
			Input.mouseDown = true;
			return pointer(go, "OnMouseDown");
		}

		public static bool Release(GameObject go)
		{
			Input.mouseUp = true;
			return pointer(go, "OnMouseUp");
		}

		static bool pointer(GameObject go, string message)
		{
			Collider collider = go.GetComponent<Collider>();
			if (!go.activeInHierarchy || collider == null || !collider.enabled)
			{
				return false;
			}
			go.SendMessage(message);
			return true;
		}

		// GetKeyDown for the next frame, GetKey until released.
		public static void KeyDown(KeyCode key)
		{
			Input.held.Add(key);
			Input.down.Add(key);
		}

		public static void KeyUp(KeyCode key)
		{
			Input.held.Remove(key);
			Input.up.Add(key);
		}

		// One finger on the screen, pixels from the bottom left; the mouse follows it.
		public static void Touch(TouchPhase phase, float x, float y)
		{
			Input.touchList.Clear();
			Input.touchList.Add(new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase });
			Input.mousePosition = new Vector3(x, y, 0);
		}

		// The device tilted sideways: Input.acceleration.x, -1 left to 1 right.
		public static void Tilt(float x)
		{
			Input.acceleration = new Vector3(x, 0, -1);
		}
	}
}
