// Multi-player turns and results, the computer opponent and the in-game pause menu, played through
// the scenes and the host-facing stand-in; plus the rules they rest on.
using UnityEngine;
using Xunit;
using Player = ScoreCalc.playerClass;

public class MultiplayerTests
{
	// Starts the game, stores the mode in the Manager as the game mode panel does, and opens the lane.
	static Manager Open (string lane, ScoreCalc.PlayerMode mode, Manager.CPUMode level = Manager.CPUMode.Easy)
	{
		Game.Start ("MainScreen");
		Manager m = GameObject.Find ("Manager").GetComponent<Manager> ();
		m.GetScoreCalc ().SetPlayerMode (mode);
		m.setCPUMode (level);
		EngineHost.Load (lane);
		EngineHost.Wait (3);
		return m;
	}

	// Taps to play and throws the waiting ball (dx pixels sideways), then lets the turn play out.
	static void Bowl (float dx = 0)
	{
		Tap ();
		Assert.True (Game.Throw (dx));
		EngineHost.Wait (10);
	}

	static void Tap ()
	{
		Assert.True (Shown ("tapToPlayButton"));
		EngineHost.Click ("tapToPlayButton");
		EngineHost.Wait (1);
	}

	static float X (string name) { return GameObject.Find (name).transform.position.x; }

	static bool Shown (string name) { return X (name) != -200; } // the HUD hides panels at x = -200

	[Fact]
	public void ThreePlayersTakeTurnsUntilTheResultsNameTheWinner ()
	{
		Game.Start ("MainMenu");
		EngineHost.Wait (0.1f);
		EngineHost.Click ("PlayButton");
		EngineHost.Click ("threePlayerButton");
		string[] seats = { "Ann", "Bob", "Cy" };
		for (int i = 0; i < 3; i++)
			EngineHost.Submit ("player" + (i + 1) + "Input", seats [i]);
		EngineHost.Click ("nextButton");
		EngineHost.Touch ("BowlingFun");
		EngineHost.Wait (3);

		for (int frame = 0; frame < 10; frame++)
			foreach (string who in seats) {
				Assert.Equal (who, EngineHost.Label ("playerNameTurn"));
				Assert.Null (EngineHost.Where ("Ball(Clone)"));      // waits for the tap
				Bowl (who == "Ann" ? 0 : 30);
				Assert.Equal (who, EngineHost.Label ("player"));     // that player's sheet
				Bowl (who == "Ann" ? 0 : 30);
			}
		Assert.Null (EngineHost.Label ("theWinnerName"));            // fireworks first
		EngineHost.Wait (15);
		Assert.Equal (new[] { "Ann", "Bob", "Cy", "170", "140", "140", "Ann" }, new[] {
			EngineHost.Label ("player1Text"), EngineHost.Label ("player2Text"), EngineHost.Label ("player3Text"),
			EngineHost.Label ("player1_total"), EngineHost.Label ("player2_total"), EngineHost.Label ("player3_total"),
			EngineHost.Label ("theWinnerName") });
		Assert.Null (EngineHost.Label ("player4_total"));

		Assert.True (EngineHost.Click ("replayButton"));              // a new game on the same lane
		EngineHost.Wait (1);
		Assert.Equal ("BowlingFun", Application.loadedLevelName);
		Assert.Null (EngineHost.Label ("theWinnerName"));
		Assert.Equal ("Ann", EngineHost.Label ("playerNameTurn"));
		Assert.Equal ("", EngineHost.Label ("total_all").Trim ());
		Assert.Empty (EngineHost.Exceptions);
	}

