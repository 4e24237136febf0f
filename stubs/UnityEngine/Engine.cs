// Stand-in for the game engine (UnityEngine): its frame loop, scene loading, time, input,
// saved preferences and assets. Engine itself is the stand-in's own handle for the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float at;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<string> sceneNames = new List<string>();
		private static List<Action> sceneBuilders = new List<Action>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static string levelToLoad;
		/// <summary>While true, new objects are not live: the start builds scenes and assets so.</summary>
		public static bool building;
		public static bool quit;

		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		public static void Reset()
		{
			foreach(GameObject go in All()) go.destroyed = true;
			roots.Clear(); doomed.Clear(); timers.Clear(); touching.Clear();
			sceneNames.Clear(); sceneBuilders.Clear(); Resources.assets.Clear();
			levelToLoad = null; quit = false;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1;
			Application.targetFrameRate = 0;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Input.axes.Clear(); Input.keysDown.Clear(); Input.touchList.Clear();
			PlayerPrefs.Forget();
			AdManager.Esc = AdManager.dialogOpen = false;
		}

		/// <summary>Drops the roots not kept, builds the scene, wakes it, then tells the kept behaviours.</summary>
		public static void Load(string name)
		{
			foreach(GameObject go in roots.Where(r => !r.kept).ToList()) Remove(go);
			int index = sceneNames.IndexOf(name);
			building = true;
			sceneBuilders[index]();
			building = false;
			List<GameObject> kept = roots.Where(r => r.live).ToList();
			foreach(GameObject go in roots.Except(kept).ToList())
			{
				MakeLive(go);
				Wake(go);
			}
			foreach(GameObject go in kept) Send(go, "OnLevelWasLoaded", index);
		}

		/// <summary>One frame: Start, Update, timers and coroutines, triggers, OnGUI, then destroys and a load.</summary>
		public static void Frame()
		{
			// Time moves by timeScale over the frame rate, 1/60 s per frame at scale 1 with no
			// rate set, not by measured time as in Unity.
			Time.deltaTime = Time.timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			Time.time += Time.deltaTime;
			List<Behaviour> behaviours = Behaviours();
			foreach(Behaviour b in behaviours)
			{
				if(!b.started && b.isLive)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(Behaviour b in behaviours) if(b.started && b.isLive) Call(b, "Update");
			foreach(Timer t in timers.ToList())
			{
				if(t.at > Time.time || !timers.Remove(t) || !t.owner) continue;
				if(t.routine != null) Step(t); else Call(t.owner, t.method);
			}
			Triggers();
			foreach(Behaviour b in Behaviours()) if(b.isLive) Call(b, "OnGUI");
			foreach(Object obj in doomed.ToList()) Remove(obj);
			doomed.Clear();
			if(levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
			Input.keysDown.Clear();
			Input.touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for(int i = 0; i < Input.touchList.Count; i++) Input.touchList[i] = new Touch { phase = TouchPhase.Moved, position = Input.touchList[i].position };
		}

		/// <summary>Sends a message by method name to every live behaviour of the object.</summary>
		public static void Send(GameObject go, string method, params object[] args)
		{
			foreach(Component c in go.components.ToList())
			{
				Behaviour b = c as Behaviour;
				if(b != null && b.isLive) Call(b, method, args);
			}
		}

		public static IEnumerable<GameObject> All()
		{
			List<GameObject> all = new List<GameObject>();
			foreach(GameObject root in roots) Collect(root.transform, all);
			return all;
		}

		public static string PathOf(GameObject go)
		{
			Transform parent = go.transform.parent;
			return (parent == null ? "" : PathOf(parent.gameObject)) + "/" + go.name;
		}

		internal static GameObject Clone(GameObject original)
		{
			building = true;
			GameObject copy = Copy(original, null);
			building = false;
			MakeLive(copy);
			Wake(copy);
			return copy;
		}

		/// <summary>Awake once and OnEnable on the object's behaviours and its active children.</summary>
		internal static void Wake(GameObject go)
		{
			if(!go.live || !go.activeInHierarchy) return;
			foreach(Component c in go.components.ToList()) WakeOne(c as Behaviour);
			foreach(Transform child in go.transform) Wake(child.gameObject);
		}

		internal static void WakeOne(Behaviour b)
		{
			if(b == null || !b.gameObject.activeInHierarchy) return;
			if(!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if(b.enabled) Call(b, "OnEnable");
		}

		internal static void Step(Timer t)
		{
			if(!t.routine.MoveNext()) return;
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.at = Time.time + (wait == null ? 0 : wait.seconds);
			timers.Add(t);
		}

		private static void Call(Behaviour b, string method, params object[] args)
		{
			MethodInfo m;
			if(!methods.TryGetValue((b.GetType(), method), out m))
			{
				methods[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if(m == null) return;
			object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			if(result is IEnumerator) ((MonoBehaviour)b).StartCoroutine((IEnumerator)result);
		}

		private static List<Behaviour> Behaviours()
		{
			return All().SelectMany(go => go.components.OfType<Behaviour>()).ToList();
		}

		private static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach(Transform child in t.children) Collect(child, all);
		}

		private static void MakeLive(GameObject go)
		{
			go.live = true;
			foreach(Transform child in go.transform) MakeLive(child.gameObject);
		}

		private static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name);
			go.SetActive(original.activeSelf);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localEulerAngles = original.transform.localEulerAngles;
			if(parent != null) go.transform.parent = parent;
			foreach(Component c in original.components.Skip(1))
			{
				Component k = c.Copy();
				k.gameObject = go;
				go.components.Add(k);
			}
			foreach(Transform child in original.transform) Copy(child.gameObject, go.transform);
			return go;
		}

		private static void Remove(Object obj)
		{
			GameObject go = obj as GameObject;
			if(go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			Collect(go.transform, tree);
			foreach(GameObject each in tree) each.destroyed = true;
			if(go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
		}

		/// <summary>OnTriggerEnter to both objects when two sphere colliders' world circles start to overlap.</summary>
		private static void Triggers()
		{
			// Any two active sphere colliders trigger once their centres are closer than the sum
			// of their radii, with no Rigidbody needed and no OnTriggerExit sent, unlike Unity.
			List<SphereCollider> colliders = All().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<SphereCollider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					if((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
					now.Add((a, b));
					if(touching.Contains((a, b)) || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
					Send(a.gameObject, "OnTriggerEnter", b);
					Send(b.gameObject, "OnTriggerEnter", a);
				}
			}
			touching = now;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int levelCount { get { return Engine.sceneNames.Count; } }

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>Kept in a plain text file, PLAYERPREFS or PlayerPrefs.txt, read at first use and written on each Set.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values;

		private static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		private static Dictionary<string, int> Values
		{
			get
			{
				if(values == null)
				{
					values = new Dictionary<string, int>();
					if(File.Exists(path))
					{
						foreach(string line in File.ReadAllLines(path))
						{
							int at = line.LastIndexOf('=');
							if(at > 0) values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
						}
					}
				}
				return values;
			}
		}

		internal static void Forget() { values = null; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// The file is rewritten on each SetInt and holds only ints, while Unity writes its
			// prefs on Save or on quit.
			File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The start registers an asset; a GameObject leaves the scene and stays a prefab.</summary>
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
			if(asset is GameObject) Engine.roots.Remove((GameObject)asset);
		}

		public static Object Load(string path)
		{
			Object asset;
			// Only paths stored through Register are found; any other path gives null.
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static Object Load(string path, Type type)
		{
			Object asset = Load(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>Keys pressed for the next frame.</summary>
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static List<Touch> touchList = new List<Touch>();

		/// <summary>
		/// This is true only on a frame when a key was pressed, because keysDown is cleared each
		/// frame; Unity's anyKey stays true while a key is held.
		/// </summary>
		public static bool anyKey { get { return keysDown.Count > 0; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1136×640, while Unity reports the real screen.
		/// </summary>
		public static int width = 1136;
		public static int height = 640;
	}

	public static class Random
	{
		public static System.Random source = new System.Random();
		public static float value { get { return (float)source.NextDouble(); } }

		public static int Range(int min, int max) { return source.Next(min, max); }

		/// <summary>
		/// NextDouble is below 1, so max is never returned here; Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
	}
}
