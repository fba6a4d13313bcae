/*
 * Drives the simulated engine from a console. Main registers the scenes and loads the named scene,
 * or build index 0 when no name is given. It then reads one command per line until input ends or a
 * quit event is seen. Run turns the first word of each line into engine calls, usually followed by
 * one frame, and any exception is printed as an error so the loop goes on. After every command,
 * and after each frame of a wait, Report prints and clears Engine.events; it is the only place
 * that sets quit.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays Unity's part: starts a scene, then reads commands from standard input, one a line, and
/// runs the frames, printing scene loads, opened URLs and quitting as they happen.
/// Usage: dotnet run --project example [-- SCENE [W H]]
/// </summary>
static class Program
{
	/// <summary>
	/// Set by Report when it prints a quit event; both the read loop and the wait loop stop on it.
	/// </summary>
	static bool quit;

	static void Main(string[] args)
	{
		// The size comes from positions 1 and 2, so it can only be given after a scene name. It is
		// set before the first load so that scene's layout already uses it.
		if (args.Length >= 3) Screen.SetResolution(int.Parse(args[1]), int.Parse(args[2]), false);
		Scenes.Register();
		if (args.Length > 0) Engine.Load(args[0]);
		else Engine.Load(0);
		// Prints the events of the first load before any command is read.
		Report();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries lets words be separated by several spaces, and a blank line
			// yields no words and is skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// A command missing an argument fails on the array index and is reported like any
			// other error.
			try { Run(words); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Report();
		}
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "click":
				Engine.Click(Number(w[1]), Number(w[2]));
				Engine.Frame();
				break;
			case "key":
				Engine.Press(Enum.Parse<KeyCode>(w[1]));
				Engine.Frame();
				break;
			case "wait":
				// The wait is rounded to whole frames, e.g. wait 0.1 with a frame_time of 0.02
				// runs 5 frames. Report after each frame keeps events in frame order, and a quit
				// ends the remaining frames.
				for (int i = (int)Math.Round(Number(w[1]) / Engine.frame_time); i > 0 && !quit; i--)
				{
					Engine.Frame();
					Report();
				}
				break;
			case "level":
				string menu = Application.loadedLevelName;
				// Levels start only from a mode's level menu, and the menu's name picks the mode.
				if (menu != "Mode1Menu" && menu != "Mode2Menu") throw new Exception("no level menu shows");
				Scenes.StartLevel(menu == "Mode1Menu" ? 1 : 2, int.Parse(w[1]));
				break;
			case "car":
				// Looked up first so a missing car gives a readable error before PlaceCar looks it
				// up again.
				Need("Car");
				Scenes.PlaceCar(Number(w[1]), Number(w[2]), Number(w[3]));
				break;
			case "hit":
				// The car is always one side of the collision; the command names the other object.
				Engine.Collide(Need("Car"), Need(w[1]));
				Engine.Frame();
				break;
			case "wheels":
				// No frame runs here, so the anti-roll forces appear only after the next wait.
				AntiRollBar bar = Need("Car").GetComponent<AntiRollBar>();
				bar.wheel1.compression = Number(w[1]);
				bar.wheel2.compression = Number(w[2]);
				break;
			case "show":
				Show();
				break;
			default:
				throw new Exception("unknown command " + w[0]);
		}
	}

	/// <summary>
	/// Commands write numbers with a dot, whatever the machine's locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static GameObject Need(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) throw new Exception("no object " + name);
		return g;
	}

	static void Report()
	{
		// Printing then clearing means each event is printed exactly once, in the order it was
		// queued.
		foreach (string e in Engine.events)
		{
			Console.WriteLine(e);
			if (e == "quit") quit = true;
		}
		Engine.events.Clear();
	}

	static void Show()
	{
		Console.WriteLine("screen:");
		foreach (Draw d in Engine.screen) Console.WriteLine("  " + d);
		Console.WriteLine("objects:");
		foreach (GameObject g in Engine.objects)
		{
			// Yaw is printed with at most one decimal.
			string s = "  " + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + g.transform.position + " yaw " + g.transform.eulerAngles.y.ToString("0.#");
			if (g.audio != null) s += " volume " + g.audio.volume + (g.audio.isPlaying ? " playing" : "");
			if (g.animation != null) s += " clip " + g.animation.playing + " " + g.animation.wrapMode;
			Wheel wheel = g.GetComponent<Wheel>();
			if (wheel != null) s += " compression " + wheel.compression + " force " + wheel.suspensionForceInput;
			Console.WriteLine(s);
		}
		Console.WriteLine("prefs:");
		foreach (var p in PlayerPrefs.saved) Console.WriteLine("  " + p.Key + " = " + p.Value);
	}
}
