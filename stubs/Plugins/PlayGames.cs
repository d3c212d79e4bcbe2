// Stand-in for the sign-in and leaderboard plug-in (its service cannot be had here): once
// activated it is the platform of Social; signing in succeeds; reported achievements and scores
// are kept and printed, and the two Show calls print what they show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public static bool DebugLogEnabled { get; set; }
		public readonly List<string> achievements = new List<string>();
		public readonly List<string> scores = new List<string>();
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Engine.Report("sign-in: signed in");
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements.Add(achievementID);
			Engine.Report("sign-in: achievement " + achievementID + " " + progress + "%");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(board + " " + score);
			Engine.Report("sign-in: score " + score + " on " + board);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Engine.Report("sign-in: showing achievements: " + string.Join(", ", achievements));
		}

		public void ShowLeaderboardUI()
		{
			Engine.Report("sign-in: showing leaderboards: " + string.Join(", ", scores));
		}
	}
}
