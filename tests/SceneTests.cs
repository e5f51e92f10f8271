// Every scene of the build, started afresh as a player would and run for a few seconds of game time.
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void EverySceneBuildsAndRunsWithoutAnException ()
	{
		foreach (string scene in Scenes.Names) {
			Game.Start (scene);
			EngineHost.Wait (3);
			Assert.True (scene == Application.loadedLevelName, scene + " left for " + Application.loadedLevelName);
			Assert.True (EngineHost.Exceptions.Count == 0, scene + ": " + string.Join ("\n", EngineHost.Exceptions));
		}
	}
}
