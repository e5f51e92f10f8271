// The effects, 3D buttons, tutorials and prototype screens, each tried in its scene as a player
// would, through the host's input.
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// True only while an active object has this exact name: the stub's Find skips inactive
	/// objects, and == counts destroyed ones as null.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find (name) != null; }

	/// <summary>
	/// Throws if no active object has the name, so call it only for objects the test expects to be
	/// shown.
	/// </summary>
	static Vector3 At (string name) { return GameObject.Find (name).transform.position; }

	static string Scene () { return Application.loadedLevelName; }

	/// <summary>
	/// The dot product is clamped because rounding can push it just past 1, which would make Acos
	/// return NaN; perpendicular vectors give 90.
	/// </summary>
	static float Angle (Vector3 a, Vector3 b) { return (float)(System.Math.Acos (Mathf.Clamp (Vector3.Dot (a.normalized, b.normalized), -1, 1)) * 180 / System.Math.PI); }

	// ---- Bowling (classic lane) ----

	[Fact]
	public void BallHitsAreSilentOnceSoundFxIsSwitchedOff ()
	{
		Game.Start ("InfoScreen");
		EngineHost.Wait (0.1f);
		Assert.True (EngineHost.Touch ("SoundOn"));
		EngineHost.Wait (0.6f);
		// The scene is loaded after the sound is switched off, so the test checks that the setting
		// carries over into the lane scene.
		EngineHost.Load ("Bowling");
		EngineHost.Wait (4.5f);                             // the pins are in
		EngineHost.Show ();                                 // clears what played so far
		Assert.True (Game.Throw ());
		EngineHost.Wait (3);
		Assert.DoesNotContain ("ball_hit", EngineHost.Show ());
		EngineHost.Wait (9);
		Assert.NotEqual ("0", EngineHost.Label ("cell_1_1").Trim ());     // the pins were struck all the same
		Assert.NotEqual ("", EngineHost.Label ("cell_1_1").Trim ());
		// Each test ends by requiring EngineHost.Exceptions to be empty, so a script error
		// anywhere in the run fails it even when the other checks pass.
		Assert.Empty (EngineHost.Exceptions);
	}

	// ---- BowlingFun ----

	[Fact]
	public void FunLaneSignShowsTheNamedPlayerAndTheTriangleOnlyStandingPins ()
	{
		Game.Start ("MainMenu");
		EngineHost.Wait (1);
		EngineHost.Click ("PlayButton");
		EngineHost.Click ("singleButton");
		EngineHost.Submit ("player1Input", "Ann");
		EngineHost.Click ("nextButton");
		Assert.True (EngineHost.Touch ("BowlingFun"));
		EngineHost.Wait (3);
		Assert.Equal ("Ann", GameObject.Find ("PlayerName").GetComponent<TextMesh> ().text);
		// Before any throw, every pin stands, so the sign shows pin 1.
		Assert.Equal ("1", EngineHost.Label ("trianglePins/pins_1"));

		Assert.True (Game.Throw ());
		EngineHost.Wait (12);
		// GetPinsExist fills the array; only its first ten entries are read, and the assertion
		// below treats 1 as standing.
		int[] standing = new int[21];
		GameObject.Find ("Pins").GetComponent<BowlingSetFunScript> ().GetPinsExist (standing);
		for (int i = 1; i <= 10; i++)
			Assert.Equal (standing [i - 1] == 1, EngineHost.Label ("trianglePins/pins_" + i) != null);
		// At least one pin must have fallen, or the check above would only ever test full racks.
		Assert.Contains (0, standing);
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void SelectionScreenPreviewTurnsWhileTheScreenIsOpen ()
	{
		Game.Start ("BowlingFun");
		EngineHost.Wait (3);
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("selectBallButton");
		Transform preview = GameObject.Find ("preview").transform;
		Vector3 before = preview.forward;
		EngineHost.Wait (0.5f);
		Assert.True (Angle (before, preview.forward) > 40);
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void WholeGameEndsInFireworksForATimeSetByTheScoreThenTheResults ()
	{
		Game.Start ("BowlingFun");
		EngineHost.Wait (3);
		// The 25 throws and the 600 frames per throw both cap the loop, so a game that never
		// reaches fireworks fails the assertion below instead of hanging.
		for (int throws = 0; !Shown ("fireworkAll") && throws < 25; throws++) {
			Assert.True (Game.Throw ());
			for (int f = 0; f < 600 && !Shown ("fireworkAll"); f++)
				EngineHost.Frame ();
		}
		Assert.True (Shown ("fireworkAll"));
		EngineHost.Frame ();                                // its scripts start
		Assert.True (Shown ("firework_lights"));
		Assert.False (Shown ("normal_lights"));
		int score = GameObject.Find ("Manager").GetComponent<Manager> ().GetScoreCalc ().GetPlayer1 ().totalScore;
		Assert.InRange (score, 161, 200);                   // 9 s of fireworks, two kinds of three

		// The timeline runs from the moment fireworkAll appears: at 5.1 s the sign and a red or
		// gold clone are shown, at 11.4 s there are still no results, and by 11.7 s the total is
		// shown.
		EngineHost.Wait (5.1f);
		Assert.Equal ("Fireworks!", EngineHost.Label ("fireworkAll/firework"));
		Assert.True (Shown ("firework_red(Clone)") || Shown ("firework_gold(Clone)"));
		EngineHost.Wait (11.4f - 5.1f);
		Assert.Null (EngineHost.Label ("resultSingle/totalText"));
		EngineHost.Wait (0.3f);
		Assert.Equal ("" + score, EngineHost.Label ("resultSingle/totalText"));
		Assert.False (Shown ("firework_blue(Clone)"));
		Assert.Empty (EngineHost.Exceptions);
	}

	// ---- BowlingSpace ----

	[Fact]
	public void SpaceAroundTheLaneMoves ()
	{
		Game.Start ("BowlingSpace");
		Vector3 star = At ("star"), ship = At ("SpaceShip"), satellite = At ("Satellite"), obstacle = At ("Obstacle");
		// The pivot sits 12 up, level with the obstacle's start on z, so the obstacle is expected
		// to circle it at a fixed radius.
		Vector3 pivot = new Vector3 (0, 12, obstacle.z);
		float radius = Vector3.Distance (obstacle, pivot);
		bool starHidden = false, satelliteMoved = false, satelliteBack = false;
		for (int i = 0; i < 1300; i++) {
			EngineHost.Frame ();
			starHidden |= !Shown ("star");
			// Set only on a frame where the satellite is back at its start after an earlier frame
			// had it somewhere else.
			if (satelliteMoved && At ("Satellite") == satellite)
				satelliteBack = true;
			satelliteMoved |= At ("Satellite") != satellite;
		}
		Assert.True (starHidden);
		Assert.NotEqual (ship, At ("SpaceShip"));
		Assert.Equal ("ship_1", GameObject.Find ("SpaceShip").renderer.sharedMaterial.name); // the second path
		Assert.True (satelliteBack);                       // back at its start, and off again
		Assert.NotEqual (obstacle, At ("Obstacle"));
		// Precision 3 rounds both distances to three decimals, so the obstacle must stay on its
		// circle around the pivot however far it has turned.
		Assert.Equal (radius, Vector3.Distance (At ("Obstacle"), pivot), 3);
		Assert.Empty (EngineHost.Exceptions);
	}

	// ---- the prototype screens ----

	[Fact]
	public void FlickThrowsItsBallWhichBreaksTheJointAndStopsAtTheDashboardUnderTheFarCamera ()
	{
		Game.Start ("Flick");
		Assert.Equal ("10", GameObject.Find ("AngleText").GetComponent<GUIText> ().text);
		// Start and end are the same point, so the ball must stay at the origin.
		EngineHost.Swipe (320, 400, 320, 400, 0.1f);        // a tap throws nothing
		EngineHost.Wait (0.5f);
		Assert.Equal (Vector3.zero, At ("attachedBall"));

		EngineHost.Swipe (320, 300, 320, 700, 0.3f);
		EngineHost.Wait (2);
		Assert.True (At ("attachedBall").z < -8);
		Assert.True (At ("ChaseCamera").z < 0);
		// The stub joint only stores breakForce, so this reads the value the game wrote rather
		// than a break in the physics.
		Assert.Equal (0f, GameObject.Find ("JointTarget").GetComponent<ConfigurableJoint> ().breakForce);
		Assert.False (Shown ("Main Camera"));
		Assert.True (Shown ("DestCamera"));
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void FlickRollingHandsOverToTheFarCameraOncePastItsLine ()
	{
		Game.Start ("FlickRolling");
		EngineHost.Swipe (320, 300, 320, 700, 0.3f);
		// Each wait is capped at 100 frames. The camera must still be the near one at z -6 and
		// must have switched by z -8.
		for (int f = 0; f < 100 && At ("attachedBall").z > -6; f++)
			EngineHost.Frame ();
		Assert.True (At ("attachedBall").z <= -6);
		Assert.True (Shown ("Main Camera"));
		Assert.False (Shown ("DestCamera"));
		for (int f = 0; f < 100 && At ("attachedBall").z > -8; f++)
			EngineHost.Frame ();
		Assert.False (Shown ("Main Camera"));
		Assert.True (Shown ("DestCamera"));
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void FlickRollingSlowBallGetsTheFarCameraAfterEightyFrames ()
	{
		Game.Start ("FlickRolling");
		EngineHost.Swipe (320, 300, 320, 340, 1);
		int frames = 0;
		while (!Shown ("DestCamera") && frames < 200) {
			EngineHost.Frame ();
			frames++;
		}
		// A 40-pixel swipe over a second gives a slow ball. The frame count must land near 80, and
		// the ball must still be short of z -7, so the switch comes from time rather than from
		// position.
		Assert.InRange (frames, 79, 82);
		Assert.True (At ("attachedBall").z > -7);
		Assert.False (Shown ("Main Camera"));
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void CatchBallDragMovesItsObject ()
	{
		Game.Start ("CatchBall");
		CatchBall catcher = GameObject.Find ("Catcher").GetComponent<CatchBall> ();
		Vector3 start = catcher.activeObject.position;
		EngineHost.Swipe (320, 480, 520, 580, 0.5f);
		Vector3 moved = catcher.activeObject.position - start;
		// The last step is on the release frame, which ends the drag: 24 of 25 steps count.
		Assert.Equal (-200f * 24 / 25 / catcher.screen_map, moved.x, 3);
		Assert.Equal (100f * 24 / 25 / catcher.screen_map, moved.y, 3);
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void EndGameWindowRestartsOrGoesToTheMenu ()
	{
		Game.Start ("GUITest");
		EngineHost.Frame ();
		Assert.Contains ("STATISTICS", EngineHost.GuiTexts);
		GameObject screen = GameObject.Find ("EndGameScreen");
		Assert.True (EngineHost.Gui ("New Game"));
		EngineHost.Frame ();
		Assert.Equal ("GUITest", Scene ());
		// A different object under the same name shows that New Game really reloaded the scene
		// instead of only closing the window.
		Assert.NotSame (screen, GameObject.Find ("EndGameScreen"));
		Assert.True (EngineHost.Gui ("Menu"));
		EngineHost.Frame ();
		Assert.Equal ("MainScreen", Scene ());
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void LoadScreenButtonGoesToSceneZero ()
	{
		Game.Start ("GUITest");
		Assert.True (EngineHost.Gui ("Load screen"));
		EngineHost.Frame ();
		// The button must open whatever scene is listed first.
		Assert.Equal (Scenes.Names [0], Scene ());
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void RotateButtonStartsAndStopsTheTurn ()
	{
		Game.Start ("Rotate");
		Transform rotator = GameObject.Find ("Rotator").transform;
		Vector3 start = rotator.forward;
		EngineHost.Wait (0.5f);
		Assert.Equal (start, rotator.forward);             // starts stopped
		Assert.True (EngineHost.Gui ("StartRotate"));
		EngineHost.Wait (0.5f);
		// 45 degrees in 0.5 s means 90 degrees a second. Precision 0 compares whole degrees.
		Assert.Equal (45f, Angle (start, rotator.forward), 0);
		Assert.True (EngineHost.Gui ("StopRotate"));
		Vector3 stopped = rotator.forward;
		EngineHost.Wait (0.5f);
		Assert.Equal (stopped, rotator.forward);
		// The texts are joined so that Contains can find StartRotate anywhere within them, even
		// after stopping, which shows the start button is drawn again.
		Assert.Contains ("StartRotate", string.Join ("|", EngineHost.GuiTexts));
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void TutorialShowsItsLabelsForThePhone ()
	{
		Game.Start ("Tutorial");
		EngineHost.Frame ();
		Assert.Contains ("Tilt the device to move the bouncing base", EngineHost.GuiTexts);
		Assert.Contains ("Increase the bounciness of the ball from +1 to +9", EngineHost.GuiTexts);
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void TouchedPinLendsItsLookToThePreviewAfterItsPulse ()
	{
		Game.Start ("PinSelection");
		Renderer preview = GameObject.Find ("pin_selected").renderer;
		Assert.True (EngineHost.Touch ("pin_3"));
		// Right after the touch, the preview's first material slot is still empty, and the pin's
		// look arrives only once its pulse has ended.
		Assert.Null (preview.materials [0]);
		EngineHost.Wait (1.1f);
		// The third material slot reuses the collar material, so the preview gets one main
		// material and two collar materials.
		Assert.Equal (new[] { "pin_main_3", "pin_collar_3", "pin_collar_3" }, System.Array.ConvertAll (preview.materials, m => m.name));
		Assert.Empty (EngineHost.Exceptions);
	}
}
