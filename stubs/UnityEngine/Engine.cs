// Stand-in for the Unity engine's player loop and services (Application, Time, Input, Screen, PlayerPrefs,
// Debug, SystemInfo, Random, WWW): a frame is 0.02 s of game time, run when the example asks for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Engine {
		// The example registers here how each scene is built.
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static string pendingLevel;
		internal static AsyncOperation loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine { public MonoBehaviour owner; public IEnumerator body; }

		internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();
		static IEnumerable<MonoBehaviour> Scripts() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		internal static MethodInfo Method(Type type, string name) {
			if (!methods.TryGetValue((type, name), out var m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		internal static object Invoke(object target, MethodInfo m, object[] args) {
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); return null; }
		}

		static void Call(MonoBehaviour b, string name) {
			var m = Method(b.GetType(), name);
			if (m != null && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) {
				if (Invoke(b, m, null) is IEnumerator e) b.StartCoroutine(e);
			}
		}

		static void Awake() {
			// A disabled script is marked awoken here but Call skips it, so it never gets Awake;
			// Unity calls Awake on a disabled script of an active object.
			foreach (var b in Scripts().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
		}

		internal static bool Advance(Routine r) {
			try { return r.body.MoveNext(); }
			catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); return false; }
		}

		public static void Load(string name) {
			foreach (var o in objects.Where(o => !o.transform.root.gameObject.keep).ToList()) { o.destroyed = true; objects.Remove(o); }
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			loading = null;
			if (scenes.TryGetValue(name, out var build)) build();
			else Debug.Log("No scene " + name);
			Awake();
		}

		public static void Frame() {
			Awake();
			foreach (var b in Scripts().Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
			foreach (var b in Scripts()) Call(b, "FixedUpdate");
			Physics.Step();
			foreach (var b in Scripts()) Call(b, "Update");
			foreach (var r in routines.ToList()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				// A coroutine waiting on a WWW blocks the whole frame until the request ends,
				// where Unity lets the frames go on.
				if (r.body.Current is WWW www) www.task.Wait();
				if (r.body.Current is AsyncOperation op && !op.isDone) continue;
				if (!Advance(r)) routines.Remove(r);
			}
			// Loading progress rises a fixed 0.25 a frame and is done after four frames, unlike
			// Unity, where it follows the real load.
			if (loading != null && (loading.progress += 0.25f) >= 1) { loading.isDone = true; pendingLevel = loading.level; }
			foreach (var o in destroyQueue.ToList()) {
				if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
				else foreach (var g in ((GameObject)o).Tree().ToList()) { g.destroyed = true; objects.Remove(g); }
				if (o is GameObject go) go.transform.parent = null;
			}
			destroyQueue.Clear();
			Time.time += Time.deltaTime;
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
		}
	}

	public class AsyncOperation {
		internal string level;
		public bool isDone;
		public float progress;
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name) => Engine.loading = new AsyncOperation { level = name };
	}

	public static class Time {
		/// <summary>
		/// A settable constant 0.02, unlike Unity's read-only deltaTime, which measures each frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 480, unlike Unity, which reports the device's screen.
		/// </summary>
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("DEVICE_ID") ?? Environment.MachineName;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	// The phone's storage: every value is kept as text in the file that PLAYERPREFS names.
	public static class PlayerPrefs {
		static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
		static readonly Dictionary<string, string> values = File.Exists(file)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
		public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;
		public static float GetFloat(string key) => float.TryParse(GetString(key), System.Globalization.NumberStyles.Float,
			System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0;
		/// <summary>
		/// Each set writes the whole file at once; Unity writes to disk only on PlayerPrefs.Save or
		/// on quit.
		/// </summary>
		public static void SetString(string key, string value) { values[key] = value; File.WriteAllText(file, JsonSerializer.Serialize(values)); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// A real HTTP request; HttpClient takes the proxy from http_proxy.
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		internal readonly Task task;
		public string text = "";
		public string error;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) { task = Send(url, form); }
		public bool isDone => task.IsCompleted;

		async Task Send(string url, WWWForm form) {
			try {
				var answer = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await answer.Content.ReadAsStringAsync();
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
	}
}
