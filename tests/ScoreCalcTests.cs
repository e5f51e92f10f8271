// The scoring rules the lanes rest on, through the game's own ScoreCalc held by its Manager.
// pinsLeft is what the lane counts after each ball: the pins still standing.
using System.Collections.Generic;
using Xunit;
using Player = ScoreCalc.playerClass;

public class ScoreCalcTests
{
	static ScoreCalc Calc (ScoreCalc.PlayerMode mode)
	{
		ScoreCalc calc = Game.NewManager ().GetScoreCalc ();
		calc.SetPlayerMode (mode);
		calc.SetupPlayer ();
		calc.Reset ();
		return calc;
	}

	static string Ball (ScoreCalc calc, Player p, int pinsLeft)
	{
		int fallen;
		string name;
		calc.CalResult (p, pinsLeft, out fallen, out name);
		return name;
	}

	static ScoreCalc Single (out Player p)
	{
		ScoreCalc calc = Calc (ScoreCalc.PlayerMode.SingleMode);
		p = calc.GetNextPlayer ();
		return calc;
	}

	[Fact]
	public void OpenFrameScoresItsPinsAndUnscoredFramesCountMinusOne ()
	{
		Player p;
		ScoreCalc calc = Single (out p);
		int fallen;
		string name;
		calc.CalResult (p, 3, out fallen, out name);
		Assert.Equal (7, fallen);
		Assert.False (p.needNewFrame);
		calc.CalResult (p, 1, out fallen, out name);
		Assert.Equal (2, fallen);
		Assert.Equal ("", name);
		Assert.Equal (9, p.Scores [0].scores);
		Assert.Equal (1, p.frameNumber);
		Assert.True (p.needNewFrame);
		Assert.Equal (9, calc.SumScores (p, 0));
		Assert.Equal (7, calc.SumScores (p, 2)); // frames 1 and 2 are still -1
	}

	// The first frame waits (-1) for its bonus, then takes it.
	[Theory]
	[InlineData (new[] { 6, 0, 3 }, 17)]    // spare, then 7
	[InlineData (new[] { 6, 0, 0 }, 20)]    // spare, then strike
	[InlineData (new[] { 0, 3, 1 }, 19)]    // strike, then 7 and 2
	[InlineData (new[] { 0, 4, 0 }, 20)]    // strike, then spare
	[InlineData (new[] { 0, 0, 3 }, 27)]    // two strikes, then 7
	public void BonusBallsFillInTheFrame (int[] balls, int firstFrame)
	{
		Player p;
		ScoreCalc calc = Single (out p);
		for (int i = 0; i < balls.Length; i++) {
			Assert.Equal (-1, p.Scores [0].scores);
			Ball (calc, p, balls [i]);
		}
		Assert.Equal (firstFrame, p.Scores [0].scores);
	}

	[Fact]
	public void StrikesInARowAreNamed ()
	{
		Player p;
		ScoreCalc calc = Single (out p);
		var names = new List<string> ();
		for (int i = 0; i < 5; i++)
			names.Add (Ball (calc, p, 0));
		Assert.Equal (new[] { "", "Double", "Turkey", "Excellent", "Excellent" }, names);
		Assert.Equal (90, calc.SumScores (p, 2));
		Assert.Equal (5, p.frameNumber);
	}

	[Fact]
	public void GutterBallsCountBallsThatKnockNothingDown ()
	{
		Player p;
		ScoreCalc calc = Single (out p);
		int fallen;
		string name;
		calc.CalResult (p, 10, out fallen, out name);
		Assert.True (p.isGutter);
		calc.CalResult (p, 10, out fallen, out name);
		Assert.Equal (0, fallen);
		Assert.Equal (0, p.Scores [0].scores);
		Assert.Equal (2, p.totalGutterBall);
		calc.CalResult (p, 4, out fallen, out name); // frame 2: six down
		Assert.False (p.isGutter);
		calc.CalResult (p, 4, out fallen, out name); // second ball misses
		Assert.Equal (0, fallen);
		Assert.Equal (3, p.totalGutterBall);
		Assert.Equal (6, p.Scores [1].scores);
	}

