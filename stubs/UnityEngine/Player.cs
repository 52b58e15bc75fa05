// Stand-in for the Unity engine's player services: Time, Application, Screen, Input, PlayerPrefs, Debug, GUI, SystemInfo and Profiler.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WebGLPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow, DownArrow, RightArrow, LeftArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Time
	{
		internal static float realtime, fixedAccumulator, frameDelta;
		public static float timeScale = 1;
		public static float time;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return Engine.inFixedUpdate ? fixedDeltaTime : frameDelta; } }
		public static float realtimeSinceStartup { get { return realtime; } }
		internal static void Reset() { realtime = fixedAccumulator = frameDelta = time = 0; timeScale = 1; }
	}

	public static class Application
	{
		internal static string loadedLevel = string.Empty;
		internal static RuntimePlatform platformValue = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Starts at 30 here, where Unity's default is -1.
		/// </summary>
		public static int targetFrameRate = 30;
		public static string loadedLevelName { get { return loadedLevel; } }
		public static RuntimePlatform platform { get { return platformValue; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Only writes the address to output here, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Output("url: " + url); }
		public static void Quit() { Engine.quitRequested = true; }

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG");
				// A missing or unmatched LANG gives English here, where Unity reports Unknown for
				// a language it cannot tell.
				if (string.IsNullOrEmpty(lang) || lang == "C" || lang == "POSIX") return SystemLanguage.English;
				string code = lang.Split('.', '_', '-')[0];
				try
				{
					string english = CultureInfo.GetCultureInfo(code).EnglishName.Split(' ')[0];
					return Enum.TryParse(english, out SystemLanguage l) ? l : SystemLanguage.English;
				}
				catch (CultureNotFoundException) { return SystemLanguage.English; }
			}
		}

		public static NetworkReachability internetReachability
		{
			get
			{
				bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n =>
					n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
				return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 960 by 640.
		/// </summary>
		internal static int w = 960, h = 640;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static Resolution currentResolution { get { return new Resolution { width = w, height = h }; } }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool fire;
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static GameObject mouseDownTarget, mouseUpTarget, pressed;
		internal static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only "Fire1" can read true here.
		/// </summary>
		public static bool GetButtonDown(string name) { return name == "Fire1" && fire; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void DeliverMouse()
		{
			if (mouseUpTarget != null) { GameObject t = mouseUpTarget; mouseUpTarget = null; if (t) t.SendMessage("OnMouseUp"); }
			if (mouseDownTarget != null) { GameObject t = mouseDownTarget; mouseDownTarget = null; if (t) t.SendMessage("OnMouseDown"); }
		}

		internal static void EndFrame()
		{
			fire = false;
			up.Clear();
			// A key pressed in one frame reads as released in the next, so holding a key is not
			// modelled.
			up.UnionWith(down);
			down.Clear();
			touches.Clear();
		}
	}

	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FILE)) return values;
				foreach (string line in File.ReadAllLines(FILE))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = string.Join("\t", p.Skip(2)).Replace("\\n", "\n");
					values[p[1]] = p[0] == "int" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
				return values;
			}
		}

		static void Save()
		{
			File.WriteAllLines(FILE, Values.Select(kv =>
				(kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + kv.Key + "\t" +
				Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\n", "\\n")));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		/// <summary>
		/// Each setter writes the file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		// Reads the file again, as a restarted player would.
		internal static void Reload() { values = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
	}

	public static class GUI
	{
		public static Color contentColor = Color.white;
	}

	public static class GUILayout
	{
		internal static readonly List<string> labels = new List<string>();
		public static void Label(string text) { labels.Add(text); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
	}

	public static class Profiler
	{
		/// <summary>
		/// Only textures report a size, guessed as 4 bytes per pixel (256 by 256 gives 262144);
		/// Unity reports real memory use.
		/// </summary>
		public static int GetRuntimeMemorySize(Object o) { return o is Texture t ? t.width * t.height * 4 : 0; }
	}
}
