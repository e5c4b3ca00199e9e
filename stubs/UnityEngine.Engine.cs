// Stand-in for the Unity engine (not Unity's code): scene loading, Unity's call order and frames,
// time, input, the application, saved prefs and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: it registers a builder for each scene, loads the first one
	/// and runs frames. A frame is 0.02 s of real time.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static string scene;
		public static int loads;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingScene;
		internal static bool inFixedUpdate;
		static bool loading;
		static double fixedTime;
		public static bool quit;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Replaces the scene: builds all its objects, then wakes the active ones.</summary>
		public static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			scene = name;
			loads++;
			loading = true;
			scenes[name]();
			loading = false;
			foreach (GameObject go in objects.ToArray())
				AwakeNew(go);
		}

		internal static void AwakeNew(GameObject go)
		{
			if (loading || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
			{
				if (!c.awoken)
				{
					c.awoken = true;
					Invoke(c, "Awake");
				}
			}
			foreach (Transform child in Children(go))
				AwakeNew(child.gameObject);
		}

		static Transform[] Children(GameObject go)
		{
			return Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild).ToArray();
		}

		static Component[] Live()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components)
				.Where(c => !c.pendingDestroy && (!(c is Behaviour) || ((Behaviour)c).enabled)).ToArray();
		}

		static void Send(string method)
		{
			foreach (Component c in Live())
			{
				if (c.started && !c.pendingDestroy)
					Invoke(c, method);
			}
		}

		/// <summary>Runs the Start calls still due, as Unity does before a frame's input and contacts reach the scene.</summary>
		public static void StartNew()
		{
			foreach (Component c in Live())
			{
				if (c.awoken && !c.started)
				{
					c.started = true;
					Invoke(c, "Start");
				}
			}
		}

		public static void Frame()
		{
			StartNew();
			// At timeScale 1 each frame runs exactly one FixedUpdate step, and at 0 none; Unity's
			// frame length varies instead of being fixed.
			fixedTime += 0.02 * Time.timeScale;
			while (fixedTime >= 0.02 - 1e-6)
			{
				fixedTime -= 0.02;
				inFixedUpdate = true;
				Send("FixedUpdate");
				foreach (Rigidbody body in Live().OfType<Rigidbody>())
					body.Step(Time.fixedDeltaTime);
				inFixedUpdate = false;
			}
			Send("Update");
			Send("LateUpdate");
			Input.keysDown.Clear();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.pendingDestroy)
					DestroyNow(go);
				foreach (Component c in go.components)
					c.destroyed |= c.pendingDestroy;
				go.components.RemoveAll(c => c.destroyed);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in Children(go))
				DestroyNow(child.gameObject);
			go.destroyed = true;
			go.transform.parent = null;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Calls a script's method by name as Unity does; an exception is logged, not thrown.</summary>
		internal static void Invoke(Component c, string name, object arg = null)
		{
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Always 0.02 here, while Unity reports the real time since the last frame.
		/// </summary>
		public static float unscaledDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : 0.02f * timeScale; } }
	}

	public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum DeviceOrientation { Unknown, LandscapeLeft, LandscapeRight }
	public enum ScreenOrientation { LandscapeLeft, LandscapeRight }
	public enum KeyCode { None, Escape }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Always Android in this stub, while Unity reports the platform the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		public static void OpenURL(string url)
		{
			// Only logs here; Unity opens the address.
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class Input
	{
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static Vector3 mousePosition;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			// Always 0 in this stub; Unity returns the axis's current value.
			return 0;
		}
	}

	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>Kept in the file the host names, so a second run continues the same save; in memory when none is named.</summary>
	public static class PlayerPrefs
	{
		public static string file;
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, object>();
				if (file != null && File.Exists(file))
				{
					foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')))
						values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
				}
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
