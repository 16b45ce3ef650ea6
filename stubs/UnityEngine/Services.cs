// Stand-in for Unity's engine: Time, Input, Screen, Application, PlayerPrefs, Resources, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameLength = 1f / 60f;
		static float _timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime = FrameLength;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return _timeScale; } set { _timeScale = Math.Max(0f, value); } }
		internal static void Advance()
		{
			frameCount++;
			// deltaTime is always a sixtieth of a second times timeScale, and realtimeSinceStartup
			// adds a sixtieth a frame, unlike Unity, which measures real frame time.
			deltaTime = FrameLength * _timeScale;
			time += deltaTime;
			realtimeSinceStartup += FrameLength;
		}
	}

	public enum KeyCode
	{
		None = 0, Space = 32, Escape = 27, Return = 13,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
	}

	/// <summary>Fed from outside (the host): keys and the pointer, one frame at a time.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		internal static void EndFrame() { down.Clear(); up.Clear(); }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		/// <summary>
		/// An axis never set gives 0 here, unlike Unity, which throws for an axis not defined in
		/// the input settings.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size here, unlike Unity, which reports the real window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum SystemLanguage { English = 10, Portuguese = 28, Unknown = 42 }
	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static SystemLanguage systemLanguage
		{
			// Only a LANG starting with pt gives Portuguese and all else gives English, unlike
			// Unity, which reports the system's language.
			get { string lang = Environment.GetEnvironmentVariable("LANG") ?? ""; return lang.StartsWith("pt") ? SystemLanguage.Portuguese : SystemLanguage.English; }
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return Engine.loadedScene; } }
		public static int loadedLevel { get { return Engine.sceneOrder.IndexOf(Engine.loadedScene); } }
		/// <summary>
		/// Only writes the address to the console, unlike Unity, which opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Engine.Quit(); Environment.Exit(0); }

		public static void LoadLevel(string name) { Engine.RequestScene(name, false, null); }
		public static void LoadLevel(int index) { LoadLevel(Engine.sceneOrder[index]); }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestScene(name, false, op); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(Engine.sceneOrder[index]); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestScene(name, true, op); return op; }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return LoadLevelAdditiveAsync(Engine.sceneOrder[index]); }
	}

	/// <summary>Kept in a plain text file, one key=value a line ($PLAYERPREFS_FILE, default ~/.playerprefs).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath
		{
			get
			{
				return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
			}
		}
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
					}
				return values;
			}
		}
		/// <summary>Forgets what was read, so that the file is read again (a new run).</summary>
		public static void Reload() { values = null; }
		/// <summary>
		/// Every set writes the whole file at once, unlike Unity, which writes on Save or on
		/// quitting.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void Save()
		{
			if (values == null) return;
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value.Replace("\n", "\\n")));
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string s; int v; return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string s; float v;
			return Values.TryGetValue(key, out s) && float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string s; return Values.TryGetValue(key, out s) ? s : defaultValue; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	/// <summary>TextAssets from the Resources folder beside the program, prefabs from the registry, else a blank placeholder.</summary>
	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (Engine.prefabs.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string full = Path.Combine(Folder, path), dir = Path.GetDirectoryName(full);
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
				if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
				if (type == typeof(TextAsset)) return null;
			}
			// A path with no asset gives a new empty GameObject, registered so later loads find
			// it, unlike Unity, which returns null.
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				Engine.RegisterPrefab(path, blank);
				return blank;
			}
			// Other types get a fresh default instance here instead of Unity's null.
			o = (Object)Activator.CreateInstance(type);
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			Engine.prefabs[path] = o;
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class UnityException : Exception { public UnityException(string message) : base(message) { } }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void Break() { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement { string id { get; } bool completed { get; } double percentCompleted { get; set; } }
	public interface ILocalUser { void Authenticate(Action<bool> callback); bool authenticated { get; } }
}

namespace UnityEngine
{
	/// <summary>Sign-in service stand-in: never signs in.</summary>
	public static class Social
	{
		class LocalUser : SocialPlatforms.ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback(false); }
			public bool authenticated { get { return false; } }
		}
		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
		public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback) { callback(new SocialPlatforms.IAchievement[0]); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { callback(false); }
	}
}

namespace UnityEngine.UI
{
	// Two scripts name this namespace and use none of its types.
	internal static class Namespace { }
}
