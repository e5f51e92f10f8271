// The host: starts at scene 0 as the game does, then loads the scene named on the command line, if
// any; reads commands, one a line, from standard input and prints what each did. The README
// lists the commands.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Numbers are parsed and printed in the invariant culture, so "0.5" reads the same on any
	/// machine.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Throws FormatException on text that is not a number, which Main reports as "bad arguments".
	/// </summary>
	static float F (string s) { return float.Parse (s, NumberStyles.Float, Inv); }

	/// <summary>
	/// Prints at most one decimal: 2f prints "2" and 3.14f prints "3.1".
	/// </summary>
	static string P (float v) { return v.ToString ("0.#", Inv); }

	static int Main (string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = Inv;
		CultureInfo.CurrentCulture = Inv;
		string scene = args.Length > 0 ? args [0] : Scenes.Names [0];
		// The game is always entered through the first scene. Another scene named on the command
		// line is loaded after it, and the first scene is not loaded twice.
		EngineHost.Start (Scenes.Names, Scenes.Build, Scenes.Names [0]);
		if (scene != Scenes.Names [0])
			EngineHost.Load (scene);
		Console.WriteLine ("loaded " + scene);
		string line;
		// Stops at the end of input, or as soon as the engine reports that the application is
		// quitting.
		while (!EngineHost.Quitting && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#"))
				continue;
			// "click Play Button" splits into command "click" and rest "Play Button"; a line
			// without a space is all command.
			int sp = line.IndexOf (' ');
			string cmd = sp < 0 ? line : line.Substring (0, sp);
			string rest = sp < 0 ? "" : line.Substring (sp + 1).Trim ();
			if (cmd == "quit")
				break;
			try {
				Console.WriteLine (Run (cmd, rest));
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
				Console.WriteLine ("bad arguments: " + line);
			} catch (Exception e) {
				Console.WriteLine (cmd + " failed: " + e.Message);
			}
		}
		if (EngineHost.Quitting)
			Console.WriteLine ("application quit");
		return 0;
	}

	static string Run (string cmd, string rest)
	{
		// Only the numeric commands read a; the others take rest whole, so object names may
		// contain spaces.
		string[] a = rest.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (cmd) {
		case "wait":
			EngineHost.Wait (F (a [0]));
			return "waited " + a [0] + " s";
		case "click":
			return EngineHost.Click (rest) ? "clicked " + rest : "no active object " + rest;
		case "submit": {
			// The first word names the object and the remainder is sent as typed: "submit
			// player1Input Ann Lee" sends "Ann Lee".
			int sp = rest.IndexOf (' ');
			string name = sp < 0 ? rest : rest.Substring (0, sp);
			string text = sp < 0 ? "" : rest.Substring (sp + 1);
			return EngineHost.Submit (name, text) ? "submitted \"" + text + "\" to " + name : "no active object " + name;
		}
		case "touch":
			return EngineHost.Touch (rest) ? "touched " + rest : rest + " not shown";
		case "swipe":
			EngineHost.Swipe (F (a [0]), F (a [1]), F (a [2]), F (a [3]), F (a [4]));
			return "swiped " + a [0] + "," + a [1] + " -> " + a [2] + "," + a [3] + " in " + a [4] + " s";
		case "where": {
			Vector3? p = EngineHost.Where (rest);
			return p == null ? rest + " not shown" : rest + " at " + P (p.Value.x) + ", " + P (p.Value.y);
		}
		case "gui":
			return EngineHost.Gui (rest) ? "pressed " + rest : "no button " + rest;
		case "key": {
			KeyCode k;
			// TryParse also accepts numbers, so IsDefined turns away a number that names no key.
			if (!Enum.TryParse (rest, true, out k) || !Enum.IsDefined (typeof (KeyCode), k))
				return "unknown key " + rest;
			EngineHost.Key (k);
			return "pressed key " + k;
		}
		case "tilt":
			EngineHost.Tilt (F (a [0]));
			return "tilt " + a [0];
		case "show":
			return EngineHost.Show ().TrimEnd ();
		case "find":
			return EngineHost.Describe (rest);
		case "load":
			if (Array.IndexOf (Scenes.Names, rest) < 0)
				return "no scene " + rest;
			EngineHost.Load (rest);
			return "loaded " + rest;
		}
		return "unknown command " + cmd;
	}
}
