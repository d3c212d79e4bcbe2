// Drives the game as the start does: boots it on a saved-progress file of the test's own, runs
// frames, clicks the buttons the screen shows and reads what happened.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string prefs;

	public static void Boot(bool freshPrefs = true)
	{
		if (freshPrefs)
		{
			prefs = Path.GetTempFileName();
			File.Delete(prefs);
		}
		Scenes.Register();
		Engine.Boot(prefs, 1);
		Engine.Frame();
	}

	public static Drawn Shown(string kind, string name)
	{
		return Engine.Screen.FindLast(d => d.kind == kind && d.name == name);
	}

	public static void Click(string button)
	{
		Drawn b = Shown("button", button);
		Assert.True(b != null, button + " is not on the screen");
		Engine.Click(b.rect.x + b.rect.width / 2, b.rect.y + b.rect.height / 2);
	}

	// The events since the last call, which it clears.
	public static List<string> Events()
	{
		List<string> taken = new List<string>(Engine.events);
		Engine.events.Clear();
		Assert.DoesNotContain(taken, e => e.StartsWith("exception"));
		return taken;
	}

	// From the main menu to the level's briefing, with every level unlocked.
	public static void StartLevel(int level, bool freshPrefs = true)
	{
		Boot(freshPrefs);
		PlayerPrefs.SetInt("UnlockedLevel", 3);
		Engine.Run(1);
		Click("Play");
		Engine.Run(1.5f);
		Click("Level" + level);
		Engine.Run(1);
		Events();
	}

	// Into the level's play: from the main menu, with the briefing closed.
	public static void OpenLevel(int level)
	{
		StartLevel(level);
		Engine.Key(KeyCode.I);
	}

	public static GameObject Player { get { return GameObject.Find("Player"); } }

	public static int Ammo { get { return int.Parse(Engine.Screen.Find(d => d.kind == "label" && d.name == "label").text); } }

	// Aims the view at a collider by the angles the screen prints for it, holding steady aim.
	public static bool Aim(string collider)
	{
		Engine.Hold(KeyCode.LeftShift, true);
		Engine.Frame();
		string line = Engine.View().Find(l => l.StartsWith("  " + collider + " ["));
		if (line == null)
			return false;
		string[] w = line.Split(' ');
		int at = System.Array.IndexOf(w, "right");
		Engine.Look(float.Parse(w[at + 1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[at + 3], System.Globalization.CultureInfo.InvariantCulture));
		return true;
	}

	public static void Shoot(string collider)
	{
		Assert.True(Aim(collider), collider + " is not in view");
		Engine.Key(KeyCode.Space);
		Engine.Hold(KeyCode.LeftShift, false);
	}

	// Fires the current gun this many times, each after the longest pause between shots.
	public static void Fire(int rounds)
	{
		for (int shot = 0; shot < rounds; shot++)
		{
			Engine.Key(KeyCode.Space);
			Engine.Run(1.2f);
		}
	}

	// Kills every enemy with a head shot of the semi-automatic.
	public static void ShootEveryHead()
	{
		Engine.Key(KeyCode.Q);
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			Shoot(enemy.name + "/Head");
			Engine.Run(0.3f);
		}
	}

	// Kills every enemy, then waits for them to go.
	public static void ClearLevel()
	{
		ShootEveryHead();
		Engine.Run(6);
	}

	public static int Count(List<string> events, string line)
	{
		return events.FindAll(e => e == line).Count;
	}
}
