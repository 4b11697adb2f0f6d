// Part of a stand-in of the Unity 3.5 engine: Application and level loading, Time, Debug, PlayerPrefs, Screen, device information.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WiiPlayer = 6, WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, NaCl = 12, LinuxPlayer = 13
	}
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is 0 until the load has run and 1 after it, with nothing in between. Unity
		/// reports values between 0 and 1 while a background load goes on.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		public int priority { get; set; }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback logHandler;
		public static void RegisterLogCallback(LogCallback handler) { logHandler = handler; }

		public static RuntimePlatform platform => Host.Platform;
		public static string dataPath => Host.DataFolder;
		public static string persistentDataPath => Host.PersistentFolder;
		public static void Quit() { PlayerPrefs.Save(); Host.Quit = true; }
		/// <summary>
		/// This stub only writes the URL to the log, unlike Unity, which opens it in the system's
		/// browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
		/// <summary>No screen here: writes an empty file (a relative name goes under persistentDataPath).</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath ?? ".", filename);
			File.WriteAllBytes(path, new byte[0]);
		}

		// ---- levels: what the host registered for each ----
		internal sealed class Level { internal string name; internal int index; internal Action build; }
		internal static readonly List<Level> levels = new List<Level>();
		sealed class Pending { internal Level level; internal string asked; internal bool additive, async; internal int frame; internal AsyncOperation op; }
		static readonly List<Pending> pending = new List<Pending>();

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; } = "";
		public static bool isLoadingLevel => pending.Count > 0;
		public static int streamedBytes => 0;
		public static bool CanStreamedLevelBeLoaded(string levelName) => true;
		public static bool CanStreamedLevelBeLoaded(int levelIndex) => true;

		public static void LoadLevel(string name) => Queue(levels.Find(l => l.name == name), name, false);
		public static void LoadLevel(int index) => Queue(levels.Find(l => l.index == index), "#" + index, false);
		public static void LoadLevelAdditive(string name) => Queue(levels.Find(l => l.name == name), name, true);
		public static void LoadLevelAdditive(int index) => Queue(levels.Find(l => l.index == index), "#" + index, true);
		public static AsyncOperation LoadLevelAsync(string name) => Queue(levels.Find(l => l.name == name), name, false, true);
		public static AsyncOperation LoadLevelAsync(int index) => Queue(levels.Find(l => l.index == index), "#" + index, false, true);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Queue(levels.Find(l => l.name == name), name, true, true);
		public static AsyncOperation LoadLevelAdditiveAsync(int index) => Queue(levels.Find(l => l.index == index), "#" + index, true, true);

		/// <summary>Levels load at the end of the frame, as in the player; one loaded in the background, a frame later at the earliest.</summary>
		static AsyncOperation Queue(Level level, string asked, bool additive, bool async = false)
		{
			var p = new Pending { level = level, asked = asked, additive = additive, async = async, frame = Time.frameCount, op = new AsyncOperation() };
			pending.Add(p);
			return p.op;
		}
		internal static void RunPendingLoad()
		{
			// a load asked while these are built (from an Awake) waits for the next frame
			for (int n = pending.Count, at = 0; n > 0; n--)
			{
				var p = pending[at];
				if (p.async && p.frame == Time.frameCount) { at++; continue; }
				pending.RemoveAt(at);
				if (p.level == null)
					Debug.LogError("Level '" + p.asked + "' couldn't be loaded because it has not been added to the build settings.");
				else
				{
					if (!p.additive)
					{
						foreach (var g in Engine.objects.ToArray())
							if (g.transform.par == null && !g.keep) Engine.DestroyNow(g);
						loadedLevel = p.level.index;
						loadedLevelName = p.level.name;
					}
					try { p.level.build?.Invoke(); }
					catch (Exception e) { Engine.Report(e); }
					if (!p.additive)
						foreach (var g in Engine.objects.ToArray()) Engine.Deliver(g, "OnLevelWasLoaded", p.level.index);
				}
				p.op.isDone = true;
			}
		}
		internal static void Reset() { pending.Clear(); loadedLevel = 0; loadedLevelName = ""; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		internal static void Advance(float dt)
		{
			frameCount++;
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get; set; }
		public static void Log(object message) => Write(message, LogType.Log);
		/// <summary>
		/// This stub ignores the context object here and in the LogWarning and LogError overloads
		/// below. Unity uses it to highlight that object in the Editor.
		/// </summary>
		public static void Log(object message, Object context) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogError(object message, Object context) => Write(message, LogType.Error);
		public static void LogException(Exception exception) => Write(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace, LogType.Exception);

		/// <summary>To standard output (warnings and errors marked), then to the registered log callback.</summary>
		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type.ToString().ToUpperInvariant() + ": " + text);
			var h = Application.logHandler;
			if (h == null) return;
			try { h(text, new System.Diagnostics.StackTrace(2, false).ToString(), type); }
			catch (Exception e) { Console.WriteLine("ERROR: log callback failed: " + e.Message); }
		}
	}

	/// <summary>In memory, loaded from and saved to the file the host names (Host.PrefsFile).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;
		internal static void Open(string path)
		{
			file = path;
			prefs.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
				prefs[key] = p[0] == "i" ? int.Parse(val, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(val, CultureInfo.InvariantCulture) : (object)val;
			}
		}
		public static void Save()
		{
			if (file == null) return;
			var sb = new StringBuilder();
			foreach (var kv in prefs)
				sb.Append(kv.Value is int ? "i" : kv.Value is float ? "f" : "s").Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t')
					.Append(Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			Directory.CreateDirectory(dir);
			File.WriteAllText(file, sb.ToString());
		}
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value ?? "";
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	public static class SystemInfo
	{
		/// <summary>Stable for this machine and user, as a device's is.</summary>
		public static string deviceUniqueIdentifier { get; } =
			Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
		public static string deviceModel => "Stand-in device";
		public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
		public static string processorType => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		/// <summary>
		/// These fixed names and numbers, and the two below, differ from Unity, which reads them
		/// from the graphics device actually in use.
		/// </summary>
		public static string graphicsDeviceName => "Stand-in renderer";
		public static string graphicsDeviceVendor => "None";
		public static int graphicsDeviceID => 0;
		public static int graphicsDeviceVendorID => 0;
		public static int graphicsShaderLevel => 20;
		public static bool supportsImageEffects => false;
	}

	public static class Profiler
	{
		public static bool enabled { get; set; }
		public static string logFile { get; set; }
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public static class iPhoneSettings
	{
		/// <summary>
		/// This stub always reports Wi-Fi, unlike Unity, which reports the device's current
		/// connection.
		/// </summary>
		public static iPhoneNetworkReachability internetReachability => iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}
	public static class iPhoneUtils
	{
		/// <summary>
		/// This stub does nothing, unlike Unity, which vibrates the handheld device.
		/// </summary>
		public static void Vibrate() { }
	}
}
