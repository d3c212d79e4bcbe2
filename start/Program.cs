// The start: does the engine's part for the console. It registers the scene builders, loads the
// main menu and reads commands, one a line, from standard input, printing the screen after each.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	const string Usage = "commands: wait S | key K | hold K | release K | click X Y | look DX DY";

	static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Boot(args.Length > 0 ? args[0] : "PlayerPrefs.txt", 1);
		Engine.Frame();
		Print();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(w);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine(Usage);
				continue;
			}
			Print();
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait": Engine.Run(Number(w[1])); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(w[1], true)); break;
			case "hold": Engine.Hold(Enum.Parse<KeyCode>(w[1], true), true); break;
			case "release": Engine.Hold(Enum.Parse<KeyCode>(w[1], true), false); break;
			case "click": Engine.Click(Number(w[1]), Number(w[2])); break;
			case "look": Engine.Look(Number(w[1]), Number(w[2])); break;
			default: throw new FormatException();
		}
	}

	static void Print()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== screen {0}x{1}, scene {2}, time {3:0.00} ==", UnityEngine.Screen.width, UnityEngine.Screen.height, Application.loadedLevel, Time.time));
		foreach (Drawn d in Engine.Screen)
			Console.WriteLine(d);
		Console.WriteLine("== since the last command ==");
		foreach (string e in Engine.events)
			Console.WriteLine(e);
		Engine.events.Clear();
		Console.WriteLine("== view ==");
		foreach (string v in Engine.View())
			Console.WriteLine(v);
	}
}
