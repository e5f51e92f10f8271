// Shared test helper: fresh PlayerPrefs and a Manager made the way the game makes it.
using System;
using System.IO;
using UnityEngine;

public static class Game
{
	static int runs;

	// Points PLAYERPREFS at a new empty temp file, unless keep is set and one is already in use.
	public static void UsePrefs (bool keep = false)
	{
		if (keep && Environment.GetEnvironmentVariable ("PLAYERPREFS") != null)
			return;
		string old = Environment.GetEnvironmentVariable ("PLAYERPREFS");
		if (old != null)
			File.Delete (old);
		// A new name each time, so PlayerPrefs reads it afresh.
		string path = Path.Combine (Path.GetTempPath (), "bowling-prefs-" + (++runs) + ".txt");
		File.Delete (path);
		Environment.SetEnvironmentVariable ("PLAYERPREFS", path);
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
