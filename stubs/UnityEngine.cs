// Stand-in for the Unity engine, which is not here: only the members the game's scripts call,
// and a plain frame loop on simulated time (Engine) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float time;
		internal static List<MonoBehaviour> born = new(), live = new();
		internal static List<(float at, MonoBehaviour target, string method)> invokes = new();
		internal static List<IEnumerator> coroutines = new();
		internal static Vector3? click;

		// Advances the given seconds, a frame each tenth of a second.
		public static void Run(float seconds)
		{
			for (float end = time + seconds; time < end - 0.01f;)
				Frame();
		}

		// A mouse click for one frame, counted from the bottom left as Input.mousePosition is.
		public static void Click(float x, float y)
		{
			click = new Vector3(x, y, 0);
			Frame();
			click = null;
		}

		public static void Reset()
		{
			time = 0;
			born.Clear(); live.Clear(); invokes.Clear(); coroutines.Clear();
			PlayerPrefs.prefs.Clear();
		}

		static void Frame()
		{
			time += 0.1f;
			var fresh = born.ToArray();
			born.Clear();
			// Awake waits for the first frame after AddComponent and runs just before Start; Unity
			// runs it inside AddComponent.
			foreach (var b in fresh) Call(b, "Awake");
			foreach (var b in fresh)
			{
				live.Add(b);
				if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}
			foreach (var b in live.ToArray()) if (b.enabled) Call(b, "Update");
			foreach (var due in invokes.FindAll(i => i.at <= time))
			{
				invokes.Remove(due);
				Call(due.target, due.method);
			}
			foreach (var routine in coroutines.ToArray()) if (!routine.MoveNext()) coroutines.Remove(routine);
			foreach (var b in live.ToArray()) if (b.enabled) Call(b, "OnGUI");
		}

		static object Call(MonoBehaviour b, string method) =>
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
	}

	public class Object
	{
		bool destroyed;
		/// <summary>
		/// Only marks the object so it tests false; Frame still calls its Update and OnGUI, while
		/// Unity removes it at the end of the frame.
		/// </summary>
		public static void Destroy(Object o) => o.destroyed = true;
		public static void DontDestroyOnLoad(Object o) { }
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool enabled = true;
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string method, float delay) => Engine.invokes.Add((Engine.time + delay, this, method));
		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.coroutines.Add(routine); }
	}

	public class GameObject : Object
	{
		public Transform transform = new();
		List<Component> components = new();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) Engine.born.Add(b);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
	}

	/// <summary>
	/// Both vectors start at zero here; Unity's localScale starts at one on each axis.
	/// </summary>
	public class Transform { public Vector3 position, localScale; }
	public class Texture2D { }
	public class AsyncOperation { }
	public class HideInInspector : Attribute { }

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Texture2D texture;
		public Rect GetScreenRect() => pixelInset;
	}

	public record struct Rect(float x, float y, float width, float height)
	{
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero;
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	/// <summary>
	/// A fixed 1280 by 720 screen; Unity reports the real display's size.
	/// </summary>
	public static class Screen { public static int width = 1280, height = 720; }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Only writes a line and keeps every object running; Unity unloads the current scene's
		/// objects.
		/// </summary>
		public static void LoadLevel(string name) => Debug.Log("LoadLevel " + name);
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int i ? i : 0;
		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
	}

	// Downloads at once, from http or file URLs; a coroutine that yields it goes on the next frame.
	public class WWW
	{
		public string text, error;
		public Texture2D texture = new();

		public WWW(string url)
		{
			try
			{
				var uri = new Uri(url);
				text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : new HttpClient().GetStringAsync(uri).Result;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState normal = new(); }

	public static class GUI
	{
		// GUI rects count from the top of the screen.
		public static bool Button(Rect rect, string text, GUIStyle style) =>
			Engine.click is Vector3 c && rect.Contains(new(c.x, Screen.height - c.y));
	}

	public static class Input
	{
		public static Vector3 mousePosition => Engine.click ?? Vector3.zero;
		/// <summary>
		/// Ignores which button is asked for and is true for the whole click frame.
		/// </summary>
		public static bool GetMouseButtonUp(int button) => Engine.click != null;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.Advertisements
{
	// Stand-in for Unity Ads: showing an ad only writes a line.
	public static class Advertisement
	{
		public static void Show(string zoneId, object options) => Debug.Log("Unity Ads ad shown");
	}
}
