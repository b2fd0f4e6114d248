// Stand-in for the Unity engine: the player loop (scenes, Awake/Start/Update, messages, coroutines, Invoke),
// time, touch input, the screen, the application and PlayerPrefs. Runner is the host's entry: it is not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runner
	{
		public static string[] levels = new string[0];
		public static Action<string> build;
		public static bool quit;
		public static List<Exception> errors = new List<Exception>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
		internal static string pendingLevel;
		internal static int frameCount;
		private static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		internal static IEnumerable<GameObject> Live() { return objects.Where(go => go.live); }

		// keeps a prefab out of the scene: not found, not updated, until instantiated
		public static void Prefab(GameObject go) { go.prefab = true; }

		internal static void Destroy(GameObject go)
		{
			foreach (GameObject g in go.Tree().ToList())
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				objects.Remove(g);
			}
			if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !quit; i--) Frame();
		}

		public static void Frame()
		{
			if (pendingLevel != null) Load();
			frameCount++;
			Time.now += 1.0 / 30;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null, false);
			}
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				if (b.gameObject.live && b.enabled) Call(b, "Update", null, false);
			foreach (Coroutine c in coroutines.ToList())
				if (c.frame < frameCount && Time.now >= c.wakeAt - 1e-4 && coroutines.Contains(c)) Step(c);
			foreach (var i in invokes.Where(i => Time.now >= i.Item3 - 1e-4).ToList())
			{
				invokes.Remove(i);
				if (i.Item1) Call(i.Item1, i.Item2, null, false);
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		private static void Load()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.Where(go => !go.keep).ToList()) Destroy(go);
			coroutines.RemoveAll(c => !c.owner);
			invokes.RemoveAll(i => !i.Item1);
			Physics.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(levels, name);
			build(name);
			Awake(Live().ToList());
		}

		internal static void Awake(IEnumerable<GameObject> gameObjects)
		{
			foreach (MonoBehaviour b in gameObjects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList()) Call(b, "Awake", null, false);
		}

		// one step of a coroutine: runs it to its next yield and notes when it wakes
		internal static void Step(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.live)
			{
				coroutines.Remove(c);
				return;
			}
			bool more;
			try { more = c.body.MoveNext(); }
			catch (Exception e) { Fail(e); more = false; }
			if (!more || !c.owner.gameObject.live)
			{
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.body.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine. Any other yielded value, a nested coroutine
			// included, resumes it on the next frame, while Unity waits for a yielded coroutine to
			// finish.
			c.wakeAt = wait == null ? 0 : Time.now + wait.seconds;
			c.frame = frameCount;
			if (!coroutines.Contains(c)) coroutines.Add(c);
		}

		// calls a method by name on every script of the object (an active one), as SendMessage does
		internal static void Send(GameObject go, string method, object value, bool hasValue)
		{
			if (!go.live) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, method, value, hasValue);
		}

		internal static void Call(MonoBehaviour b, string method, object value, bool hasValue)
		{
			Tuple<Type, string> key = Tuple.Create(b.GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(x => x.Name == method && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length).LastOrDefault();
			if (m == null) return;
			ParameterInfo[] p = m.GetParameters();
			object[] args = p.Length == 0 ? null : new[] { hasValue ? value : p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null };
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		private static void Fail(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at a thirtieth of a second, while Unity reports the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		internal static double now;
		public static float time { get { return (float)now; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		private static Touch[] touches = new Touch[0];
		private static bool down, up;
		private static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		// the host sets the touches of the coming frames; touch 0 also drives the mouse, as Unity does
		public static void SetTouches(params Touch[] frameTouches)
		{
			touches = frameTouches;
			// This stays true on every frame until the host calls SetTouches again, and so does
			// up, while Unity's GetMouseButtonDown is true only in the frame the press began.
			down = touches.Length > 0 && touches[0].phase == TouchPhase.Began;
			up = touches.Length > 0 && (touches[0].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled);
			if (touches.Length > 0) mousePosition = touches[0].position;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) keys.Add(key);
			else keys.Remove(key);
		}

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Runner.pendingLevel = name; }
		/// <summary>
		/// Only prints the address, while Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit()
		{
			Console.WriteLine("Quit");
			Runner.quit = true;
		}
	}

	// kept in a plain file (UNITY_PLAYERPREFS, else one per user) so that progress survives a restart
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs;

		private static string path
		{
			get
			{
				return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".doggieblues3d-prefs");
			}
		}

		public static IReadOnlyDictionary<string, object> All { get { return Prefs; } }

		private static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(path))
						foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
							prefs[f[0]] = f[1] == "i" ? (object)int.Parse(f[2]) : f[2];
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) { return All.ContainsKey(key); }
		public static int GetInt(string key) { return All.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static string GetString(string key) { return All.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { prefs = new Dictionary<string, object>(); }

		public static void Save()
		{
			File.WriteAllLines(path, All.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
		}
	}
}
