// Stand-in for the Unity engine: Time, Screen, Input, PlayerPrefs, Application, Debug and
// LayerMask. The host sets the screen, the input and the network state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float delta;
		public static float timeScale = 1;
		public static float time;
		// Scaled; inside FixedUpdate it is the fixed step.
		public static float deltaTime { get { return Engine.inFixed ? Engine.FrameTime : delta; } internal set { delta = value; } }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static bool button, down, up;
		static float scroll;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		// Screen pixels, origin bottom left.
		public static Vector3 mousePosition;
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

		/// <summary>
		/// Only button 0 is tracked, so the right and middle buttons always read false; Unity
		/// reports them.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Any other axis name gives 0 here; Unity throws for an axis that is not set up in its
		/// input settings and provides Horizontal, Vertical and the mouse axes.
		/// </summary>
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }

		// ---- host side: the state for the next frame ----
		public static void Press(float x, float y) { mousePosition = new Vector3(x, y, 0); button = true; down = true; }
		public static void Move(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void Release() { button = false; up = true; }
		public static void Key(KeyCode key) { keys.Add(key); }
		public static void Scroll(float delta) { scroll = delta; }
		internal static void EndFrame() { down = false; up = false; scroll = 0; keys.Clear(); }
		internal static void Reset() { button = false; EndFrame(); mousePosition = Vector3.zero; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the run; Unity saves them to disk between sessions.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		// Host: every key and value, sorted by key.
		public static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(v => v.Key, StringComparer.Ordinal).ToList(); }
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int levelCount { get { return Engine.SceneCount; } }
		// Set by the host.
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
		/// <summary>
		/// OpenURL and Quit only print a line here.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("url " + url); }
		public static void Quit() { Engine.Print("quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log " + message); }
		// Draws in the editor's scene view only; no view here.
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public struct LayerMask
	{
		public int value;
		// Host: the project's layer names (0 Default, 2 Ignore Raycast built in).
		public static readonly string[] names = new string[32];
		static LayerMask() { names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}
}
