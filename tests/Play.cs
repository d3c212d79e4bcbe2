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

	public static int Count(List<string> events, string line)
	{
		return events.FindAll(e => e == line).Count;
	}
}
