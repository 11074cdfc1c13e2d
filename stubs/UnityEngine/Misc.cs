// Stand-in for the Unity engine: the services and components the scripts touch, kept plain.
// No scenes or assets exist: LoadLevel records the scene asked for, Resources.Load finds nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXEditor, OSXPlayer, WebPlayer, IPhonePlayer, Android, LinuxPlayer }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { None, Escape = 27, Home = 278, Menu = 319 }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string streamingAssetsPath = "StreamingAssets";
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
		// The scene that LoadLevel or LoadLevelAsync last asked for.
		public static string loadedLevelName;
		public static bool isQuit;

		public static void LoadLevel(string name) { loadedLevelName = name; }
		public static AsyncOperation LoadLevelAsync(string name) { loadedLevelName = name; return new AsyncOperation(); }
		/// <summary>
		/// Quit only sets isQuit for a test to read; Unity's Quit closes a built player.
		/// </summary>
		public static void Quit() { isQuit = true; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Stand-in";
		public static string deviceUniqueIdentifier = "0123456789abcdef";
	}

	// Input is set by whoever drives the frames (a test); nothing is read from a device.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static HashSet<int> mouseButtons = new HashSet<int>();
		public static HashSet<int> mouseDown = new HashSet<int>();
		public static HashSet<int> mouseUp = new HashSet<int>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing, whereas Unity's GUI.Label puts the text on screen during OnGUI.
		/// </summary>
		public static void Label(Rect position, string text) { }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>
		/// Save writes nothing, unlike Unity, which stores the prefs on disk so they outlive the
		/// run.
		/// </summary>
		public static void Save() { }
	}

	// No prefab or asset ships: Load finds none, as Unity does for a missing one.
	public static class Resources
	{
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type type) { return null; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
		public Vector3 center;
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		// Nothing is drawn: a world point is its own screen point.
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class ParticleEmitter : Component { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
