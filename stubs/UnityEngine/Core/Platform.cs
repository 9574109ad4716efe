// Part of the stand-in of the game engine: Time, Debug, Application, PlayerPrefs, Resources, TextAsset,
// Input (fed by the host), Screen and SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
	#region Time
	/// <summary>Simulated time, advanced by EngineLoop.Frame.</summary>
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }

		public static float realtimeSinceStartup
		{
			get { return unscaledTime; }
		}

		internal static void Advance(float aStep)
		{
			frameCount++;
			unscaledDeltaTime = aStep;
			deltaTime = aStep * timeScale;
			unscaledTime += aStep;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
	#endregion

	#region Debug
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	/// <summary>Writes to standard error with a prefix, and raises Application.logMessageReceived.</summary>
	public static class Debug
	{
		/// <summary>A development build: the host sets it for a debug build (Host.exe --debug).</summary>
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				Write(LogType.Assert, "Assertion failed");
			}
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
			{
				Write(LogType.Assert, message);
			}
		}

		private static void Write(LogType aType, object aMessage)
		{
			string lText = aMessage == null ? "Null" : aMessage.ToString();
			Console.Error.WriteLine("[" + aType + "] " + lText);
			Application.RaiseLog(lText, aType);
		}
	}
	#endregion

	#region Application
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	/// <summary>The running program: paths, quitting (through EngineLoop) and URLs (logged, not opened).</summary>
	public static class Application
	{
		#region Fields
		private static string s_PersistentDataPath;
		private static string s_DataPath;
		internal static bool s_QuitCancelled;

		/// <summary>Every URL the game asked to open, in order (for the host and tests).</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		#endregion

		public static event LogCallback logMessageReceived;

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static string version { get; set; } = "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; } = true;

		/// <summary>From the LORVATOR_DATA_PATH variable, else a folder under the user's home; created on demand.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					string lPath = Environment.GetEnvironmentVariable("LORVATOR_DATA_PATH");
					if (string.IsNullOrEmpty(lPath))
					{
						string lHome = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
						lPath = Path.Combine(string.IsNullOrEmpty(lHome) ? Path.GetTempPath() : lHome, ".lorvator");
					}
					Directory.CreateDirectory(lPath);
					s_PersistentDataPath = lPath;
				}
				return s_PersistentDataPath;
			}
		}

		/// <summary>The game's Assets folder (002_LorvaTor/Assets, found from the current directory upward).</summary>
		public static string dataPath
		{
			get
			{
				if (s_DataPath == null)
				{
					s_DataPath = FindUpward(Path.Combine("002_LorvaTor", "Assets")) ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
				}
				return s_DataPath;
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(dataPath, "StreamingAssets"); }
		}

		/// <summary>The folder at the relative path in the current directory or the nearest parent holding it; null if none.</summary>
		internal static string FindUpward(string aRelative)
		{
			for (var lDir = new DirectoryInfo(Directory.GetCurrentDirectory()); lDir != null; lDir = lDir.Parent)
			{
				string lPath = Path.Combine(lDir.FullName, aRelative);
				if (Directory.Exists(lPath))
				{
					return lPath;
				}
			}
			return null;
		}

		/// <summary>Asks the loop to stop at the end of the frame, after OnApplicationQuit.</summary>
		public static void Quit()
		{
			EngineLoop.RequestQuit();
		}

		/// <summary>Called from OnApplicationQuit: the quit does not happen.</summary>
		public static void CancelQuit()
		{
			s_QuitCancelled = true;
		}

		/// <summary>Logs the URL and keeps it in OpenedURLs; nothing is opened.</summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
			OpenedURLs.Add(url);
		}

		internal static void RaiseLog(string aText, LogType aType)
		{
			logMessageReceived?.Invoke(aText, "", aType);
		}

		internal static void Reset()
		{
			OpenedURLs.Clear();
			s_QuitCancelled = false;
			s_PersistentDataPath = null;
			targetFrameRate = -1;
		}
	}
	#endregion

	#region PlayerPrefs
	/// <summary>Key/value settings kept in memory and written to PlayerPrefs.json under persistentDataPath on Save.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		/// <summary>The values, read from the file on first use.</summary>
		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = File.Exists(FilePath)
						? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
						: new Dictionary<string, object>();
				}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = (long)value; }
		public static void SetFloat(string key, float value) { Values[key] = (double)value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && (v is long || v is double) ? Convert.ToInt32(v) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && (v is long || v is double) ? Convert.ToSingle(v) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}

		/// <summary>Forgets the values in memory; they are read from the file again on next use.</summary>
		internal static void ResetMemory()
		{
			s_Values = null;
		}
	}
	#endregion

	#region Resources
	/// <summary>Text or binary data of an asset file.</summary>
	public class TextAsset : Object
	{
		[SerializeField]
		private byte[] m_Bytes = new byte[0];

		public TextAsset() : this("")
		{
		}

		public TextAsset(string text)
		{
			m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
		}

		internal TextAsset(byte[] aBytes)
		{
			m_Bytes = aBytes;
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_Bytes); }
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// Assets by path: those the host registers, else files under RootFolder (then any Resources folder under
	/// Application.dataPath) loaded as TextAsset.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		private static string s_RootFolder;

		/// <summary>The folder of file assets; by default 002_LorvaTor/Assets/Resources found from the current directory upward.</summary>
		public static string RootFolder
		{
			get { return s_RootFolder ?? (s_RootFolder = Application.FindUpward(Path.Combine("002_LorvaTor", "Assets", "Resources"))); }
			set { s_RootFolder = value; }
		}

		/// <summary>Makes the object what Resources.Load(aPath) returns.</summary>
		public static void Register(string aPath, Object aAsset)
		{
			s_Assets[aPath] = aAsset;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!s_Assets.TryGetValue(path, out Object lAsset) || Object.IsNull(lAsset))
			{
				string lFile = FindFile(path);
				lAsset = lFile == null ? null : new TextAsset(File.ReadAllBytes(lFile)) { name = Path.GetFileName(path) };
				if (lAsset != null)
				{
					s_Assets[path] = lAsset;
				}
			}
			return lAsset != null && systemTypeInstance.IsInstanceOfType(lAsset) ? lAsset : null;
		}

		private static string FindFile(string aPath)
		{
			var lFolders = new List<string>();
			if (RootFolder != null)
			{
				lFolders.Add(RootFolder);
			}
			if (Directory.Exists(Application.dataPath))
			{
				lFolders.AddRange(Directory.GetDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories));
			}
			foreach (string lFolder in lFolders)
			{
				string lDir = Path.Combine(lFolder, Path.GetDirectoryName(aPath) ?? "");
				if (Directory.Exists(lDir))
				{
					string lFile = Directory.GetFiles(lDir, Path.GetFileName(aPath) + ".*").FirstOrDefault(f => !f.EndsWith(".meta"));
					if (lFile != null)
					{
						return lFile;
					}
				}
			}
			return null;
		}

		internal static void Clear()
		{
			s_Assets.Clear();
		}
	}
	#endregion

	#region Input
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	/// <summary>
	/// Keys, mouse and touches as the host feeds them: a press lasts one frame (down and held in that frame,
	/// up in the next); states move on at the end of each frame.
	/// </summary>
	public static class Input
	{
		#region Fields
		private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		private static readonly List<Touch> s_Touches = new List<Touch>();
		private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		#endregion

		#region Host feeding
		/// <summary>Presses the key for the next frame: down and held then, up the frame after.</summary>
		public static void PressKey(KeyCode aKey)
		{
			s_Down.Add(aKey);
			s_Held.Add(aKey);
		}

		/// <summary>A click of the mouse button at the position for the next frame (released the frame after).</summary>
		public static void Click(Vector3 aPosition, int aButton = 0)
		{
			mousePosition = aPosition;
			PressKey(KeyCode.Mouse0 + aButton);
		}

		/// <summary>A touch at the position for the next frame: it begins then and ends the frame after.</summary>
		public static void Tap(Vector2 aPosition)
		{
			s_Touches.Add(new Touch { fingerId = s_Touches.Count, position = aPosition, phase = TouchPhase.Began, tapCount = 1 });
		}

		/// <summary>The value GetAxis returns for the axis until changed.</summary>
		public static void SetAxis(string aAxis, float aValue)
		{
			s_Axes[aAxis] = aValue;
		}
		#endregion

		#region Engine API
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }
		public static bool anyKey { get { return s_Held.Count > 0; } }

		public static float GetAxis(string axisName)
		{
			return s_Axes.TryGetValue(axisName, out float lValue) ? lValue : 0f;
		}

		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch[] touches { get { return s_Touches.ToArray(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		#endregion

		/// <summary>Moves the one-frame states on: pressed keys come up, begun touches end, ended ones go.</summary>
		internal static void EndFrame()
		{
			s_Up.Clear();
			s_Up.UnionWith(s_Held);
			s_Held.Clear();
			s_Down.Clear();
			s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < s_Touches.Count; i++)
			{
				Touch lTouch = s_Touches[i];
				lTouch.phase = TouchPhase.Ended;
				s_Touches[i] = lTouch;
			}
		}

		internal static void Reset()
		{
			s_Down.Clear();
			s_Held.Clear();
			s_Up.Clear();
			s_Touches.Clear();
			s_Axes.Clear();
			mousePosition = Vector3.zero;
		}
	}
	#endregion

	#region Screen and device
	/// <summary>The screen, as stored values (a 1920x1080 landscape display by default).</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get; set; } = 96f;
	}

	public static class SystemInfo
	{
		private static string s_Id;

		/// <summary>A stable id of this machine and user (SHA-1 hex, as the engine's has 40 digits).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_Id == null)
				{
					using (SHA1 lSha = SHA1.Create())
					{
						byte[] lHash = lSha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
						s_Id = string.Concat(lHash.Select(b => b.ToString("x2")));
					}
				}
				return s_Id;
			}
		}

		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string deviceModel { get { return "PC"; } }
	}
	#endregion
}
