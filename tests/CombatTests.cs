/*
 * Drives combat end to end on fresh levels. Each test opens one through Play.OpenLevel, which
 * boots on a new saved-progress file and closes the briefing with I. It then steers the player
 * with Engine keys, aiming and timed runs. It checks enemy components, PlayerPrefs counters, drawn
 * screen items and the event log. Play.Events empties the log when read, so each check sees only
 * events since the previous read. Enemy and Marine look up scripts by the scene object's name, and
 * Hit gives an enemy a hit without firing a gun.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// EnemyManager sits on the named enemy object itself. The marine script sits on a child, which
	/// is why Marine searches the children.
	/// </summary>
	static EnemyManager Enemy(string name)
	{
		return GameObject.Find(name).GetComponent<EnemyManager>();
	}

	static MarineTroopHitDownToRun Marine(string name)
	{
		// The tests read this script's enabled flag as the enemy having been sent to attack.
		return GameObject.Find(name).GetComponentInChildren<MarineTroopHitDownToRun>();
	}

	// Hands the enemy a hit on its part by a round of the bullet's tag, as the gun does.
	static void Hit(string name, string part, string bullet)
	{
		Vector3 eye = Play.Player.transform.position;
		GameObject target = GameObject.Find(name).transform.FindChild("Terrorist").FindChild(part).gameObject;
		RaycastHit hit;
		// The ray runs from the player's position toward the named part's collider, and whatever
		// it strikes is what GotHit receives. The assertion fails the test when nothing is struck.
		Assert.True(Physics.Raycast(eye, target.GetComponent<BoxCollider>().transform.position - eye, out hit));
		// A new object with only the bullet tag and a BoxCollider stands for the round, so no gun,
		// ammo or aim takes part in the hit.
		GameObject round = new GameObject("round") { tag = bullet };
		Enemy(name).GotHit(hit, round.AddComponent<BoxCollider>());
	}

	[Fact]
	public void HitsTakeHealthAndAKillPlaysDeathCountsAndRemovesTheEnemy()
	{
		Play.OpenLevel(1);
		// Q switches from the starting bolt gun to the semi-automatic for every shot below.
		Engine.Key(KeyCode.Q);
		// Enemy 1's hit sends Enemy 2 to attack in 2.5 s; killed before, it never does.
		Play.Shoot("Enemy 1/Body");
		Engine.Run(0.3f);
		// Enemy 2 is shot 0.3 s after Enemy 1, well inside the 2.5 s. One semi body hit leaves it
		// 70 health, the same as the Body and semi row of the theory below.
		Play.Shoot("Enemy 2/Body");
		Assert.Equal(70, Enemy("Enemy 2").health);
		Engine.Run(0.3f);
		// Body hits count no head shot.
		Assert.Equal(0, PlayerPrefs.GetInt("HeadShots"));
		Play.Shoot("Enemy 2/Head");
		// A semi head shot kills outright: dead is set and both counters reach 1 at once.
		Assert.True(Enemy("Enemy 2").dead);
		Assert.Equal(1, PlayerPrefs.GetInt("HeadShots"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalKills"));
		Assert.True(GameObject.Find("Enemy 2").GetComponentInChildren<Animation>()["Death"].enabled);
		// A fallen enemy counts no more hits.
		Engine.Run(0.3f);
		Play.Shoot("Enemy 2/Head");
		Assert.Equal(1, PlayerPrefs.GetInt("HeadShots"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalKills"));
		// Even a hit handed straight to GotHit, past the aiming, leaves the kill count at 1.
		Hit("Enemy 2", "Body", "Player_Bullet_Semi");
		Assert.Equal(1, PlayerPrefs.GetInt("TotalKills"));
		// Enemy 1's hit was 0.3 + 0.3 + 0.3 + 4.4 = 5.3 s ago, long past 2.5 s, yet Enemy 2 was
		// never sent. Counting from the kill, the body is still there at 0.3 + 4.4 = 4.7 s and
		// gone at 5.0 s.
		Engine.Run(4.4f);
		Assert.False(Marine("Enemy 2").enabled);
		Assert.NotNull(GameObject.Find("Enemy 2"));
		Engine.Run(0.3f);
		Assert.Null(GameObject.Find("Enemy 2"));
	}

	/// <summary>
	/// Each row opens a fresh level 1 and gives Enemy 1 a single hit, so the expected value is the
	/// health that one hit of that tag on that part leaves. Only the head row reaches 0, and that
	/// row alone must also mark the enemy dead.
	/// </summary>
	[Theory]
	[InlineData("Body", "Player_Bullet_Gun", 50)]
	[InlineData("Body", "Player_Bullet_Semi", 70)]
	[InlineData("Arm", "Player_Bullet_Gun", 75)]
	[InlineData("Leg", "Player_Bullet_Semi", 85)]
	[InlineData("Head", "Player_Bullet_Semi", 0)]
	public void DamageFollowsThePartAndTheBullet(string part, string bullet, int health)
	{
		Play.OpenLevel(1);
		Hit("Enemy 1", part, bullet);
		Assert.Equal(health, Enemy("Enemy 1").health);
		Assert.Equal(health == 0, Enemy("Enemy 1").dead);
	}

	[Fact]
	public void BoltHeadShotFreezesTheEnemyAndTheSlowMotionBulletKillsIt()
	{
		Play.OpenLevel(1);
		// No Q was pressed, so this is the bolt gun. Its head shot takes health to 0 but, as
		// checked next, does not set dead, and it stops the Walk animation.
		Play.Shoot("Enemy 1/Head");
		EnemyManager enemy = Enemy("Enemy 1");
		Animation animation = enemy.GetComponentInChildren<Animation>();
		Assert.Equal(0, enemy.health);
		Assert.False(enemy.dead);
		Assert.Equal(0f, animation["Walk"].speed);
		// A semi head hit on the frozen enemy counts nothing; the slow-motion bullet makes the one kill.
		Engine.Key(KeyCode.Q);
		Engine.Key(KeyCode.Space);
		Camera view = GameObject.Find("FPSCamera").camera;
		bool slowed = false, bulletCam = false, styleCam = false, shook = false;
		Vector3 stylePosition = Vector3.zero;
		// The loop ends when the slow-motion bullet object is gone, or after 600 frames so a
		// bullet that never lands fails the checks instead of hanging. Each flag records that its
		// state was seen in at least one frame.
		for (int frame = 0; frame < 600 && GameObject.Find("ActionCam Bullet(Clone)"); frame++)
		{
			Engine.Frame();
			slowed |= Time.timeScale < 0.1f;
			GameObject bullet = GameObject.Find("Bullet Camera"), style = GameObject.Find("Style Camera(Clone)");
			// The bullet camera counts only while it has replaced the player's camera, audio
			// listener included.
			bulletCam |= bullet && bullet.camera.enabled && !view.enabled && bullet.GetComponent<AudioListener>().enabled;
			if (style && style.camera.enabled && !view.enabled)
			{
				styleCam = true;
				// Shake is a change in the style camera's position between two frames it is shown
				// in. The x != 0 test passes over the zero vector that stylePosition starts with.
				shook |= frame > 0 && stylePosition.x != 0 && Vector3.Distance(stylePosition, style.transform.position) > 0;
				stylePosition = style.transform.position;
			}
		}
		Assert.True(slowed && bulletCam && styleCam && shook);
		Assert.True(enemy.dead);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalKills"));
		List<string> events = Play.Events();
		// The impact sound plays on the bullet model under the flying bullet object, and the death
		// animation plays on the enemy's Terrorist child.
		Assert.Contains("sound: BulletImpact on ActionCam Bullet(Clone)/Player Bullet M24 Gun", events);
		Assert.Contains("animation: Death on Enemy 1/Terrorist", events);
		Assert.NotNull(GameObject.Find("Blood Burst(Clone)"));
		Assert.Null(GameObject.Find("ActionCam Bullet(Clone)"));
		// What the flight swapped is put back: the player's camera and listener are on again and
		// time runs at normal speed.
		Assert.True(view.enabled && view.GetComponent<AudioListener>().enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BulletImpactAppearsWhenTheBulletHasFlownTheDistance()
	{
		Play.OpenLevel(1);
		Engine.Key(KeyCode.Q);
		Play.Shoot("Enemy 1/Body");
		// Right after the shot no hit effect exists yet. Within 0.2 s it appears as a line of the
		// printed view, the same lines Play.Aim reads.
		Assert.Null(GameObject.Find("Body Hit(Clone)"));
		Engine.Run(0.2f);
		Assert.Contains(Engine.View(), l => l.StartsWith("  Body Hit(Clone) ["));
		Assert.Null(GameObject.Find("Head Hit(Clone)"));
		// A head hit brings a different effect, checked by its existence alone.
		Play.Shoot("Enemy 2/Head");
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("Head Hit(Clone)"));
	}

	[Fact]
	public void AHitRousesTheEnemyToRunThenAttackAndItsListedEnemiesFollow()
	{
		Play.OpenLevel(1);
		Engine.Key(KeyCode.Q);
		Play.Shoot("Enemy 1/Body");
		Transform enemy = Marine("Enemy 1").transform;
		// The body hit switches Enemy 1 from patrolling to the hit reaction at once.
		Assert.True(enemy.GetComponent<ActivationCodeHitDown>().enabled);
		Assert.False(enemy.GetComponent<PatrolBehavior>().enabled);
		// 2.4 s after the hit Enemy 2 has not been sent yet, and by 2.6 s it has, which brackets
		// the 2.5 s delay.
		Engine.Run(2.4f);
		Assert.False(Marine("Enemy 2").enabled);
		Engine.Run(0.2f);
		Assert.True(Marine("Enemy 2").enabled);
		Assert.True(Marine("Enemy 1").enabled);
		// By then the reaction script is off again, and Enemy 1 has run to within 0.3 of (-7, 0,
		// 27).
		Assert.False(enemy.GetComponent<ActivationCodeHitDown>().enabled);
		Assert.True(Vector3.Distance(enemy.position, new Vector3(-7, 0, 27)) < 0.3f);
		Assert.Contains("animation: Run on Enemy 1/Terrorist", Play.Events());
	}

	[Fact]
	public void AttackingEnemiesTurnToThePlayerAndShootByTheirType()
	{
		Play.OpenLevel(3);
		PlayerManager player = Play.Player.GetComponent<PlayerManager>();
		// ActivateAttack is called directly on two level 3 enemies, with no hit before it.
		Enemy("Enemy 1").ActivateAttack();
		Enemy("Enemy 3").ActivateAttack();
		bool flash = false;
		// The muzzle flash is looked for in every one of the 180 frames, as it need not be there
		// at the end.
		for (int frame = 0; frame < 180; frame++)
		{
			Engine.Frame();
			flash |= Engine.View().Exists(l => l.StartsWith("  Muzzle Flash(Clone) ["));
		}
		Assert.True(flash);
		Vector3 mafia = Marine("Enemy 1").transform.position, terrorist = Marine("Enemy 3").transform.position;
		List<string> events = Play.Events();
		Assert.Contains("animation: Attack on Enemy 1/Terrorist", events);
		Assert.NotNull(GameObject.Find("Terrorist Bullet(Clone)"));
		Transform shooter = Marine("Enemy 1").transform;
		Vector3 toPlayer = (Play.Player.transform.position - shooter.position).normalized;
		// The dot product of the horizontal parts of the shooter's forward and the unit direction
		// to the player must be at least 0.95, about 18 degrees off at most. The upper bound of
		// 1.01 leaves room for rounding.
		Assert.InRange(shooter.forward.x * toPlayer.x + shooter.forward.z * toPlayer.z, 0.95f, 1.01f);
		Engine.Run(20);
		// Over 20 s Enemy 1 keeps its exact position while Enemy 3 moves. The player's health
		// drops but stays a multiple of 5.
		Assert.Equal(mafia, Marine("Enemy 1").transform.position);
		Assert.NotEqual(terrorist, Marine("Enemy 3").transform.position);
		Assert.True(player.playerHealth < 100 && player.playerHealth % 5 == 0);
		Assert.Contains("sound: PlayerHit on Player", Play.Events());
	}

	[Fact]
	public void AnAttackingAlarmEnemySoundsTheAlarmOnlyWhileAlive()
	{
		Play.OpenLevel(1);
		Engine.Key(KeyCode.Q);
		// Enemy 3 is killed by a semi head shot, and 10 s pass with no alarm sound.
		Play.Shoot("Enemy 3/Head");
		Engine.Run(10);
		Assert.DoesNotContain("sound: Alarm on Alarm", Play.Events());
		// A body hit leaves Enemy 4 alive. Within 3 s the alarm sounds, 5 s later the game is over
		// at half speed, and the dialogue follows 4 s after that.
		Play.Shoot("Enemy 4/Body");
		Engine.Run(3);
		Assert.Contains("sound: Alarm on Alarm", Play.Events());
		Engine.Run(5);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotNull(Play.Shown("texture", "GameOver"));
		Engine.Run(4);
		Assert.NotNull(Play.Shown("texture", "GameOverDialogue"));
	}

	[Fact]
	public void EmptyGunsWaitThenClearWhenEveryEnemyIsDead()
	{
		Play.OpenLevel(1);
		// Both Gun fields are set, the count and the empty flag, so the bolt gun has nothing left.
		// The semi keeps 4 rounds for ShootEveryHead.
		GameObject.FindGameObjectWithTag("M24_Gun").GetComponent<Gun>().ammo = 0;
		GameObject.FindGameObjectWithTag("M24_Gun").GetComponent<Gun>().empty = true;
		GameObject.FindGameObjectWithTag("M24_Semi").GetComponent<Gun>().ammo = 4;
		Play.ShootEveryHead();
		// The enemies are gone 5 s after the last shot, the level clears 6 s after it.
		Engine.Run(5.2f);
		// ShootEveryHead already ran 0.3 s after the last shot, so these checks fall at 5.5 s and
		// 6.1 s after it, either side of the 6 s.
		Assert.Null(Play.Shown("texture", "LevelClearDialogue"));
		Engine.Run(0.6f);
		Assert.NotNull(Play.Shown("texture", "LevelClearDialogue"));
	}

	[Fact]
	public void HealthAtZeroShowsTheDeadOverlayAtHalfSpeedThenGameOver()
	{
		Play.OpenLevel(1);
		PlayerManager player = Play.Player.GetComponent<PlayerManager>();
		// From 5 health one enemy round is fired each second until health is 0.
		player.playerHealth = 5;
		while (player.playerHealth > 0)
		{
			GameObject.Find("Enemy 1").GetComponentInChildren<BulletFireScript>().BulletFire();
			Engine.Run(1);
		}
		// At 0 the game runs at half speed with the Dead texture and blocked input. The game over
		// dialogue is checked after 4.5 s more of Engine.Run.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotNull(Play.Shown("texture", "Dead"));
		Assert.True(Play.Player.GetComponent<FPSInputController>().blockInput);
		Engine.Run(4.5f);
		Assert.NotNull(Play.Shown("texture", "GameOverDialogue"));
	}

	[Fact]
	public void OnLevel2TheFirstRousedEnemyWakesTheOthersOneByOne()
	{
		Play.OpenLevel(2);
		Engine.Key(KeyCode.Q);
		Play.Shoot("Enemy 1/Body");
		// Waits frame by frame until Enemy 1 has been sent to attack, so the times below count
		// from that moment. Enemy 3 comes between 10.8 and 11.2 s later, and Enemy 4 comes within
		// 3 s more.
		while (!Marine("Enemy 1").enabled)
			Engine.Frame();
		// A killed enemy's turn is passed over, and the next keeps its own time.
		Play.Shoot("Enemy 2/Head");
		Engine.Run(10.8f);
		Assert.False(Marine("Enemy 3").enabled);
		Engine.Run(0.4f);
		Assert.True(Marine("Enemy 3").enabled);
		Assert.False(Marine("Enemy 4").enabled);
		Engine.Run(3);
		Assert.True(Marine("Enemy 4").enabled);
	}

	[Fact]
	public void Level3CountsDownToGameOver()
	{
		Play.OpenLevel(3);
		Engine.Run(10);
		// After 10 s the label reads 50, so the countdown starts at 60. The game over comes by the
		// 60.1 s run in total.
		Assert.Equal("50", Play.Shown("label", "Countdown").text);
		Engine.Run(50.1f);
		Assert.NotNull(Play.Shown("texture", "GameOver"));
	}

	[Fact]
	public void Level3ClearBringsSparksFireworksAndTheWinSoundBeforeTheCountdownEnds()
	{
		Play.OpenLevel(3);
		Play.ClearLevel();
		List<string> events = Play.Events();
		// Two spark sounds, the win sound on GamePlayManager and three to five firework sounds are
		// all logged by the time ClearLevel returns.
		Assert.Equal(2, Play.Count(events, "sound: Sparks on Winning Sparks(Clone)"));
		Assert.Contains("sound: GameWin on GamePlayManager", events);
		Assert.InRange(Play.Count(events, "sound: Firework on Fireworks(Clone)"), 3, 5);
		// ClearLevel took 0.3 s per enemy and 6 s more, so these 50 s carry the level clock past
		// the 60 s countdown. The clear keeps that from ending in game over.
		Engine.Run(50);
		Assert.Null(Play.Shown("texture", "GameOver"));
		Assert.NotNull(Play.Shown("texture", "LevelClearDialogue"));
	}

	[Fact]
	public void Level3ClearWhenTheLastRoundKillsAfterTheGunsAreEmptyWaitsForTheCelebration()
	{
		Play.OpenLevel(3);
		// Four semi rounds for Enemies 1 to 4 and one bolt round for Enemy 5, so each gun ends
		// with no rounds left.
		GameObject.FindGameObjectWithTag("M24_Semi").GetComponent<Gun>().ammo = 4;
		GameObject.FindGameObjectWithTag("M24_Gun").GetComponent<Gun>().ammo = 1;
		Engine.Key(KeyCode.Q);
		for (int n = 1; n <= 4; n++)
		{
			Play.Shoot("Enemy " + n + "/Head");
			Engine.Run(0.3f);
		}
		Engine.Key(KeyCode.Q);
		Play.Shoot("Enemy 5/Head");
		for (int frame = 0; frame < 600 && !Enemy("Enemy 5").dead; frame++)
			Engine.Frame();
		// The time Enemy 5 is marked dead is the start the 15 s are counted from: the dialogue
		// must be absent at won + 14.9 s and shown at won + 15.1 s.
		float won = Time.time;
		for (int frame = 0; frame < 600 && GameObject.Find("ActionCam Bullet(Clone)"); frame++)
			Engine.Frame();
		// The clear comes when the 15 s of sparks and fireworks end, not when the empty guns' 6 s do.
		Engine.Run(won + 14.9f - Time.time);
		Assert.Null(Play.Shown("texture", "LevelClearDialogue"));
		Engine.Run(0.2f);
		Assert.NotNull(Play.Shown("texture", "LevelClearDialogue"));
	}

	[Fact]
	public void PlacedFiguresWanderFallAndShellsSoundWhenTheyLand()
	{
		Play.OpenLevel(3);
		Transform wanderer = GameObject.Find("Wanderer").transform, torso = GameObject.Find("Ragdoll Torso").transform;
		Vector3 start = wanderer.position;
		float height = torso.position.y;
		Engine.Run(0.1f);
		// A tenth of a second in, the ragdoll torso is above its start height. After 3 s more it
		// rests at 0.2, give or take 0.01, and the wanderer has moved.
		Assert.True(torso.position.y > height);
		Engine.Run(3);
		Assert.NotEqual(start, wanderer.position);
		Assert.InRange(torso.position.y, 0.19f, 0.21f);
		// Space fires. Within 1 s a shell has landed with a ShellDrop sound on it and a spark
		// beside it.
		Engine.Key(KeyCode.Space);
		Engine.Run(1);
		Assert.Contains(Play.Events(), e => e.StartsWith("sound: ShellDrop") && e.EndsWith("on Shell(Clone)"));
		Assert.NotNull(GameObject.Find("Shell Spark(Clone)"));
		Time.timeScale = 0.2f;
		Engine.Frame();
		// With time scaled to 0.2, the shell's sound pitch is expected to read 0.5 after one
		// frame.
		Assert.Equal(0.5f, GameObject.Find("Shell(Clone)").audio.pitch);
	}
}
