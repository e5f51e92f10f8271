// Shared test helper: fresh PlayerPrefs and a Manager made the way the game makes it.
using System;
using System.IO;
using UnityEngine;

public static class Game
{
	// Points PLAYERPREFS at a new empty temp file, unless keep is set and one is already in use.
	public static void UsePrefs (bool keep = false)
	{
		if (keep && Environment.GetEnvironmentVariable ("PLAYERPREFS") != null)
			return;
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Path.GetTempFileName ());
	}

	// Starts the engine afresh on Global_scene and returns its Manager.
	public static Manager NewManager (bool keepPrefs = false)
	{
		UsePrefs (keepPrefs);
		EngineHost.Start (Scenes.Names, Scenes.Build, "Global_scene");
		return GameObject.Find ("Manager").GetComponent<Manager> ();
	}
}
