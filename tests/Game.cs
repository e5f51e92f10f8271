// Shared test helper: fresh PlayerPrefs and a Manager made the way the game makes it.
using System;
using System.IO;
using UnityEngine;

public static class Game
{
	static int runs;
	static string made;

	static Game () { AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (made != null) File.Delete (made); }; }

	// Points PLAYERPREFS at a new empty temp file of the tests' own, unless keep is set and the tests
	// already made one. Only that file is ever deleted, never one the user pointed PLAYERPREFS at.
	public static void UsePrefs (bool keep = false)
	{
		if (keep && made != null)
			return;
		if (made != null)
			File.Delete (made);
		// A new name each time, so PlayerPrefs reads it afresh.
		made = Path.Combine (Path.GetTempPath (), "bowling-prefs-" + Environment.ProcessId + "-" + (++runs) + ".txt");
		File.Delete (made);
		Environment.SetEnvironmentVariable ("PLAYERPREFS", made);
	}

	// Starts the game as a player does, at MainScreen (which brings the Manager), then loads the
	// scene, with fresh PlayerPrefs unless keepPrefs.
	public static void Start (string scene, bool keepPrefs = false)
	{
		UsePrefs (keepPrefs);
		Debug.quiet = true;
		EngineHost.Start (Scenes.Names, Scenes.Build, "MainScreen");
		if (scene != "MainScreen")
			EngineHost.Load (scene);
	}

	// Runs play with the game's log on, and returns what it wrote to standard error.
	public static string Logged (Action play)
	{
		var log = new StringWriter ();
		TextWriter err = Console.Error;
		Debug.quiet = false;
		Console.SetError (log);
		try {
			play ();
		} finally {
			Console.SetError (err);
			Debug.quiet = true;
		}
		return log.ToString ();
	}

	// Swipes from the waiting ball up the screen, dx pixels sideways; false when no ball is shown.
	public static bool Throw (float dx = 0)
	{
		Vector3? p = EngineHost.Where ("Ball(Clone)");
		if (p == null)
			return false;
		EngineHost.Swipe (p.Value.x, p.Value.y, p.Value.x + dx, p.Value.y + 300, 0.3f);
		return true;
	}

	// Starts the engine afresh on Global_scene and returns its Manager.
	public static Manager NewManager (bool keepPrefs = false)
	{
		UsePrefs (keepPrefs);
		EngineHost.Start (Scenes.Names, Scenes.Build, "Global_scene");
		return GameObject.Find ("Manager").GetComponent<Manager> ();
	}
}
