// The three lanes played as a player does: swipes on the waiting ball and game time, read back from
// the HUD, the IMGUI windows and the lanes' public fields.
using System;
using UnityEngine;
using Xunit;

public class LaneTests
{
	// Runs game time until done() or the limit.
	static bool WaitFor (Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done (); t += 0.25f)
			EngineHost.Wait (0.25f);
		return done ();
	}

	static GameObject Find (string name) { return GameObject.Find (name); }

	// A ball at the start, shown to the player, and the pins set on the lane (they drop into place
	// a few seconds after each new rack, and a ball thrown before that finds none).
	static bool Ready ()
	{
		GameObject ball = Find ("Ball(Clone)"), pin = Find ("pin_1");
		return ball && Mathf.Abs (ball.transform.position.z) < 0.01f && EngineHost.Where ("Ball(Clone)") != null
			&& pin && Mathf.Abs (pin.transform.position.y) < 0.01f;
	}

	static string Cell (string name) { return EngineHost.Label ("scoreTable/" + name); }

	static bool Scored (string cell) { return Cell (cell) != null && Cell (cell).Trim () != ""; }

	static int Standing (string lane)
	{
		GameObject pins = Find ("Pins");
		return lane == "BowlingFun" ? pins.GetComponent<BowlingSetFunScript> ().Count : pins.GetComponent<BowlingSetScript> ().Count;
	}

	// The first ball of a fresh game on the lane, dx pixels off straight; the HUD's first cell.
	static string FirstBall (string lane, float dx)
	{
		Game.Start (lane);
		Assert.True (WaitFor (Ready, 8), lane + ": no ball");
		Assert.True (Game.Throw (dx));
		Assert.True (WaitFor (() => Scored ("cell_1_1"), 15), lane + ": not scored");
		return Cell ("cell_1_1");
	}

	static void NoExceptions () { Assert.True (EngineHost.Exceptions.Count == 0, string.Join ("\n", EngineHost.Exceptions)); }

	// On every lane a straight throw at the head pin knocks pins down and the lane's scoring puts
	// what its set counted into the HUD (the space lane shows the pin count too); a throw at the
	// edge counts otherwise.
	[Theory]
	[InlineData ("Bowling", 20)]
	[InlineData ("BowlingFun", 60)]
	[InlineData ("BowlingSpace", 60)]
	public void AThrowIsCountedIntoTheHudAndAnEdgeThrowCountsOtherwise (string lane, float edge)
	{
		string straight = FirstBall (lane, 0);
		int fallen = 10 - Standing (lane); // the lane counts a first ball from 10
		Assert.True (fallen > 0, lane + ": the ball knocked nothing down");
		Assert.Equal ("" + fallen, straight);
		if (lane == "BowlingSpace")
			Assert.Equal (straight, EngineHost.Label ("pinCount/countGroup"));
		NoExceptions ();

		Assert.NotEqual (straight, FirstBall (lane, edge));
		NoExceptions ();
	}

	// Sets the pins left standing after a ball, as the classic lane's set does, and scores it.
	static void Ball (BowlingScript lane, int standing)
	{
		lane.bowlingSet.Count = standing;
		lane.RefreshResult ();
	}

	static BowlingScript Classic ()
	{
		EngineHost.Wait (0.1f);
		return Find ("Bowling").GetComponent<BowlingScript> ();
	}

	// Nine frames of gutter balls.
	static BowlingScript ClassicAtTenthFrame ()
	{
		Game.Start ("Bowling");
		BowlingScript lane = Classic ();
		for (int i = 0; i < 18; i++)
			Ball (lane, 10);
		return lane;
	}

	static string Tenth () { return Cell ("cell_10_1") + "|" + Cell ("cell_10_2") + "|" + Cell ("cell_10_3"); }

	static bool EndWindowShows () { return EngineHost.GuiTexts.Contains ("STATISTICS"); }

	// The classic lane's own frame scoring, fed the pins left standing after each ball: a frame's
	// total waits for its bonus balls; after the tenth frame and its bonus balls the end-game
	// window shows the total.
	[Fact]
	public void ClassicFrameScoringFillsTheTableAndEndsAfterTheTenthBonusBalls ()
	{
		Game.Start ("Bowling");
		BowlingScript lane = Classic ();
		Ball (lane, 0);                   // 1: strike
		Assert.Equal ("X", Cell ("cell_1_1"));
		Assert.Equal ("", Cell ("total_1").Trim ());
		Ball (lane, 3);                   // 2: 7, spare
		Ball (lane, 0);
		Ball (lane, 5);                   // 3: 5, 3
		Ball (lane, 2);
		Assert.Equal (new[] { "X", "20", "7", "/", "15", "5", "3", "8", "43" },
			new[] { Cell ("cell_1_1"), Cell ("total_1"), Cell ("cell_2_1"), Cell ("cell_2_2"), Cell ("total_2"), Cell ("cell_3_1"), Cell ("cell_3_2"), Cell ("total_3"), Cell ("total_all") });
		for (int i = 0; i < 12; i++)      // 4 to 9: gutter balls
			Ball (lane, 10);
		Assert.Equal ("0|0|0", Cell ("cell_9_1") + "|" + Cell ("cell_9_2") + "|" + Cell ("total_9"));
		Ball (lane, 0);                   // 10: strike, then two bonus balls
		Ball (lane, 0);
		EngineHost.Frame ();
		Assert.False (EndWindowShows ());
		Ball (lane, 6);
		Assert.Equal ("67", Cell ("total_all"));
		EngineHost.Frame ();
		Assert.True (EndWindowShows ());
		Assert.Equal ("67", EngineHost.GuiTexts [EngineHost.GuiTexts.IndexOf ("Total score : ") + 1]);
		NoExceptions ();
	}

	// An open tenth frame ends the game at once. New Game on the end-game window starts again with
	// a blank table; the next end-game window shows the highest score so far; Menu goes to
	// MainScreen.
	[Fact]
	public void ClassicEndGameWindowStartsAgainKeepsTheHighestAndLeaves ()
	{
		BowlingScript lane = ClassicAtTenthFrame ();
		Ball (lane, 4);
		Ball (lane, 2);
		EngineHost.Frame ();
		Assert.True (EndWindowShows ());

		Assert.True (EngineHost.Gui ("New Game"));
		lane = Classic ();
		Assert.Equal ("Bowling", Application.loadedLevelName);
		Assert.False (EndWindowShows ());
		Assert.Equal ("", Cell ("cell_1_1").Trim () + Cell ("total_all").Trim ());
		for (int i = 0; i < 20; i++)
			Ball (lane, 10);
		EngineHost.Frame ();
		var texts = new System.Collections.Generic.List<string> (EngineHost.GuiTexts);

		Assert.True (EngineHost.Gui ("Menu"));
		Assert.Equal ("MainScreen", Application.loadedLevelName);
		NoExceptions ();
		int highest = texts.IndexOf ("Highest So Far");
		Assert.True (highest > 0);
		Assert.Equal ("8", texts [texts.IndexOf ("Total score : ", highest) + 1]);
	}

	// The last ball of the tenth frame shows in its box, whatever it was; an open tenth frame has
	// no third ball.
	[Theory]
	[InlineData (new[] { 4, 0, 5 }, "6|/|5", "15")]
	[InlineData (new[] { 4, 0, 0 }, "6|/|X", "20")]
	[InlineData (new[] { 0, 4, 0 }, "X|6|/", "20")]
	[InlineData (new[] { 0, 4, 1 }, "X|6|3", "19")]
	[InlineData (new[] { 0, 0, 0 }, "X|X|X", "30")]
	[InlineData (new[] { 0, 0, 6 }, "X|X|4", "24")]
	[InlineData (new[] { 4, 2 }, "6|2|", "8")]
	public void ClassicTenthFrameShowsEveryBall (int[] standing, string marks, string total)
	{
		BowlingScript lane = ClassicAtTenthFrame ();
		foreach (int s in standing)
			Ball (lane, s);
		Assert.Equal (marks, Tenth ().Trim ());
		Assert.Equal (total, Cell ("total_all"));
		NoExceptions ();
	}

	// On the fun and space lanes a tenth-frame strike's bonus balls count once, in frame ten, and a
	// gutter as the first of them shows at once.
	[Theory]
	[InlineData ("BowlingFun")]
	[InlineData ("BowlingSpace")]
	public void TenthFrameStrikeBonusBallsCountOnceOnTheFunAndSpaceLanes (string lane)
	{
		Game.Start (lane);
		EngineHost.Wait (0.1f);
		BaseBowlingScript script = Find (lane).GetComponent<BaseBowlingScript> ();
		foreach (int standing in new[] { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 0, 10, 6 }) {
			if (lane == "BowlingFun")
				((BowlingScript_fun)script).bowlingSet.Count = standing;
			else
				((BowlingScript_space)script).bowlingSet.Count = standing;
			script.RefreshResult ();
			script.FillScoreUI ();
			if (standing == 10 && Cell ("cell_10_1") == "X")
				Assert.Equal ("X|-|", Tenth ().Trim ());
		}
		Assert.Equal ("X|-|4", Tenth ());
		Assert.Equal (new[] { "14", "14" }, new[] { Cell ("total_10"), Cell ("total_all") });
		NoExceptions ();
	}

	// A strike on the classic lane: the view goes to the pins, the firework fires its strike
	// variant while it shows them, then the main camera comes back and the next ball waits.
	[Fact]
	public void ClassicStrikeFiresTheFireworkAtThePinsThenTheCameraComesBack ()
	{
		Game.Start ("Bowling");
		Assert.True (WaitFor (Ready, 8));
		Assert.True (Game.Throw (5));      // into the pocket
		Assert.True (WaitFor (() => Find ("DestCamera"), 3));
		Assert.Null (Find ("Main Camera"));
		Assert.True (WaitFor (() => Find ("fireWork_left"), 10));
		Assert.Equal ("X", Cell ("cell_1_1"));
		Assert.NotNull (Find ("DestCamera"));
		Assert.NotNull (Find ("strikeEffect"));
		Assert.Null (Find ("spareEffect"));
		Assert.True (WaitFor (Ready, 15));
		Assert.NotNull (Find ("Main Camera"));
		Assert.Null (Find ("DestCamera"));
		Assert.Null (Find ("fireWork_left"));
		NoExceptions ();
	}

	// The spin sliders: a drag up one sets its value and the other goes back to zero, without
	// throwing; the thrown ball then spins the last slider's way.
	[Fact]
	public void ClassicSpinSlidersSetTheBallsSpin ()
	{
		Game.Start ("Bowling");
		Assert.True (WaitFor (Ready, 8));
		SliderScript left = Find ("spin_slider_left").GetComponent<SliderScript> ();
		SliderScript right = Find ("spin_slider_right").GetComponent<SliderScript> ();
		Vector3 l = EngineHost.Where ("spin_slider_left").Value, r = EngineHost.Where ("spin_slider_right").Value;
		EngineHost.Swipe (l.x, l.y, l.x, l.y + 100, 0.3f);
		Assert.True (left.value > 0);
		EngineHost.Swipe (r.x, r.y, r.x, r.y + 100, 0.3f);
		Assert.True (right.value > 0);
		Assert.Equal (0f, left.value);
		Assert.True (Ready ());
		Assert.True (Game.Throw ());
		EngineHost.Wait (0.5f);
		Assert.True (Find ("Ball(Clone)").rigidbody.angularVelocity.y < 0); // left spins about +y
		NoExceptions ();
	}

	// The classic options window stops game time; its toggles switch music and sound off (kept in
	// the settings); Instructions shows the tutorial, during which a swipe does not throw; Back to
	// Game closes it and the next swipe throws.
	[Fact]
	public void ClassicOptionsWindowTogglesSoundShowsInstructionsAndGoesBack ()
	{
		Game.Start ("Bowling");
		Assert.True (WaitFor (Ready, 8));
		Manager manager = Find ("Manager").GetComponent<Manager> ();
		Assert.True (manager.audio.isPlaying);
		Assert.True (EngineHost.Touch ("option"));
		EngineHost.Wait (0.5f);
		Assert.Contains ("OPTIONS", EngineHost.GuiTexts);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (EngineHost.Gui ("Music On"));
		Assert.True (EngineHost.Gui ("Sound On"));
		Assert.False (manager.audio.isPlaying);
		Assert.Equal ("false", PlayerPrefs.GetString ("Music"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SoundFx"));
		Assert.Contains ("[Music Off]", EngineHost.GuiTexts);

		Assert.True (EngineHost.Gui ("Instructions"));
		EngineHost.Wait (0.1f);
		Assert.NotNull (Find ("bowling_tutorial"));
		Assert.Contains ("Slide to add or reduce spin", EngineHost.GuiTexts);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Game.Throw ());
		EngineHost.Wait (0.5f);
		Assert.True (Ready ());

		Assert.True (EngineHost.Touch ("option"));
		EngineHost.Wait (0.5f);
		Assert.True (EngineHost.Gui ("Back to Game"));
		EngineHost.Wait (0.1f);
		Assert.Null (Find ("bowling_tutorial"));
		Assert.DoesNotContain ("OPTIONS", EngineHost.GuiTexts);
		Assert.True (Game.Throw ());
		EngineHost.Wait (0.5f);
		Assert.True (Find ("Ball(Clone)").transform.position.z < -1);
		NoExceptions ();
	}

	// A swipe too short, too slow or too flat, to the right or to the left, leaves the ball waiting;
	// on the fun lane a left swipe just steep enough throws, as its mirror image does.
	[Fact]
	public void SwipesTooShortTooSlowOrTooFlatDoNotThrow ()
	{
		foreach (string lane in new[] { "BowlingFun", "Bowling" }) {
			Game.Start (lane);
			Assert.True (WaitFor (Ready, 8));
			Vector3 p = EngineHost.Where ("Ball(Clone)").Value;
			EngineHost.Swipe (p.x, p.y, p.x, p.y + 40, 0.3f);       // short
			EngineHost.Swipe (p.x, p.y, p.x, p.y + 300, 10f);       // slow, 30 px/s
			EngineHost.Wait (0.5f);
			Assert.True (Ready (), lane);
			EngineHost.Swipe (p.x, p.y, p.x + 300, p.y + 55, 0.3f); // flat
			EngineHost.Swipe (p.x, p.y, p.x - 300, p.y + 55, 0.3f);
			EngineHost.Wait (0.5f);
			Assert.True (Ready (), lane);
			if (lane == "BowlingFun") {
				EngineHost.Swipe (p.x, p.y, p.x - 300, p.y + 65, 0.3f);
				EngineHost.Wait (0.5f);
				Assert.True (Find ("Ball(Clone)").transform.position.z < -1);
			}
			NoExceptions ();
		}
	}

	static void Settings (params string[] toggles)
	{
		Assert.True (EngineHost.Click ("pauseButton"));
		Assert.True (EngineHost.Click ("settingButton"));
		foreach (string t in toggles)
			Assert.True (EngineHost.Click (t));
		Assert.True (EngineHost.Click ("backButton"));
	}

	// While the ball rolls it is steered as the settings allow: under the default, swipe, a
	// sideways swipe moves it and tilt does nothing; set to tilt, tilt moves it and a swipe does
	// nothing.
	[Fact]
	public void TheRollingBallIsSteeredByTiltOrSwipeAsTheSettingsAllow ()
	{
		Game.Start ("BowlingFun");
		Manager manager = Find ("Manager").GetComponent<Manager> ();
		Assert.True (WaitFor (Ready, 8));
		EngineHost.Tilt (1);                         // pushes toward -x
		Assert.True (Game.Throw ());
		EngineHost.Swipe (320, 300, 120, 300, 0.3f); // screen left is +x
		EngineHost.Wait (0.5f);
		Assert.True (Find ("Ball(Clone)").transform.position.x > 0.5f);

		Assert.True (WaitFor (Ready, 15));
		Settings ("tiltButton");
		Assert.True (manager.isAllowedTilt () && !manager.isAllowedSwipe ());
		Assert.True (Game.Throw ());
		EngineHost.Swipe (320, 300, 120, 300, 0.3f);
		EngineHost.Wait (0.5f);
		Assert.True (Find ("Ball(Clone)").transform.position.x < -0.5f);
		NoExceptions ();
	}

	// The destination camera follows the rolling ball by default; set to static in the settings,
	// it waits at its fixed place by the pins.
	[Fact]
	public void TheDestinationCameraFollowsOrStaysAsTheSettingsSay ()
	{
		Game.Start ("BowlingSpace");
		BowlingScript_space lane = Find ("BowlingSpace").GetComponent<BowlingScript_space> ();
		Assert.True (WaitFor (Ready, 8));
		Assert.True (Game.Throw ());
		EngineHost.Wait (0.6f);
		for (int i = 0; i < 2; i++) {
			EngineHost.Wait (0.4f);
			Assert.Null (Find ("Main Camera"));
			Assert.Equal (Find ("Ball(Clone)").transform.position.z + lane.followDistance, Find ("DestCamera").transform.position.z, 1);
		}

		Assert.True (WaitFor (Ready, 15));
		Settings ("cameraFollowButton");
		Assert.Equal (Manager.DestCameraMode.Static, Find ("Manager").GetComponent<Manager> ().GetDestCameraMode ());
		Assert.True (Game.Throw ());
		Assert.True (WaitFor (() => Find ("DestCamera"), 5));
		for (int i = 0; i < 2; i++) {
			Assert.Null (Find ("Main Camera"));
			Assert.Equal (lane.destCameraStatic, Find ("DestCamera").transform.position);
			EngineHost.Wait (0.5f);
		}
		NoExceptions ();
	}

	// The space lane moves its lower floor into place before play: no ball until then. Each ball
	// takes the next ball skin, with its effect (the second skin has one) following it; the lane
	// asks the ad stand-in for its interstitial and banner.
	[Fact]
	public void SpaceLaneMovesItsFloorFirstThenSkinsEachBallAndAsksForAds ()
	{
		Game.Start ("MainScreen");
		string log = Game.Logged (() => {
			EngineHost.Load ("BowlingSpace");
			EngineHost.Wait (1);
			MoveLowerFloorScript floor = Find ("LowerFloor").GetComponent<MoveLowerFloorScript> ();
			Assert.NotEqual (floor.toLoc, floor.transform.position);
			Assert.Null (Find ("Ball(Clone)"));
			Assert.True (WaitFor (Ready, 8));
			Assert.Equal (floor.toLoc, floor.transform.position);
			Assert.Equal ("space_ball_1", Find ("Ball(Clone)").renderer.sharedMaterial.name);
			Assert.Null (Find ("ball_effect_2"));

			Assert.True (Game.Throw ());
			EngineHost.Wait (1);
			Assert.True (WaitFor (Ready, 15));
			Assert.Equal ("space_ball_2", Find ("Ball(Clone)").renderer.sharedMaterial.name);
			Assert.True (Game.Throw ());
			EngineHost.Wait (1);
			Assert.Equal (Find ("Ball(Clone)").transform.position, Find ("ball_effect_2").transform.position);
		});
		Assert.Contains ("AdMobAndroid.requestInterstital", log);
		Assert.Contains ("AdMobAndroid.createBanner", log);
		NoExceptions ();
	}

	static bool Results () { return EngineHost.Label ("resultSingle/totalText") != null; }

	// Throws straight each time a ball waits with the pins set, until done(); the number of throws.
	static int Play (Func<bool> done)
	{
		int throws = 0;
		while (throws < 25 && WaitFor (() => done () || Ready (), 25) && !done ()) {
			Assert.True (Game.Throw ());
			throws++;
			EngineHost.Wait (1);
		}
		Assert.True (done (), "no end after " + throws + " throws");
		return throws;
	}

	// A whole single-player game on each lane by swipes alone, to its results: the classic lane's
	// end-game window (Menu goes to MainScreen); on the fun and space lanes the fireworks, then the
	// single results with the total, kept as the highest when it beats it and handed to the
	// leaderboard; menuButton goes to MainMenu, replayButton plays the lane again.
	[Fact]
	public void AWholeGameBySwipesReachesTheResultsOnEveryLane ()
	{
		Game.Start ("Bowling");
		Assert.InRange (Play (EndWindowShows), 11, 21);
		Assert.Equal (Cell ("total_all"), EngineHost.GuiTexts [EngineHost.GuiTexts.IndexOf ("Total score : ") + 1]);
		Assert.Equal (Cell ("total_all"), "" + LeaderboardService.LastScore);
		Assert.True (EngineHost.Gui ("Menu"));
		Assert.Equal ("MainScreen", Application.loadedLevelName);
		NoExceptions ();

		Manager manager = Find ("Manager").GetComponent<Manager> ();
		int best = manager.GetHighestScoreCurrentLevel ();
		foreach (string lane in new[] { "BowlingFun", "BowlingSpace" }) {
			EngineHost.Load (lane);
			EngineHost.Wait (0.1f);
			float fireworks = -1;
			Assert.InRange (Play (() => {
				if (fireworks < 0 && Find ("fireworkAll"))
					fireworks = Time.time;
				return Results ();
			}), 11, 21);
			Assert.True (fireworks > 0 && Time.time - fireworks >= 2.5f + 5, lane + ": fireworks " + fireworks);
			int total = int.Parse (Cell ("total_all"));
			Assert.Equal ("" + total, EngineHost.Label ("resultSingle/totalText"));
			Assert.Equal ("" + best, EngineHost.Label ("resultSingle/highestText"));
			Assert.Equal (total, LeaderboardService.LastScore);
			best = Math.Max (best, total);
			Assert.Equal (best, manager.GetHighestScoreCurrentLevel ());
			Assert.Equal (best, PlayerPrefs.GetInt ("HighestScore"));
			NoExceptions ();
			if (lane == "BowlingFun") {
				Assert.True (EngineHost.Click ("menuButton"));
				Assert.Equal ("MainMenu", Application.loadedLevelName);
			}
		}
		Assert.True (EngineHost.Click ("replayButton"));
		EngineHost.Wait (0.1f);
		Assert.Equal ("BowlingSpace", Application.loadedLevelName);
		Assert.False (Results ());
		Assert.False (manager.CanShowInterstitial ()); // the new lane took its turn
		NoExceptions ();
	}
}
