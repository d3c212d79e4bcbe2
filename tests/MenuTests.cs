/*
 * Checks the main menu through Play.Boot and clicks on drawn buttons. It covers the slide-in with
 * music, ad and analytics events, and the level picker limited by UnlockedLevel. It also covers
 * the music, sound and reset settings in PlayerPrefs, outside links, quitting, sign-in,
 * achievements and score posts. Boot with freshPrefs false reuses the last test run's file, which
 * is how the tests check what holds after a restart. Most steps wait a second of Engine.Run after
 * a boot or click before the next click.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuSlidesInWithMusicBannerAndAnalytics()
	{
		Play.Boot();
		Engine.Run(1);
		List<string> events = Play.Events();
		// Four MenuMove sounds, as many as the buttons checked below. A positive x for each button
		// means it has come onto the screen.
		Assert.Equal(4, Play.Count(events, "sound: MenuMove on MainMenu"));
		Assert.Contains("sound: MenuMusic on MainMenu", events);
		Assert.Contains("ad: banner shown", events);
		Assert.Contains("analytics: MainMenu", events);
		foreach (string button in new[] { "Play", "Settings", "MoreApps", "Share" })
			Assert.True(Play.Shown("button", button).rect.x > 0);
	}

	[Theory]
	[InlineData(0, false, false)]
	[InlineData(2, true, false)]
	[InlineData(3, true, true)]
	public void LevelPickerShowsTheUnlockedLevels(int unlocked, bool level2, bool level3)
	{
		Play.Boot();
		// Set after boot, and the picker shown after Play reflects it. Level1 is there even at 0.
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		Engine.Run(1);
		Play.Click("Play");
		Engine.Run(1);
		Assert.NotNull(Play.Shown("button", "Level1"));
		Assert.Equal(level2, Play.Shown("button", "Level2") != null);
		Assert.Equal(level3, Play.Shown("button", "Level3") != null);
		// Achievements is off the screen while the picker shows and returns with the main menu.
		Assert.Null(Play.Shown("button", "Achievements"));
		Play.Click("Back");
		Engine.Run(1);
		Assert.NotNull(Play.Shown("button", "Play"));
		Assert.NotNull(Play.Shown("button", "Achievements"));
		Engine.Run(1);
		Play.Click("Play");
		// 1.5 s here before picking a level, the same wait StartLevel uses.
		Engine.Run(1.5f);
		Play.Click("Level1");
		Assert.Equal("Loading...", Play.Shown("label", "label").text);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SettingsSwitchMusicAndSoundAndHoldAfterARestart()
	{
		Play.Boot();
		Engine.Run(1);
		Play.Click("Settings");
		Engine.Run(1);
		AudioSource source = GameObject.Find("MainMenu").audio;
		// Each button is named for the current state: MusicOn turns music off and MusicOff turns
		// it on, and each click saves OFF or ON at once.
		Play.Click("MusicOn");
		Assert.False(source.isPlaying);
		Assert.Equal("OFF", PlayerPrefs.GetString("Music"));
		Play.Click("MusicOff");
		Assert.True(source.isPlaying);
		Assert.Equal("ON", PlayerPrefs.GetString("Music"));
		Play.Events();
		// Sound off switches the menu's source off: nothing it plays is heard, music included.
		Play.Click("SoundOn");
		Assert.False(source.enabled);
		Assert.Equal("OFF", PlayerPrefs.GetString("Sound"));
		Play.Events();
		// With sound off, switching music off and on logs nothing.
		Play.Click("MusicOn");
		Play.Click("MusicOff");
		Assert.Empty(Play.Events());
		Play.Click("SoundOff");
		Assert.True(source.enabled);
		Assert.Contains("sound: MenuMusic on MainMenu", Play.Events());
		Engine.Frame();
		// Sound is left OFF here, which the restart below relies on.
		Play.Click("SoundOn");
		Play.Click("Back");
		Engine.Run(1);
		Assert.NotNull(Play.Shown("button", "Play"));

		// Saved Sound OFF: the menu plays nothing until sound is turned on, which brings the music back.
		Play.Boot(freshPrefs: false);
		// The restart keeps the file, so Sound is OFF and Music is ON, as the MusicOn button
		// shows.
		Engine.Run(1);
		Play.Click("Settings");
		Engine.Run(1);
		Assert.DoesNotContain(Play.Events(), e => e.StartsWith("sound:"));
		Assert.NotNull(Play.Shown("button", "MusicOn"));
		Play.Click("SoundOff");
		Assert.Contains("sound: MenuMusic on MainMenu", Play.Events());
	}

	[Fact]
	public void ResetWarnsThenDeletesEverythingOrGoesBack()
	{
		Play.Boot();
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		Engine.Run(1);
		Play.Click("Settings");
		Engine.Run(1);
		Play.Click("MusicOn");
		// Music is switched off first, so after No the MusicOff button shows that the setting
		// survived, along with UnlockedLevel 3.
		Play.Click("Reset");
		Engine.Run(1);
		Assert.Equal("WARNING!", Play.Shown("label", "Warning").text);
		Play.Click("No");
		Engine.Run(1);
		Assert.NotNull(Play.Shown("button", "MusicOff"));
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
		Play.Click("Reset");
		Engine.Run(1);
		Play.Click("Yes");
		// Yes deletes every saved value: UnlockedLevel reads 0, Music the empty string, and the
		// main menu is back.
		Engine.Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal("", PlayerPrefs.GetString("Music"));
		Assert.NotNull(Play.Shown("button", "Play"));
	}

	[Fact]
	public void MoreAppsAndShareOpenTheirAddressesAndEscapeQuits()
	{
		Play.Boot();
		Engine.Run(1);
		Play.Events();
		Play.Click("MoreApps");
		Engine.Frame();
		// Each click logs an open event with its address, and Escape then sets the engine's quit
		// flag.
		Play.Click("Share");
		List<string> events = Play.Events();
		Assert.Contains(events, e => e.StartsWith("open: https://play.google.com/store/apps/developer?id="));
		Assert.Contains(events, e => e.StartsWith("open: http://www.facebook.com/sharer.php") && e.EndsWith("details?id=com.example.sniper"));
		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LeaderboardsSignInOnceReportAchievementsOnceAndPostScoresPerLoad()
	{
		Play.Boot();
		PlayerPrefs.SetInt("HeadShots", 5);
		Engine.Run(1);
		List<string> events = Play.Events();
		// On the first boot, sign-in happens once without a click. The achievement for the preset
		// 5 head shots is reported once, and four scores are posted.
		Assert.Equal(1, Play.Count(events, "sign-in: signed in"));
		Assert.Equal(1, Play.Count(events, "sign-in: achievement achievement_headshots_5 100%"));
		Assert.Equal(4, events.FindAll(e => e.StartsWith("sign-in: score")).Count);
		Play.Click("Achievements");
		Assert.Contains("sign-in: showing achievements: achievement_headshots_5", Play.Events());
		Play.Click("Leaderboards");
		Assert.Contains(Play.Events(), e => e.StartsWith("sign-in: showing leaderboards: leaderboard_total_kills 0"));

		// A later launch does not sign in by itself; the buttons do.
		Play.Boot(freshPrefs: false);
		Engine.Run(1);
		Assert.DoesNotContain("sign-in: signed in", Play.Events());
		// The click both signs in and shows the leaderboards.
		Play.Click("Leaderboards");
		events = Play.Events();
		Assert.Contains("sign-in: signed in", events);
		Assert.Contains(events, e => e.StartsWith("sign-in: showing leaderboards"));
	}

	[Fact]
	public void EachAchievementIsReportedOnceAtItsThreshold()
	{
		Play.Boot();
		// Values one short of headshots_20 and kills_100 come first, and values past them half a
		// second later. Each of the six ids must still be reported once, with no other achievement
		// line.
		PlayerPrefs.SetInt("HeadShots", 19);
		PlayerPrefs.SetInt("TotalKills", 99);
		Engine.Run(0.5f);
		PlayerPrefs.SetInt("HeadShots", 50);
		PlayerPrefs.SetInt("TotalKills", 100);
		Engine.Run(0.5f);
		List<string> events = Play.Events();
		foreach (string id in new[] { "headshots_5", "headshots_10", "headshots_20", "headshots_50", "kills_50", "kills_100" })
			Assert.Equal(1, Play.Count(events, "sign-in: achievement achievement_" + id + " 100%"));
		Assert.Equal(6, events.FindAll(e => e.StartsWith("sign-in: achievement")).Count);
	}
}
