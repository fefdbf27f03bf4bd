// Stand-in for UnityEngine's static services (Time, Input, Event, Application, PlayerPrefs,
// Resources, Screen, QualitySettings, Debug). Every value the game reads back is one that it or
// the host set: frames are fixed steps of 1/60 s, input is what the host typed, assets are what
// the host registered, and PlayerPrefs persist to a plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Exclaim = 33,
		DoubleQuote = 34,
		Hash = 35,
		Dollar = 36,
		Ampersand = 38,
		Quote = 39,
		LeftParen = 40,
		RightParen = 41,
		Asterisk = 42,
		Plus = 43,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Colon = 58,
		Semicolon = 59,
		Less = 60,
		Equals = 61,
		Greater = 62,
		Question = 63,
		At = 64,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		Caret = 94,
		Underscore = 95,
		BackQuote = 96,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadPeriod = 266,
		KeypadDivide = 267,
		KeypadMultiply = 268,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		KeypadEquals = 272,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		F13 = 294,
		F14 = 295,
		F15 = 296,
		Numlock = 300,
		CapsLock = 301,
		ScrollLock = 302,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		RightCommand = 309,
		LeftCommand = 310,
		LeftWindows = 311,
		RightWindows = 312,
		AltGr = 313,
		Help = 315,
		Print = 316,
		SysReq = 317,
		Break = 318,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		Mouse3 = 326,
		Mouse4 = 327,
		Mouse5 = 328,
		Mouse6 = 329,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		JoystickButton10 = 340,
		JoystickButton11 = 341,
		JoystickButton12 = 342,
		JoystickButton13 = 343,
		JoystickButton14 = 344,
		JoystickButton15 = 345,
		JoystickButton16 = 346,
		JoystickButton17 = 347,
		JoystickButton18 = 348,
		JoystickButton19 = 349
	}

	public static class Time
	{
		internal const float Step = 1f / 60f;
		static float scale = 1;

		public static float time { get; internal set; }
		internal static int frameCount { get; set; }
		public static float deltaTime { get { return Step * scale; } }
		/// <summary>
		/// Always equal to deltaTime in this stub, while Unity's value is smoothed over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return Step * scale; } }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly List<KeyCode> down = new List<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		/// <summary>The value the host last set for this axis name, 0 before.</summary>
		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float v) ? v : 0;
		}
	}

	/// <summary>The event OnGUI is handling: a key pressed this frame, or none.</summary>
	public sealed class Event
	{
		/// <summary>
		/// Starts as an object with no key in this stub, unlike Unity, where Event.current is null
		/// outside OnGUI.
		/// </summary>
		public static Event current { get; internal set; } = new Event();

		public bool isKey { get; internal set; }
		public KeyCode keyCode { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>True from a load request until the end of the frame that carries it out.</summary>
		public static bool isLoadingLevel { get { return Engine.LoadPending; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLevel(name, true); }
		public static void OpenURL(string url) { Engine.Report("url " + url); }

		public static void Quit()
		{
			Engine.Quitted = true;
			Engine.Report("quit");
		}
	}

	/// <summary>
	/// Saved settings in a plain text file, one "type key value" line each (tab separated),
	/// written on every change. The host and tests may point it at another file.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> values;
		static string file = "PlayerPrefs.txt";

		internal static string File
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, KeyValuePair<char, string>> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, KeyValuePair<char, string>>();
				if (System.IO.File.Exists(file))
					foreach (string line in System.IO.File.ReadAllLines(file))
					{
						string[] part = line.Split('\t');
						if (part.Length == 3 && part[0].Length == 1)
							values[Unescape(part[1])] = new KeyValuePair<char, string>(part[0][0], Unescape(part[2]));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
			}
			return b.ToString();
		}

		static void Put(string key, char type, string value)
		{
			Values[key] = new KeyValuePair<char, string>(type, value);
			Save();
		}

		static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in Values)
				b.Append(e.Value.Key).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.Value)).Append('\n');
			System.IO.File.WriteAllText(file, b.ToString());
		}

		static string Get(string key, char type)
		{
			return Values.TryGetValue(key, out KeyValuePair<char, string> v) && v.Key == type ? v.Value : null;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void SetString(string key, string value) { Put(key, 's', value ?? ""); }
		public static void SetInt(string key, int value) { Put(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Put(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }

		public static string GetString(string key) { return Get(key, 's') ?? ""; }
		public static int GetInt(string key) { string v = Get(key, 'i'); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { string v = Get(key, 'f'); return v == null ? 0 : float.Parse(v, CultureInfo.InvariantCulture); }
	}

	/// <summary>Assets by path: what the host registered, and null for any other path.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.assets.TryGetValue(path, out Object asset) ? asset : null;
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;

		public Resolution(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>The display the host describes: its modes and the current size.</summary>
	public static class Screen
	{
		internal static Resolution[] modes = new Resolution[0];

		public static int width { get; internal set; }
		public static int height { get; internal set; }
		public static bool fullScreen { get; set; }

		public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } }

		/// <summary>
		/// The new size shows at once through width and height, unlike Unity, which carries out the
		/// switch when the current frame finishes.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel { get; set; } = QualityLevel.Good;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Report(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Report("error: " + message); }
	}
}
