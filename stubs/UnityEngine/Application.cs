// Stand-in for the engine's application services: scene loading, time, saved preferences (kept
// in a plain text file so they survive a restart) and the social platform that a sign-in
// plug-in can take over.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Engine.Report("open: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
			Engine.Report("quit");
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length < 3)
					continue;
				string text = string.Join("\t", parts, 2, parts.Length - 2);
				values[parts[1]] = parts[0] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
					: parts[0] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add((pair.Value is int ? "int" : pair.Value is float ? "float" : "string") + "\t" + pair.Key + "\t"
					+ Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		static T Get<T>(string key, T defaultValue)
		{
			return values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}

	public static class Social
	{
		internal static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active != null ? Active.localUser : NoUser.none; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null)
				Active.ReportProgress(achievementID, progress, callback);
			else
				callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active != null)
				Active.ReportScore(score, board, callback);
			else
				callback(false);
		}

		public static void ShowAchievementsUI()
		{
			if (Active != null)
				Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			if (Active != null)
				Active.ShowLeaderboardUI();
		}

		class NoUser : ILocalUser
		{
			internal static readonly NoUser none = new NoUser();
			public bool authenticated { get { return false; } }

			public void Authenticate(Action<bool> callback)
			{
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}
