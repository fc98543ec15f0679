// Stand-in for the Unity player loop (the host drives it through Player), with Time, Input and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Player
	{
		public static float frameStep = 1f / 30f;
		public static TextWriter Log = Console.Out;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static List<Object> doomed = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static int frameCount;
		internal static double clock;
		static bool inFrame;
		internal static bool building;
		static string level;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		internal static Vector2[] touches = new Vector2[0];
		static Vector2[] nextTouches = new Vector2[0];

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void PressKey(KeyCode key)
		{
			nextKeys.Add(key);
		}

		public static void SetTouches(params Vector2[] screenPositions)
		{
			nextTouches = screenPositions;
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetDataPath(string folder)
		{
			Application.persistentDataPath = folder;
			PlayerPrefs.Load();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Ceiling(seconds / frameStep - 1e-4));
		}

		// One frame: Starts, Updates in the order components were added, coroutines, then destroys
		// and a pending level load.
		public static void Frame()
		{
			frameCount++;
			clock += frameStep;
			// Time moves on by exactly frameStep each frame, whereas Unity's deltaTime follows the
			// real time each frame takes.
			Time.time = (float)clock;
			Time.deltaTime = frameStep;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			touches = nextTouches;
			nextTouches = new Vector2[0];
			inFrame = true;
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour b in list)
				if (b.live && !b.started)
				{
					b.started = true;
					IEnumerator e = b.Send("Start") as IEnumerator;
					if (e != null)
						b.StartCoroutine(e);
				}
			foreach (MonoBehaviour b in list)
				if (b.live && b.started)
					b.Send("Update");
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.owner.destroyed)
					c.done = true;
				else if (!c.done && c.due)
					c.Step();
			routines.RemoveAll(c => c.done);
			inFrame = false;
			Flush();
			if (level != null)
			{
				string name = level;
				level = null;
				Load(name);
			}
			keys.Clear();
			touches = new Vector2[0];
		}

		// Destroys every object without messages and forgets scenes and coroutines; time back to 0.
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			doomed.Clear();
			scenes.Clear();
			level = null;
			inFrame = false;
			frameCount = 0;
			clock = 0;
			Time.time = Time.deltaTime = 0f;
			keys.Clear();
			nextKeys.Clear();
			touches = nextTouches = new Vector2[0];
		}

		internal static void Destroy(Object o)
		{
			doomed.Add(o);
			// Outside a frame the object goes at once, with its messages, whereas Unity always
			// waits until the end of the current frame.
			if (!inFrame)
				Flush();
		}

		static void Flush()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				if (o.destroyed)
					continue;
				GameObject g = o as GameObject;
				if (g == null && o is Component)
					Remove((Component)o);
				else if (g == null)
					o.destroyed = true;
				else
					foreach (GameObject d in objects.FindAll(x => x.transform.IsUnder(g.transform)))
					{
						foreach (Component c in d.components.ToArray())
							Remove(c);
						d.destroyed = true;
						objects.Remove(d);
					}
			}
		}

		static void Remove(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awake)
			{
				if (b.live)
					b.Send("OnDisable");
				b.Send("OnDestroy");
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			behaviours.Remove(b);
		}

		// Called during a frame, the load happens at its end, as in Unity.
		internal static void Load(string name)
		{
			Action build;
			if (inFrame)
				level = name;
			else if (!scenes.TryGetValue(name, out build))
				Log.WriteLine("Level '" + name + "' is not registered");
			else
			{
				foreach (GameObject g in objects)
				{
					bool kept = false;
					for (Transform t = g.transform; (object)t != null; t = t.parent)
						kept |= t.gameObject.keep;
					if (!kept)
						doomed.Add(g);
				}
				Flush();
				// As a scene loads, its objects are all set up before any of them gets Awake.
				building = true;
				build();
				building = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (!b.awake && b.gameObject.activeInHierarchy)
						b.Enable();
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is only what SetScreen last set, 640 by 960 at first, not the size of a real
		/// display as in Unity.
		/// </summary>
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static int touchCount { get { return Player.touches.Length; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return Player.keys.Contains(key);
		}

		public static Touch GetTouch(int index)
		{
			return new Touch { position = Player.touches[index] };
		}
	}
}