	// Nine open frames of 9, then the tenth: the game ends exactly at its last ball.
	[Theory]
	[InlineData (new[] { 3, 1 }, 90)]       // open tenth ends it
	[InlineData (new[] { 3, 0, 4 }, 97)]    // spare: one more ball
	[InlineData (new[] { 0, 3, 1 }, 100)]   // strike: two more balls
	[InlineData (new[] { 0, 0, 0 }, 111)]   // strike, strike, strike
	public void TenthFrameGivesItsBonusBallsThenEnds (int[] tenth, int total)
	{
		Player p;
		ScoreCalc calc = Single (out p);
		for (int f = 0; f < 9; f++) {
			Ball (calc, p, 3);
			Ball (calc, p, 1);
		}
		Assert.Equal (9, p.frameNumber);
		foreach (int left in tenth) {
			Assert.False (calc.IsAllEnd ());
			Ball (calc, p, left);
		}
		Assert.True (p.isEndGame);
		Assert.True (calc.IsAllEnd ());
		Assert.Equal (total, calc.SumScores (p, 9));
	}

	[Fact]
	public void TurnsPassInSeatOrderSkippingFinishedPlayers ()
	{
		ScoreCalc calc = Calc (ScoreCalc.PlayerMode.FourPlayerMode);
		Player p1 = calc.GetPlayer1 (), p2 = calc.GetPlayer2 (), p3 = calc.GetPlayer3 (), p4 = calc.GetPlayer4 ();
		Assert.Same (p1, calc.GetNextPlayer ());
		Ball (calc, p1, 3);
		Assert.Same (p1, calc.GetNextPlayer ()); // mid-frame: same player
		Ball (calc, p1, 1);
		Assert.Same (p2, calc.GetNextPlayer ());
		Ball (calc, p2, 0);                      // a strike ends the turn too
		Assert.Same (p3, calc.GetNextPlayer ());
		Ball (calc, p3, 0);
		p4.isEndGame = true;
		Assert.Same (p1, calc.GetNextPlayer ()); // p4 is done: back to p1
		Assert.Equal ("Player 1", calc.GetPromptPlayer ());
		Ball (calc, p1, 0);
		p2.isEndGame = true;
		Assert.Same (p3, calc.GetNextPlayer ());
		Assert.Equal ("Player 3", calc.GetPromptPlayer ());
	}

	// A finished player is skipped: when the one still playing (bonus balls after a strike in the
	// tenth) ends a turn and every other seat has finished, the turn comes back to that player.
	[Theory]
	[InlineData (ScoreCalc.PlayerMode.ThreePlayerMode)]
	[InlineData (ScoreCalc.PlayerMode.FourPlayerMode)]
	public void TurnsSkipEveryFinishedPlayer (ScoreCalc.PlayerMode mode)
	{
		ScoreCalc calc = Calc (mode);
		Player[] seats = mode == ScoreCalc.PlayerMode.ThreePlayerMode
			? new[] { calc.GetPlayer1 (), calc.GetPlayer2 (), calc.GetPlayer3 () }
			: new[] { calc.GetPlayer1 (), calc.GetPlayer2 (), calc.GetPlayer3 (), calc.GetPlayer4 () };
		int fallen;
		string name;
		Player turn = calc.GetNextPlayer ();
		for (int frame = 0; frame < 10; frame++)
			foreach (Player p in seats) {
				Assert.Same (p, turn);
				bool strike = p == seats [0] && frame == 9;
				calc.CalResult (p, strike ? 0 : 3, out fallen, out name);
				if (!strike)
					calc.CalResult (p, 1, out fallen, out name);
				turn = calc.GetNextPlayer ();
			}
		Assert.Same (seats [0], turn);                       // the tenth's bonus balls
		calc.CalResult (turn, 0, out fallen, out name);      // first bonus ball: a strike
		Assert.False (calc.IsAllEnd ());
		Assert.Same (seats [0], calc.GetNextPlayer ());
	}

	[Theory]
	[InlineData (ScoreCalc.PlayerMode.SingleMode)]
	[InlineData (ScoreCalc.PlayerMode.CPUMode)]
	[InlineData (ScoreCalc.PlayerMode.TwoPlayerMode)]
	[InlineData (ScoreCalc.PlayerMode.ThreePlayerMode)]
	[InlineData (ScoreCalc.PlayerMode.FourPlayerMode)]
	public void AllEndOnlyWhenEveryPlayerOfTheModeHasEnded (ScoreCalc.PlayerMode mode)
	{
		ScoreCalc calc = Calc (mode);
		var players = new List<Player> ();
		foreach (Player p in new[] { calc.GetPlayer1 (), calc.GetPlayerCPU (), calc.GetPlayer2 (), calc.GetPlayer3 (), calc.GetPlayer4 () })
			if (p != null)
				players.Add (p);
		foreach (Player p in players) {
			Assert.False (calc.IsAllEnd ());
			p.isEndGame = true;
		}
		Assert.True (calc.IsAllEnd ());
	}
}
