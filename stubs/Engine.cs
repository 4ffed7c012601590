// Stand-in for the Unity engine's static services: Time, Input, Screen, Application, PlayerPrefs
// (in memory), QualitySettings, RenderSettings, LayerMask, Debug, GUI, Event, Resources, SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape, A }

	public static class Input
	{
		internal static bool clicked;
		internal static string key;
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
		public static bool GetKeyDown(KeyCode code) { return GetKey(code.ToString()); }
		public static bool GetKey(string name) { return string.Equals(key, name, StringComparison.OrdinalIgnoreCase); }
	}

	/// <summary>
	/// Fixed at 1280 by 720, where Unity reports the real screen or window size.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, whatever the machine.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(int index) { Host.pending = Host.scenes[index].Key; }
	}

	/// <summary>
	/// Kept in memory only and lost when the process ends; Unity's PlayerPrefs persist between
	/// runs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class QualitySettings
	{
		static int level;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }

		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f);
		public static float fogDensity = 0.05f;
	}

	public static class LayerMask
	{
		internal static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard error; Unity writes to its console and log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter }

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
		public void SetPixels(Color[] colors) { }
		public void Apply() { }
	}

	public class Font : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public Font font;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { alignment = other.alignment; fontSize = other.fontSize; font = other.font; }
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	// Nothing is drawn: each call of the frame is kept for the host's view.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text) { Host.gui.Add("label: " + text); }
		/// <summary>
		/// The style is ignored and only the text is recorded.
		/// </summary>
		public static void Box(Rect position, string text, GUIStyle style = null) { Host.gui.Add("box: " + text); }
	}

	public enum EventType { Repaint }

	// The host calls OnGUI once a frame, for its repaint.
	public class Event
	{
		public static Event current = new Event();
		public EventType type { get { return EventType.Repaint; } }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab;
			return Host.resources.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
		internal string scene;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.pending = sceneName; }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Host.loading = new AsyncOperation { scene = sceneName };
			return Host.loading;
		}
	}
}
