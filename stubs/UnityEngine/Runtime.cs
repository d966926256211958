// Stand-in for the Unity engine (headless): Time, Application, Screen, PlayerPrefs, Debug and LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;

		internal static void BeginFrame(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			// Grows by the fixed step each frame, not by wall-clock time as in Unity.
			realtimeSinceStartup += step;
			frameCount++;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
		/// <summary>
		/// Only reports the address through Engine.Say; no browser is opened as Unity would.
		/// </summary>
		public static void OpenURL(string url) { Engine.Say("open url: " + url); }
		public static void Quit() { Engine.Quit(); }
	}

	public class AsyncOperation { }

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen = true;
		/// <summary>
		/// A fixed list, where Unity lists the modes the display supports.
		/// </summary>
		public static Resolution[] resolutions =
		{
			new Resolution { width = 800, height = 600, refreshRate = 60 },
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};
		/// <summary>
		/// Gives the game's own size even in a window, where Unity reports the desktop's resolution
		/// in that case.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		// a player keeps the last mode among its PlayerPrefs and starts in it
		const string WIDTH = "Screenmanager Resolution Width", HEIGHT = "Screenmanager Resolution Height", FULL = "Screenmanager Is Fullscreen mode";
		public static void SetResolution(int w, int h, bool full)
		{
			width = w; height = h; fullScreen = full;
			PlayerPrefs.SetInt(WIDTH, w);
			PlayerPrefs.SetInt(HEIGHT, h);
			PlayerPrefs.SetInt(FULL, full ? 1 : 0);
			PlayerPrefs.Save();
			Engine.Say("screen: " + w + " x " + h + (full ? " full screen" : " window"));
		}
		internal static void Load()
		{
			width = PlayerPrefs.GetInt(WIDTH, 1024);
			height = PlayerPrefs.GetInt(HEIGHT, 768);
			fullScreen = PlayerPrefs.GetInt(FULL, 1) == 1;
		}
	}

	/// <summary>Kept in memory, written to a file on Save and read back from it at the next start.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

		/// <summary>The file the prefs are kept in (a host setting); setting it reads that file.</summary>
		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string key = Unescape(p[1]), v = Unescape(p[2]);
					if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else values[key] = v;
				}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t')
					.Append(Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void SetInt(string key, int v) { Values[key] = v; }
		public static void SetFloat(string key, float v) { Values[key] = v; }
		public static void SetString(string key, string v) { Values[key] = v; }
		public static int GetInt(string key, int def = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : def; }
		public static float GetFloat(string key, float def = 0) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : def; }
		public static string GetString(string key, string def = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : def; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say("log: " + message); }
	}

	public struct LayerMask
	{
		public static int NameToLayer(string name) { return Engine.layers.IndexOf(name); }
	}
}