	// Against the computer the computer throws each of its balls with no input after the tap, every
	// turn ends, and the whole game reaches the results.
	[Theory]
	[InlineData (Manager.CPUMode.Easy, "BowlingFun")]
	[InlineData (Manager.CPUMode.Challenging, "BowlingFun")]
	[InlineData (Manager.CPUMode.HardToWin, "BowlingSpace")]
	public void TheComputerThrowsItsOwnBallsWithNoInputToTheEndOfTheGame (Manager.CPUMode level, string lane)
	{
		Open (lane, ScoreCalc.PlayerMode.CPUMode, level);
		int cpuBalls = 0;
		while (Shown ("tapToPlayButton"))
			if (EngineHost.Label ("playerNameTurn") == "CPU") {
				Tap ();
				Assert.True (GameObject.Find ("Ball(Clone)").rigidbody.velocity.z < -1); // rolling, untouched
				EngineHost.Wait (16);
				cpuBalls++;
			} else
				Bowl ();
		Assert.InRange (cpuBalls, 11, 21);
		EngineHost.Wait (15);
		Assert.NotNull (EngineHost.Label ("theWinnerName"));
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void PauseMenuOpensEachOverlayAndEscapeClosesIt ()
	{
		Manager m = Open ("BowlingFun", ScoreCalc.PlayerMode.TwoPlayerMode);
		BaseBowlingScript lane = GameObject.Find ("BowlingFun").GetComponent<BaseBowlingScript> ();
		float hidden = X ("optionMenu");

		// Escape on the playing screen asks, a second Escape closes the question as no does, and
		// the table and the tap to play come back, as after settings.
		float table = GameObject.Find ("scoreDisplay").transform.position.y;
		EngineHost.Key (KeyCode.Escape);
		Assert.True (Shown ("backToMenu"));
		EngineHost.Key (KeyCode.Escape);
		Assert.False (Shown ("backToMenu"));
		Assert.Equal (table, GameObject.Find ("scoreDisplay").transform.position.y);
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("settingButton");
		EngineHost.Key (KeyCode.Escape);
		Assert.Equal (table, GameObject.Find ("scoreDisplay").transform.position.y);
		Tap ();

		EngineHost.Click ("pauseButton");
		EngineHost.Wait (1.5f);
		Assert.True (lane.IsPause ());
		Assert.True (X ("optionMenu") < hidden);                     // slid in
		Game.Throw ();
		EngineHost.Wait (1);
		Assert.Equal (0f, GameObject.Find ("Ball(Clone)").transform.position.z);
		EngineHost.Click ("pauseButton");
		EngineHost.Wait (1.5f);
		Assert.False (lane.IsPause ());
		Assert.Equal (hidden, X ("optionMenu"));

		// Settings: the toggles write to the lane's Manager.
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("settingButton");
		Assert.True (Shown ("settings"));
		EngineHost.Click ("tiltButton");
		Assert.True (m.isAllowedTilt ());
		Assert.False (m.isAllowedSwipe ());
		EngineHost.Key (KeyCode.Escape);
		Assert.False (Shown ("settings"));
		Assert.False (lane.IsPause ());

		EngineHost.Click ("pauseButton");
		EngineHost.Click ("helpButton");
		Assert.True (Shown ("help"));
		EngineHost.Key (KeyCode.Escape);
		Assert.False (Shown ("help"));

		// Ball skins: nine turned off, the waiting ball takes the one left.
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("selectBallButton");
		Assert.NotNull (GameObject.Find ("BallSelectingCamera"));
		Assert.Null (GameObject.Find ("Main Camera"));
		for (int i = 1; i <= 9; i++)
			EngineHost.Click ("ball_skin_" + i);
		EngineHost.Click ("ballSelectUIBackButton");
		Assert.Null (GameObject.Find ("ballSelectUI"));
		Assert.NotNull (GameObject.Find ("Main Camera"));
		Assert.Equal ("ball_10", GameObject.Find ("Ball(Clone)").renderer.sharedMaterial.name);

		// Pin skins: all ten turned off, the first comes back on for the rack.
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("selectPinButton");
		Assert.NotNull (GameObject.Find ("PinSelectingCamera"));
		for (int i = 1; i <= 10; i++)
			EngineHost.Click ("pin_skin_" + i);
		EngineHost.Key (KeyCode.Escape);
		Assert.Null (GameObject.Find ("pinSelectUI"));
		int[] pins = new int[10];
		m.GetPinMatIds (pins);
		Assert.Equal (new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, pins);
		Assert.Equal ("pin_main_1", GameObject.Find ("pin_1").renderer.materials [0].name);

		// Back to the menu: no resumes; Escape on the playing screen asks too; yes loads MainMenu.
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("backToMenuButton");
		Assert.Equal ("Back to the menu?", EngineHost.Label ("content"));
		Assert.True (Shown ("backToMenu"));
		EngineHost.Click ("noButton");
		Assert.False (Shown ("backToMenu"));
		Assert.False (lane.IsPause ());
		EngineHost.Key (KeyCode.Escape);
		Assert.True (Shown ("backToMenu"));
		EngineHost.Click ("yesButton");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Empty (EngineHost.Exceptions);
	}

	// On the fun and space lanes the computer aims at the pin its pattern table picks for the pins
	// left, matching whole pin numbers (the lane logs its pick): the ball's line, from the start to
	// the rack, ends within the aim's jitter (one unit) of that pin.
	[Theory]
	[InlineData (Manager.CPUMode.HardToWin, new int[0], 1, "BowlingFun")]     // full rack: head pin
	[InlineData (Manager.CPUMode.Challenging, new[] { 7 }, 7, "BowlingFun")]
	[InlineData (Manager.CPUMode.HardToWin, new[] { 10 }, 10, "BowlingFun")]
	[InlineData (Manager.CPUMode.HardToWin, new[] { 1, 6 }, 3, "BowlingFun")] // whole numbers: "10" is not pin 1
	[InlineData (Manager.CPUMode.HardToWin, new[] { 1, 6 }, 3, "BowlingSpace")]
	public void TheComputerAimsAtThePinItsTablePicks (Manager.CPUMode level, int[] standing, int target, string lane)
	{
		Open (lane, ScoreCalc.PlayerMode.CPUMode, level);
		Bowl ();
		Bowl ();
		EngineHost.Wait (2);                                 // the computer's rack is in
		GameObject rack = GameObject.Find ("Pins");
		dynamic set = lane == "BowlingFun" ? rack.GetComponent<BowlingSetFunScript> () : rack.GetComponent<BowlingSetScript> ();
		if (standing.Length > 0)
			for (int pin = 1; pin <= 10; pin++)
				if (System.Array.IndexOf (standing, pin) < 0)
					set.Reduce (pin - 1);                                     // the rack the lane counts
		Assert.True (Shown ("tapToPlayButton"));
		string log = Game.Logged (() => {
			EngineHost.Click ("tapToPlayButton");
			EngineHost.Wait (0.5f);
		});
		if (standing.Length > 0)                             // the pick the lane logs
			Assert.Contains ("Target pin: " + target + System.Environment.NewLine, log);
		Transform ball = GameObject.Find ("Ball(Clone)").transform;
		Vector3 v = ball.rigidbody.velocity;
		Vector3 aim = set.getPinLoc (target);
		float x = ball.position.x + v.x / v.z * (aim.z - ball.position.z);
		Assert.InRange (x, aim.x - 1.1f, aim.x + 1.1f);
		Assert.Empty (EngineHost.Exceptions);
	}

	// The multi results name the one top score, or "No winner" when the top is shared.
	[Theory]
	[InlineData (ScoreCalc.PlayerMode.TwoPlayerMode, new[] { 120, 90 }, "Ann")]
	[InlineData (ScoreCalc.PlayerMode.TwoPlayerMode, new[] { 90, 90 }, "No winner")]
	[InlineData (ScoreCalc.PlayerMode.CPUMode, new[] { 80, 95 }, "CPU")]
	[InlineData (ScoreCalc.PlayerMode.ThreePlayerMode, new[] { 100, 90, 150 }, "Cy")]
	[InlineData (ScoreCalc.PlayerMode.ThreePlayerMode, new[] { 150, 90, 150 }, "No winner")]
	[InlineData (ScoreCalc.PlayerMode.FourPlayerMode, new[] { 10, 20, 30, 40 }, "Dee")]
	[InlineData (ScoreCalc.PlayerMode.FourPlayerMode, new[] { 40, 10, 40, 20 }, "No winner")]
	public void MultiResultsNameTheOneTopScore (ScoreCalc.PlayerMode mode, int[] totals, string winner)
	{
		Game.Start ("MainScreen");
		Manager m = GameObject.Find ("Manager").GetComponent<Manager> ();
		ScoreCalc calc = m.GetScoreCalc ();
		calc.SetPlayerMode (mode);
		calc.SetPlayer1Name ("Ann");
		calc.SetPlayer2Name ("Bob");
		calc.SetPlayer3Name ("Cy");
		calc.SetPlayer4Name ("Dee");
		EngineHost.Load ("BowlingFun");
		EngineHost.Wait (0.1f);
		Player[] players = { calc.GetPlayer1 (), mode == ScoreCalc.PlayerMode.CPUMode ? calc.GetPlayerCPU () : calc.GetPlayer2 (), calc.GetPlayer3 (), calc.GetPlayer4 () };
		for (int i = 0; i < totals.Length; i++)
			players [i].totalScore = totals [i];

		GameControlScript hud = GameObject.Find ("GameControl").GetComponent<GameControlScript> ();
		hud.ShowEndGame ();                                  // what the lane calls after the fireworks
		EngineHost.Wait (0.1f);
		Assert.Equal (winner, EngineHost.Label ("theWinnerName"));
		Assert.Equal ("" + totals [totals.Length - 1], EngineHost.Label ("player" + totals.Length + "_total"));
		Assert.Equal (totals.Length < 4 ? null : "Dee", EngineHost.Label ("player4Text"));
		Assert.True (EngineHost.Click ("menuButton"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Empty (EngineHost.Exceptions);
	}
}
