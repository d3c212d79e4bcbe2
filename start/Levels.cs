// The three levels: the player with its cameras and guns, the game play manager with the level's
// rules, and the enemies with their parts, placed ahead of the player's start, with the prefabs
// they spawn.
using UnityEngine;

public static partial class Scenes
{
	static GameObject player;
	static readonly string[] animations = { "Walk", "Run", "Attack", "Idle", "Reload", "Cover", "Death" };

	static AnimationClip Anim(string name)
	{
		return new AnimationClip(name);
	}

	static GameObject Child(Transform parent, string name, Vector3 at)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = at;
		return g;
	}

	static GameObject Box(GameObject g, Vector3 size, bool trigger)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return g;
	}

	static Rigidbody Body(GameObject g, bool gravity)
	{
		Rigidbody body = g.AddComponent<Rigidbody>();
		body.useGravity = gravity;
		return body;
	}

	static GameObject Effect(string name, bool sound)
	{
		GameObject effect = new GameObject(name);
		if (sound)
			effect.AddComponent<AudioSource>();
		// A small trigger box, so that the view lists the effect; rays pass through triggers.
		return Engine.Prefab(Box(effect, new Vector3(0.2f, 0.2f, 0.2f), true));
	}

	static void RegisterLevels()
	{
		Engine.builders[1] = () => Level(1);
		Engine.builders[2] = () => Level(2);
		Engine.builders[3] = () => Level(3);
	}

	static void Level(int level)
	{
		Box(new GameObject("Ground"), new Vector3(500, 1, 500), false).transform.position = new Vector3(0, -0.5f, 0);
		new GameObject("CameraShifter").transform.position = new Vector3(0, 1.6f, -2);
		GUISkin gamePlaySkin = new GUISkin("GamePlay", "Unused0", "Unused1", "Unused2", "Unused3", "Unused4", "Health", "Timer",
			"InfoHeading", "InfoClose", "InfoText", "ResultTitle", "ResultValue", "Countdown");
		Player(gamePlaySkin);

		GameObject manager = new GameObject("GamePlayManager");
		manager.AddComponent<AudioSource>();
		GameManager game = manager.AddComponent<GameManager>();
		game.gamePlaySkin = gamePlaySkin;
		game.pauseMenuSkin = new GUISkin("PauseMenu", "Pause", "Resume", "Replay", "MainMenu", "YesReplay", "Yes", "No", "NextLevel");
		game.pauseDialogue = Tex("PauseDialogue");
		game.gameOverDialogue = Tex("GameOverDialogue");
		game.levelClearDialogue = Tex("LevelClearDialogue");
		game.dimScreenTex = Tex("DimScreen");
		game.dialogueMoveFX = Clip("DialogueMove");
		game.selectFX = Clip("Select");
		game.backFX = Clip("Back");
		game.levelFX = new AudioClip("LevelMusic", 300f);
		game.levelClearFX = Clip("LevelClear");
		game.gameWinFX = Clip("GameWin");
		LevelInfo info = manager.AddComponent<LevelInfo>();
		info.gamePlaySkin = gamePlaySkin;
		info.levelInfoBox = Tex("LevelInfoBox");

		GameObject enemyBullet = Box(new GameObject("Terrorist Bullet") { tag = "Terrorist_Bullet" }, new Vector3(0.2f, 0.2f, 0.2f), true);
		Body(enemyBullet, false);
		Engine.Prefab(enemyBullet);
		GameObject flash = Effect("Muzzle Flash", false);
		if (level == 1)
		{
			EnemyManager[] enemies = {
				Enemy("Enemy 1", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(-5, 0, 30), false, enemyBullet, flash),
				Enemy("Enemy 2", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(5, 0, 34), false, enemyBullet, flash),
				Enemy("Enemy 3", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(-3, 6, 45), false, enemyBullet, flash),
				Enemy("Enemy 4", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(4, 6, 45), false, enemyBullet, flash) };
			enemies[0].GetComponentInChildren<ActivationCodeHitDown>().enemiesAffected = new[] { enemies[1] };
			enemies[1].GetComponentInChildren<ActivationCodeHitDown>().enemiesAffected = new[] { enemies[0] };
			Box(new GameObject("Rooftop"), new Vector3(20, 1, 6), false).transform.position = new Vector3(0, 5.5f, 46);
			new GameObject("Alarm") { tag = "Alarm" }.AddComponent<AudioSource>().transform.position = new Vector3(0, 6, 48);
			Level_1_Conditions rules = manager.AddComponent<Level_1_Conditions>();
			rules.alarmTriggeringEnemies = new[] { enemies[2].GetComponentInChildren<MarineTroopHitDownToRun>(), enemies[3].GetComponentInChildren<MarineTroopHitDownToRun>() };
			rules.deadTex = Tex("Dead");
			rules.gameOverTex = Tex("GameOver");
			rules.deadFX = Clip("Dead");
			rules.alarmFX = Clip("Alarm");
		}
		else if (level == 2)
		{
			Enemy("Enemy 1", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(-8, 0, 28), false, enemyBullet, flash);
			Enemy("Enemy 2", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(-2, 0, 36), false, enemyBullet, flash);
			Enemy("Enemy 3", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(4, 0, 30), true, enemyBullet, flash);
			Enemy("Enemy 4", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(9, 0, 38), false, enemyBullet, flash);
			Level_2_Conditions rules = manager.AddComponent<Level_2_Conditions>();
			rules.deadTex = Tex("Dead");
			rules.gameOverTex = Tex("GameOver");
			rules.deadFX = Clip("Dead");
		}
		else
		{
			Enemy("Enemy 1", MarineTroopHitDownToRun.Enemies.mafia, new Vector3(-6, 0, 26), false, enemyBullet, flash);
			Enemy("Enemy 2", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(0, 0, 34), true, enemyBullet, flash);
			Enemy("Enemy 3", MarineTroopHitDownToRun.Enemies.terrorist, new Vector3(6, 0, 30), false, enemyBullet, flash);
			Enemy("Enemy 4", MarineTroopHitDownToRun.Enemies.boss, new Vector3(2, 0, 42), false, enemyBullet, flash);
			Enemy("Enemy 5", MarineTroopHitDownToRun.Enemies.mafia, new Vector3(-3, 0, 40), true, enemyBullet, flash);
			Level_3_Conditions rules = manager.AddComponent<Level_3_Conditions>();
			rules.gamePlaySkin = gamePlaySkin;
			rules.deadTex = Tex("Dead");
			rules.gameOverTex = Tex("GameOver");
			rules.deadFX = Clip("Dead");
			rules.gameWinFX = Clip("GameWin");
			rules.fireWorkFX = Clip("Firework");
			rules.sparksFX = Clip("Sparks");
			rules.winningSparks = Effect("Winning Sparks", true);
			rules.winningFireworks = Effect("Fireworks", true);
			rules.sparkPoints = new[] { Child(null, "Spark Point 1", new Vector3(-6, 0, 20)).transform, Child(null, "Spark Point 2", new Vector3(6, 0, 20)).transform };
			rules.fireworkPoints = new[] { Child(null, "Firework Point 1", new Vector3(-10, 10, 50)).transform, Child(null, "Firework Point 2", new Vector3(10, 10, 50)).transform };

			GameObject figure = Box(Child(null, "Wanderer", new Vector3(20, 0, 60)), new Vector3(0.5f, 1.8f, 0.5f), true);
			figure.AddComponent<Animation>().AddClip(Anim("Run"), "Run");
			figure.AddComponent<Enemy>().Myself = figure.transform;
			GameObject ragdoll = Child(null, "Ragdoll", new Vector3(-15, 3, 50));
			ragdoll.AddComponent<RagdollForce>().startingVelocity = new Vector3(0, 2, 4);
			foreach (string part in new[] { "Ragdoll Torso", "Ragdoll Head" })
				Body(Box(Child(ragdoll.transform, part, new Vector3(0, part == "Ragdoll Head" ? 0.6f : 0, 0)), new Vector3(0.4f, 0.4f, 0.4f), false), true);
		}
	}

	static void Player(GUISkin gamePlaySkin)
	{
		player = Child(null, "Player", new Vector3(0, 1.6f, 0));
		player.AddComponent<AudioSource>();
		PlayerManager manager = player.AddComponent<PlayerManager>();
		manager.gamePlaySkin = gamePlaySkin;
		manager.healthTex = Tex("Health");
		manager.criticalHealthTex = Tex("CriticalHealth");
		manager.textureBG = Tex("HealthBackground");
		manager.hurtTex = Tex("Hurt");
		manager.plus = Tex("Plus");
		manager.bulletHitFX = Clip("PlayerHit");
		manager.lowHealthFX = new AudioClip("LowHealth", 2f);
		player.AddComponent<FPSInputController>().steadyAimTex = Tex("SteadyAim");
		player.AddComponent<GunHanddle>();
		GameObject view = Child(player.transform, "FPSCamera", Vector3.zero);
		view.AddComponent<Camera>();
		view.AddComponent<AudioListener>();
		Child(view.transform, "GunView", Vector3.zero).AddComponent<Camera>();
		Box(Child(player.transform, "PlayerCollider", new Vector3(0, -0.7f, 0)), new Vector3(1, 2, 1), true).AddComponent<PlayerCollider>();

		GameObject styleCam = new GameObject("Style Camera");
		styleCam.AddComponent<Camera>();
		styleCam.AddComponent<CameraShake>();
		GameObject slowMotion = new GameObject("ActionCam Bullet");
		Body(slowMotion, false);
		ActionCamBullet bullet = slowMotion.AddComponent<ActionCamBullet>();
		bullet.styleCam = Engine.Prefab(styleCam);
		bullet.bulletSpark = Effect("Bullet Spark", false);
		bullet.hitEffect = Effect("Blood Burst", false);
		bullet.bulletTimeFX = Clip("BulletTime");
		bullet.bulletHitFX = Clip("BulletImpact");
		Box(Child(slowMotion.transform, "Player Bullet M24 Gun", Vector3.zero), new Vector3(0.1f, 0.1f, 0.1f), true).AddComponent<AudioSource>().tag = "Player_Bullet_Gun";
		GameObject bulletCam = Child(slowMotion.transform, "Bullet Camera", new Vector3(0.5f, 0.2f, -1.5f));
		bulletCam.tag = "Player_Bullet_Camera";
		bulletCam.AddComponent<Camera>().enabled = false;
		bulletCam.AddComponent<AudioListener>().enabled = false;
		bulletCam.AddComponent<ActionCam>();
		Engine.Prefab(slowMotion);

		GameObject shell = Box(new GameObject("Shell"), new Vector3(0.05f, 0.05f, 0.05f), false);
		Body(shell, true);
		ShellDrop drop = shell.AddComponent<ShellDrop>();
		shell.AddComponent<AudioSource>();
		drop.Sounds = new[] { Clip("ShellDrop1"), Clip("ShellDrop2") };
		drop.ParticleHit = Effect("Shell Spark", false);
		Engine.Prefab(shell);

		foreach (string tag in new[] { "M24_Gun", "M24_Semi" })
		{
			GameObject g = Child(view.transform, tag == "M24_Gun" ? "M24 Gun" : "M24 Semi", new Vector3(0.3f, -0.3f, 0.6f));
			g.tag = tag;
			g.AddComponent<AudioSource>();
			Gun gun = g.AddComponent<Gun>();
			gun.ammo = tag == "M24_Gun" ? 8 : 20;
			gun.fireRate = tag == "M24_Gun" ? 1.2f : 0.2f;
			gun.fireFX = Clip(g.name + " Fire");
			gun.shell = shell;
			gun.actionCamBullet = slowMotion;
			GameObject round = Box(new GameObject(tag == "M24_Gun" ? "Player Bullet Gun" : "Player Bullet Semi"), new Vector3(0.1f, 0.1f, 0.1f), true);
			round.tag = tag == "M24_Gun" ? "Player_Bullet_Gun" : "Player_Bullet_Semi";
			Body(round, false);
			PlayerBullet impact = round.AddComponent<PlayerBullet>();
			impact.headHit = Effect("Head Hit", false);
			impact.otherHit = Effect("Body Hit", false);
			gun.bullet = Engine.Prefab(round);
		}
	}

	static EnemyManager Enemy(string name, MarineTroopHitDownToRun.Enemies type, Vector3 at, bool cover, GameObject bullet, GameObject flash)
	{
		GameObject root = new GameObject(name) { tag = "Enemy" };
		EnemyManager manager = root.AddComponent<EnemyManager>();
		manager.death = Anim("Death");
		GameObject t = Child(root.transform, "Terrorist", at);
		t.tag = "Terrorist";
		Body(t, false);
		Animation animation = t.AddComponent<Animation>();
		foreach (string clip in animations)
			animation.AddClip(Anim(clip), clip);
		t.AddComponent<AudioSource>();
		PatrolBehavior patrol = t.AddComponent<PatrolBehavior>();
		patrol.patrolPoints = new[] { Child(root.transform, "Patrol A", at).transform, Child(root.transform, "Patrol B", at + new Vector3(3, 0, 0)).transform };
		patrol.walkAnim = Anim("Walk");
		ActivationCodeHitDown rouse = t.AddComponent<ActivationCodeHitDown>();
		rouse.enabled = false;
		rouse.PatrolBehaviorVar = patrol;
		rouse.destinationPoint = Child(root.transform, "Destination", at + new Vector3(-2, 0, -3)).transform;
		rouse.patrolWalkSpeed = 4;
		rouse.runAnim = Anim("Run");
		rouse.enemiesAffected = new EnemyManager[0];
		MarineTroopHitDownToRun marine = t.AddComponent<MarineTroopHitDownToRun>();
		marine.enabled = false;
		rouse.TestingAI_stand_var = marine;
		marine.enemyType = type;
		marine.fireRate = 1.5f;
		marine.player = player.transform;
		marine.PlayerForHealth = player;
		marine.model = t.transform;
		marine.ReloadAnim = Anim("Reload");
		marine.moveAnim = Anim("Walk");
		marine.attackAnim = Anim("Attack");
		marine.idleAnim = Anim("Idle");
		marine.takeCoverAnim = Anim("Cover");
		marine.runAnimation = Anim("Run");
		marine.coverBehavior = cover;
		marine.terroristPoints = new[] { Child(root.transform, "Attack A", at + new Vector3(0, 0, -2)).transform, Child(root.transform, "Attack B", at + new Vector3(3, 0, -2)).transform };
		marine.bossPoints = marine.terroristPoints;
		GameObject muzzle = Child(t.transform, "Muzzle", new Vector3(0.3f, 1.4f, 0.6f));
		marine.flame = flash;
		marine.flamePos = muzzle.transform;
		BulletFireScript fire = t.AddComponent<BulletFireScript>();
		fire.bullet = bullet;
		fire.bulletPosition = muzzle;
		fire.bulletSpeed = 100;
		fire.bulletLifeTime = 3;
		fire.playerDamage = 5;
		Box(Child(t.transform, "Head", new Vector3(0, 1.7f, 0)), new Vector3(0.3f, 0.3f, 0.3f), false).tag = "Head";
		Box(Child(t.transform, "Body", new Vector3(0, 1.1f, 0)), new Vector3(0.6f, 0.8f, 0.4f), false).tag = "Body";
		Box(Child(t.transform, "Arm", new Vector3(0.45f, 1.35f, 0)), new Vector3(0.2f, 0.3f, 0.2f), false).tag = "Arm";
		Box(Child(t.transform, "Leg", new Vector3(0, 0.4f, 0)), new Vector3(0.5f, 0.8f, 0.3f), false).tag = "Leg";
		return manager;
	}
}
