/*
 * Checks a level's flow from briefing to result. This covers the briefing and pause that freeze
 * time and block input, and the player's aiming, sway, steady aim and guns. It also covers enemy
 * fire on health, and what clearing or losing saves and loads. StartLevel stops at the briefing,
 * while OpenLevel also closes it with I. Each boots on a fresh saved-progress file unless
 * freshPrefs is false. Play.Shown reads the screen as last drawn, which is why some checks run a
 * frame first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelOpensFrozenWithTheBriefingUntilClosed()
	{
		Play.StartLevel(1);
		FPSInputController input = Play.Player.GetComponent<FPSInputController>();
		// StartLevel stops at the briefing. Time is frozen, input is blocked, level 1 starts with
		// 60 s of steady aim, and its text names 90 seconds.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(input.blockInput);
		Assert.Equal(60f, input.steadyAimTime);
		Assert.Contains("90 seconds", Play.Shown("label", "InfoText").text);
		Assert.True(GameObject.Find("GamePlayManager").audio.isPlaying);
		Assert.Null(Play.Shown("button", "Pause"));
		// P does nothing while the briefing is shown.
		Engine.Key(KeyCode.P);
		Assert.Null(Play.Shown("texture", "PauseDialogue"));
		Play.Click("InfoClose");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(input.blockInput);
		Engine.Frame();
		Assert.Null(Play.Shown("label", "InfoText"));
		Engine.Run(2.5f);
		// 2.5 s of play shows 2, so the timer counts whole seconds up.
		Assert.Equal("2", Play.Shown("label", "Timer").text);
	}

	[Theory]
	[InlineData(2, "Level2SteadyAimTime")]
	[InlineData(3, "Level3SteadyAimTime")]
	public void LaterLevelsTakeTheSavedSteadyAimTimeAndSoundOffMutesTheListener(int level, string saved)
	{
		Play.Boot();
		// Booting first makes the fresh file so these values can be saved before StartLevel, which
		// then keeps that file because freshPrefs is false.
		PlayerPrefs.SetFloat(saved, 75f);
		PlayerPrefs.SetString("Sound", "OFF");
		Play.StartLevel(level, freshPrefs: false);
		Assert.Equal(75f, Play.Player.GetComponent<FPSInputController>().steadyAimTime);
		Assert.False(GameObject.Find("FPSCamera").GetComponent<AudioListener>().enabled);
		Engine.Key(KeyCode.I);
		Engine.Key(KeyCode.Space);
		Engine.Frame();
		Assert.Equal(7, Play.Ammo);
		Assert.DoesNotContain(Play.Events(), e => e.StartsWith("sound:"));
	}

	[Fact]
	public void PauseFreezesPlayAndItsMenuReplaysGoesToTheMenuOrBacksOut()
	{
		Play.OpenLevel(1);
		Engine.Run(1.5f);
		// Called only to empty the log.
		Play.Events();
		Engine.Key(KeyCode.P);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Player.GetComponent<FPSInputController>().blockInput);
		// 5 s while paused leave the timer at 1, from the 1.5 s played before the pause.
		Engine.Run(5);
		Assert.Equal("1", Play.Shown("label", "Timer").text);
		Assert.NotNull(Play.Shown("texture", "PauseDialogue"));
		// B backs out of the pause and time runs again.
		Engine.Key(KeyCode.B);
		Assert.Equal(1f, Time.timeScale);
		Engine.Key(KeyCode.P);
		// N brings a confirmation prompt, and U returns to the pause dialogue. M then Y leave for
		// scene 0 with one interstitial ad.
		Engine.Key(KeyCode.N);
		Engine.Frame();
		Assert.Equal("ARE YOU SURE ?", Play.Shown("label", "label").text);
		Engine.Key(KeyCode.U);
		Engine.Frame();
		Assert.NotNull(Play.Shown("button", "Resume"));
		Engine.Key(KeyCode.M);
		Engine.Key(KeyCode.Y);
		List<string> events = Play.Events();
		Assert.Equal(1, Play.Count(events, "ad: interstitial shown"));
		Assert.Contains("scene: 0 loaded", events);

		Play.OpenLevel(2);
		// This frame draws the Pause button, which is absent during the briefing. N then Y on
		// level 2 loads scene 2 again.
		Engine.Frame();
		Play.Click("Pause");
		Engine.Key(KeyCode.N);
		Engine.Key(KeyCode.Y);
		Assert.Contains("scene: 2 loaded", Play.Events());
	}

	[Fact]
	public void ShootingTurnsSwaysHoldsSteadyFiresAndSwitchesGuns()
	{
		Play.StartLevel(1);
		Transform view = GameObject.Find("FPSCamera").transform;
		FPSInputController input = Play.Player.GetComponent<FPSInputController>();
		// Before the briefing is closed, looking leaves the view facing (0, 0, 1).
		Engine.Look(10, 0);
		Assert.Equal(new Vector3(0, 0, 1), view.forward);
		Engine.Key(KeyCode.I);
		Engine.Look(10, 5);
		// Look(10, 5) gives a yaw near 10 and a pitch of -5, read as 355 since Euler angles wrap
		// at 360.
		Assert.InRange(view.eulerAngles.y, 9f, 11f);
		Assert.InRange(view.eulerAngles.x, 354f, 356f);
		Quaternion before = view.rotation;
		// Left alone for 0.5 s the view sways. Holding steady aim keeps it still and uses the time
		// up, from 60 to about 59 in 1 s.
		Engine.Run(0.5f);
		Assert.NotEqual(before, view.rotation);
		Engine.Hold(KeyCode.LeftShift, true);
		Engine.Frame();
		before = view.rotation;
		Engine.Run(1);
		Assert.Equal(before, view.rotation);
		Assert.InRange(input.steadyAimTime, 58.9f, 59.1f);
		Assert.InRange(Play.Shown("texture", "SteadyAim").rect.width, 198f, 200f);
		Engine.Hold(KeyCode.LeftShift, false);

		Assert.Equal(8, Play.Ammo);
		// Two presses in the same moment fire once: ammo shows 7 and there is one fire sound.
		Engine.Key(KeyCode.Space);
		Engine.Key(KeyCode.Space);
		Assert.Equal(7, Play.Ammo);
		Assert.Equal(1, Play.Count(Play.Events(), "sound: M24 Gun Fire on Player/M24 Gun"));
		Engine.Key(KeyCode.Q);
		Engine.Frame();
		// Q shows the semi-automatic's 20 rounds. After Q back and a 1.2 s wait, seven bolt shots
		// use the rest: 8 - 1 - 7 = 0.
		Assert.Equal(20, Play.Ammo);
		Engine.Key(KeyCode.Q);
		Engine.Run(1.2f);
		Play.Fire(7);
		Gun bolt = GameObject.FindGameObjectWithTag("M24_Gun").GetComponent<Gun>();
		Assert.Equal(0, bolt.ammo);
		Assert.True(bolt.empty);
		// A press with the bolt gun empty fires nothing and logs no exception.
		Engine.Key(KeyCode.Space);
		Assert.Equal(0, bolt.ammo);
		Assert.DoesNotContain(Play.Events(), e => e.StartsWith("exception"));
	}

	[Fact]
	public void NoShotOrTurnWhileInputIsBlocked()
	{
		Play.OpenLevel(1);
		Engine.Key(KeyCode.P);
		Transform view = GameObject.Find("FPSCamera").transform;
		Quaternion before = view.rotation;
		// While paused, a shot, a look and a gun switch all do nothing: the view, ammo 8 and the
		// log show no change.
		Engine.Key(KeyCode.Space);
		Engine.Look(20, 20);
		Engine.Key(KeyCode.Q);
		Engine.Frame();
		Assert.Equal(before, view.rotation);
		Assert.Equal(8, Play.Ammo);
		Assert.DoesNotContain(Play.Events(), e => e.Contains("Fire"));
	}

	[Fact]
	public void TerroristBulletTakesHealthAndTheHudShowsIt()
	{
		Play.OpenLevel(1);
		PlayerManager player = Play.Player.GetComponent<PlayerManager>();
		BulletFireScript gun = GameObject.Find("Enemy 1").GetComponentInChildren<BulletFireScript>();
		// One round a second until health drops, so the first hit takes 100 to 95.
		while (player.playerHealth == 100)
		{
			gun.BulletFire();
			Engine.Run(1);
		}
		Assert.Equal(95, player.playerHealth);
		Assert.Contains("sound: PlayerHit on Player", Play.Events());
		Assert.Equal("95", Play.Shown("label", "Health").text);
		Assert.NotNull(Play.Shown("texture", "Hurt"));
		Assert.NotNull(Play.Shown("texture", "Health"));
		// At 30 the Health texture gives way to CriticalHealth on the next frame.
		player.playerHealth = 30;
		Engine.Frame();
		Assert.Null(Play.Shown("texture", "Health"));
		Assert.NotNull(Play.Shown("texture", "CriticalHealth"));
	}

	[Fact]
	public void ClearingALevelSavesProgressAndLoadsTheNext()
	{
		Play.StartLevel(1);
		// Set to 1 after boot, so the clear must raise it to 2.
		PlayerPrefs.SetInt("UnlockedLevel", 1);
		Engine.Key(KeyCode.I);
		Play.ClearLevel();
		Engine.Run(1);
		// Steady aim left after the clear. With 59 s left and an 8 s clear, the saved level 2
		// value must lie between 140 and 141.
		float left = Play.Player.GetComponent<FPSInputController>().steadyAimTime;
		int time = PlayerPrefs.GetInt("minTime_1");
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.InRange(time, 1, 20);
		// The time under the 90 s target is added to the steady aim time left.
		Assert.InRange(PlayerPrefs.GetFloat("Level2SteadyAimTime"), left + 90 - time - 1, left + 90 - time);
		Assert.NotNull(Play.Shown("texture", "LevelClearDialogue"));
		// The second ResultValue label carries the clear time.
		Assert.Equal("" + time, Play.Shown("label", "ResultValue") == null ? null : Engine.Screen.FindAll(d => d.name == "ResultValue")[1].text);
		Engine.Key(KeyCode.B);
		// B then Y goes on to level 2.
		Engine.Key(KeyCode.Y);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SteadyAimCarryOverIsOnlyRaisedAndNeverNegative()
	{
		Play.StartLevel(2);
		// A fast clear gives far less than 500, and 500 stays, so a lower carry-over does not
		// replace the saved value.
		PlayerPrefs.SetFloat("Level3SteadyAimTime", 500f);
		Engine.Key(KeyCode.I);
		Play.ClearLevel();
		Assert.Equal(500f, PlayerPrefs.GetFloat("Level3SteadyAimTime"));

		// Past the 60 s target nothing is carried over, and nothing is taken off either.
		Play.OpenLevel(2);
		// OpenLevel boots on a fresh file, so the 500 is gone. After 65 s, past the target, the
		// saved value equals the steady aim time left.
		FPSInputController input = Play.Player.GetComponent<FPSInputController>();
		input.steadyAimTime = 10f;
		Engine.Run(65);
		Play.ClearLevel();
		Assert.Equal(input.steadyAimTime, PlayerPrefs.GetFloat("Level3SteadyAimTime"));
	}

	[Fact]
	public void AfterTheLastLevelNextGoesToTheMenu()
	{
		Play.OpenLevel(3);
		Play.ClearLevel();
		// ClearLevel and 16 s more let the level 3 celebration run out before the result is read.
		Engine.Run(16);
		Assert.Equal("CONGRATULATIONS", Play.Shown("label", "ResultTitle").text);
		Assert.Equal("YOU BEAT THE GAME", Play.Shown("label", "ResultValue").text);
		Engine.Key(KeyCode.B);
		// After level 3, B then Y goes to scene 0, the main menu.
		Engine.Key(KeyCode.Y);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void RunningOutOfAmmoEndsInTheGameOverScreen()
	{
		Play.OpenLevel(2);
		// Turns the view by 60 on the second axis, then fires every round: 8 from the bolt gun,
		// then 20 from the semi, with Q after each. Game over shows within 12 s.
		Engine.Look(0, 60);
		foreach (int rounds in new[] { 8, 20 })
		{
			Play.Fire(rounds);
			Engine.Key(KeyCode.Q);
		}
		Engine.Run(12);
		Assert.NotNull(Play.Shown("texture", "GameOverDialogue"));
		Engine.Key(KeyCode.M);
		Engine.Key(KeyCode.Y);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EnemiesPatrolUntilRoused()
	{
		Play.OpenLevel(1);
		Transform enemy = GameObject.Find("Enemy 1").GetComponentInChildren<PatrolBehavior>().transform;
		Vector3 start = enemy.position;
		Engine.Run(1);
		// In 1 s the patrol covers 1.3 to 1.7 units. After 3 s more, x stays within 3 units above
		// the start's.
		Assert.InRange(Vector3.Distance(start, enemy.position), 1.3f, 1.7f);
		Engine.Run(3);
		Assert.InRange(enemy.position.x, start.x, start.x + 3f);
		Play.Shoot("Enemy 1/Body");
		// A body hit stops the patrol at once.
		Assert.False(enemy.GetComponent<PatrolBehavior>().enabled);
	}
}
