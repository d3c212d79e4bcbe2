// The scenes the game's code implies, built as the engine would load them. Art and sound are
// blank placeholders that carry the name of what they show.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.builders[0] = Menu;
		RegisterLevels();
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip(name, 1f);
	}

	static Texture2D Tex(string name)
	{
		return new Texture2D(name);
	}

	static void Menu()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();

		GameObject analytics = new GameObject("GAv3");
		analytics.AddComponent<GoogleAnalyticsV3>();

		GameObject board = new GameObject("LeaderboardAchievement");
		LeaderboardAchievement leaderboard = board.AddComponent<LeaderboardAchievement>();
		leaderboard.headshots5AID = "achievement_headshots_5";
		leaderboard.headshots10AID = "achievement_headshots_10";
		leaderboard.headshots20AID = "achievement_headshots_20";
		leaderboard.headshots50AID = "achievement_headshots_50";
		leaderboard.kills50AID = "achievement_kills_50";
		leaderboard.kills100AID = "achievement_kills_100";
		leaderboard.maxKillsLID = "leaderboard_total_kills";
		leaderboard.minTimeLID_1 = "leaderboard_time_level_1";
		leaderboard.minTimeLID_2 = "leaderboard_time_level_2";
		leaderboard.minTimeLID_3 = "leaderboard_time_level_3";
		leaderboard.leaderguiSkin = new GUISkin("Leaderboard", "Unused", "Achievements", "Leaderboards");

		GameObject menuObject = new GameObject("MainMenu");
		menuObject.AddComponent<AudioSource>();
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		menu.leaderBoard = board;
		menu.googleAnalytics = analytics.GetComponent<GoogleAnalyticsV3>();
		menu.mainMenuSkin = new GUISkin("MainMenu", "Play", "Settings", "MoreApps", "Share", "Level1", "Level2", "Level3",
			"Back", "Reset", "MusicOn", "MusicOff", "SoundOn", "SoundOff", "Yes", "No", "Warning");
		menu.menuBackground = Tex("MenuBackground");
		menu.menuBackground2 = Tex("MenuBackground2");
		menu.levelsDialogue = Tex("LevelsDialogue");
		menu.settingsDialogue = Tex("SettingsDialogue");
		menu.exitDialogue = Tex("ExitDialogue");
		menu.resetDialogue = Tex("ResetDialogue");
		menu.selectFX = Clip("Select");
		menu.backFX = Clip("Back");
		menu.menuMoveFX = Clip("MenuMove");
		menu.dialogueMoveFX = Clip("DialogueMove");
		menu.mainMenuFX = new AudioClip("MenuMusic", 120f);
		menu.BunddleIDShareLink = "com.example.sniper";
	}
}
