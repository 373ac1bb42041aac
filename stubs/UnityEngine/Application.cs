// Stand-in for UnityEngine's Application, Debug (to <persistentDataPath>/Player.log, like Unity's player
// log; also to stderr when GAME_LOG_STDERR=1) and PlayerPrefs (a key/value file in persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		static string s_strDataPath;
		// Stand-in: settable. Default: env GAME_DATA_DIR, else <local app data>/GameData. Created if missing.
		public static string persistentDataPath
		{
			get
			{
				if (s_strDataPath == null)
				{
					string p = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GameData");
					s_strDataPath = p;
				}
				Directory.CreateDirectory(s_strDataPath);
				return s_strDataPath;
			}
			set { s_strDataPath = value; }
		}
		/// <summary>
		/// Gives the program's base folder; on Android, Unity's dataPath is the path of the
		/// installed package.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		/// <summary>
		/// Always Android here, whatever machine runs it; Unity reports the platform that is
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }

		// Stand-in: Quit() sets isQuitting and raises QuitRequested; the Player stops on it.
		public static bool isQuitting { get; private set; }
		public static event Action QuitRequested;
		/// <summary>
		/// Only logs, sets isQuitting and raises QuitRequested; Unity's player closes the
		/// application itself.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit()");
			isQuitting = true;
			QuitRequested?.Invoke();
		}
		// Stand-in: the last URL opened.
		public static string lastOpenedURL { get; private set; }
		/// <summary>
		/// Only logs and records the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			lastOpenedURL = url;
		}

		internal static void Reset() { isQuitting = false; lastOpenedURL = null; }
	}

	public static class Debug
	{
		static readonly object s_lock = new object();
		static string s_strLogPath;
		static StreamWriter s_writer;
		static readonly bool s_bStderr = Environment.GetEnvironmentVariable("GAME_LOG_STDERR") == "1";

		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

		static void Write(LogType type, object message, string stack)
		{
			string msg = message == null ? "Null" : message.ToString();
			string line = (type == LogType.Log ? "" : type + ": ") + msg + (stack != null ? "\n" + stack : "");
			lock (s_lock)
			{
				try
				{
					string path = Path.Combine(Application.persistentDataPath, "Player.log");
					if (path != s_strLogPath)
					{
						s_writer?.Dispose();
						s_writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), new UTF8Encoding(false)) { AutoFlush = true };
						s_strLogPath = path;
					}
					s_writer.WriteLine(line);
				}
				catch (IOException) { }
				if (s_bStderr) Console.Error.WriteLine(line);
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_dic;
		static string s_strPath;

		static Dictionary<string, object> Prefs
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (s_dic != null && path == s_strPath) return s_dic;
				s_strPath = path;
				s_dic = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
					{
						// <type>\t<key>\t<value>, with \\ \t \n escaped
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string k = Unesc(p[1]), v = Unesc(p[2]);
						if (p[0] == "i") s_dic[k] = int.Parse(v);
						else if (p[0] == "f") s_dic[k] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
						else s_dic[k] = v;
					}
				return s_dic;
			}
		}
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
				else b.Append(c);
			}
			return b.ToString();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		/// <summary>
		/// Every Set call, and DeleteKey and DeleteAll, rewrites the whole file at once; Unity
		/// keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Prefs)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				b.Append(t).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(v)).Append('\n');
			}
			File.WriteAllText(s_strPath, b.ToString(), new UTF8Encoding(false));
		}
		internal static void Reset() { s_dic = null; s_strPath = null; }
	}
}
