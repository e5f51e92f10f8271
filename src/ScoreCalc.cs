/*
 * Keeps bowling state for one to four players, or one player against a CPU. It scores each ball as
 * it is reported and chooses whose turn comes next. SetManager comes first, then the mode and
 * names, then SetupPlayer builds fresh seat records for the mode, and Reset puts the turn on
 * player 1. CalResult takes the pins left standing after each ball and updates the frame array,
 * counters and the needNewFrame and isEndGame flags. GetNextPlayer reads those flags to rotate
 * seats, and IsAllEnd reports when every seat in the mode has finished.
 */
using UnityEngine;

public class ScoreCalc {
	
	/// <summary>
	/// One frame's record: scores holds the frame total once it can be worked out (it starts at
	/// -1), and firstBall and secondBall hold the pins knocked down by each ball.
	/// </summary>
	public struct score_struct {
		public int scores;
		public bool isStrike;
		public bool isSpare;
		public int firstBall;
		public int secondBall;
	};
	
	/// <summary>
	/// Mutable state for one seat. frameNumber indexes Scores, isFirstBall tells CalResult which
	/// ball of the frame is being reported, and needNewFrame tells NextSeat that the seat's frame
	/// is done.
	/// </summary>
	public class playerClass {
		public string playerName;
		public score_struct[] Scores;
		public int frameNumber;
		public bool isEndGame;
		public bool isSpare;		// If not strike, it may be Spare or Open frame
		public bool isFirstBall;	// we have two balls per frame
		public bool needNewFrame;	// we have two balls per frame
		public bool isGutter;		// If we missed all balls
		public int totalScore;
		public int totalStrike;
		public int totalSpare;
		public int totalGutterBall;
		/// <summary>
		/// Standing pins before the ball now being scored; it is reset to a full rack of 10
		/// whenever a frame closes.
		/// </summary>
		public int prev_pinLeft;
		public int pin_fallen;
	}
	
	/// <summary>
	/// currentPlayerName holds a seat key, one of the PLAYER_ constants, not a display name.
	/// </summary>
	public struct switchplayerClass {
		public string currentPlayerName;
		public bool isAllEnd;
	};	

	/* Here we declare player stucture!! */
	private const string PLAYER_1 = "player_1";
	private const string PLAYER_2 = "player_2";
	private const string PLAYER_3 = "player_3";
	private const string PLAYER_4 = "player_4";
	private const string PLAYER_CPU = "player_cpu";

	// These are default names, which may changed.
	private string player_1_name = "Player 1";
	private string player_2_name = "Player 2";
	private string player_3_name = "Player 3";
	private string player_4_name = "Player 4";

	private playerClass player_cpu;
	private playerClass player_1;
	private playerClass player_2;
	private playerClass player_3;
	private playerClass player_4;
	private playerClass currentPlayer;
	/// <summary>
	/// Members number from 1, so an unset playerMode is 0 and matches no member; IsAllEnd then
	/// returns false and NextSeat returns player_1.
	/// </summary>
	public enum PlayerMode {
		SingleMode = 1, TwoPlayerMode, CPUMode, ThreePlayerMode, FourPlayerMode};
	private PlayerMode playerMode;
	private Manager manager;
		
	switchplayerClass playerSwitcher;
	
	/// <summary>
	/// SetManager must be called before SetPlayerMode or SetPlayer1Name to SetPlayer4Name, since
	/// those call manager directly.
	/// </summary>
	public ScoreCalc()
	{
		
	}
	
	/// <summary>
	/// Clears only the all-ended flag; Reset also puts the turn back on player 1.
	/// </summary>
	public void initialize() {
		playerSwitcher.isAllEnd = false;
	}
	
	// Reset all GameParam things
	public void Reset() {
		initialize();
		playerSwitcher.currentPlayerName = PLAYER_1;
	}
	
	public string GetSwitchPlayerName() {
		return playerSwitcher.currentPlayerName;
	}
	
	/// <summary>
	/// Maps the current seat key to that seat's display name. Single mode always reports player 1,
	/// and an unknown key falls back to player 1.
	/// </summary>
	public string GetPromptPlayer() {
		if(playerMode == PlayerMode.SingleMode)
			return player_1.playerName;
		if(playerSwitcher.currentPlayerName == PLAYER_1)
			return player_1.playerName;
		if (playerSwitcher.currentPlayerName == PLAYER_CPU)
			return player_cpu.playerName;
		if(playerSwitcher.currentPlayerName == PLAYER_2)
			return player_2.playerName;
		if(playerSwitcher.currentPlayerName == PLAYER_3)
			return player_3.playerName;
		if(playerSwitcher.currentPlayerName == PLAYER_4)
			return player_4.playerName;
		return player_1.playerName;
	}
	
	public void SetManager(Manager m) {
		manager = m;
	}

	public void SetPlayerMode(PlayerMode mode) {
		playerMode = mode;
		manager.SavePlayerMode();
	}
	
	public PlayerMode GetPlayerMode() {
		return playerMode;
	}
	
	/// <summary>
	/// Builds a fresh seat with 12 frame slots: ten frames plus bonus indices 10 and 11, which
	/// CalResult uses after a strike or spare late in the game. prev_pinLeft starts at a full rack
	/// of 10.
	/// </summary>
	private playerClass initPlayer(string playerName) {
	    var p = new playerClass();
	    p.playerName = playerName;
	    p.Scores = new score_struct[12];
		for(int i = 0; i < 12; i++) {
			p.Scores[i].scores = -1;
			p.Scores[i].isStrike = false;
			p.Scores[i].isSpare = false;
			p.Scores[i].firstBall = 0;
			p.Scores[i].secondBall = 0;
		}
		p.isEndGame = false;
		p.frameNumber = 0;
		p.isFirstBall = true;
		p.isSpare = false;
		p.needNewFrame = false;
		p.isGutter = false;
		p.prev_pinLeft = 10;
		return p;
	}

	public void SetPlayer1Name(string name) {
		player_1_name = name;
		manager.SavePlayerNames();
	}
	public void SetPlayer2Name(string name) {
		player_2_name = name;
		manager.SavePlayerNames();
	}
	public void SetPlayer3Name(string name) {
		player_3_name = name;
		manager.SavePlayerNames();
	}
	public void SetPlayer4Name(string name) {
		player_4_name = name;
		manager.SavePlayerNames();
	}
	
	public string GetPlayer1Name() {
		return player_1_name;
	}
	
	public string GetPlayer2Name() {
		return player_2_name;
	}
	
	public string GetPlayer3Name() {
		return player_3_name;
	}
	
	public string GetPlayer4Name() {
		return player_4_name ;
	}
	public string GetPlayerCPUName() {
		return "CPU";
	}
	
	// Just a function to test scoring system
	private void testPlayers(playerClass player, int pts) {
		// Fills frames 0 to 7 with i + pts, marks frames 8 and 9 as strikes worth 20 each, and
		// leaves the seat at frame 10.
		for(int i = 0; i < 8; i++) {
			player.Scores[i].scores = i + pts;
		}
		player.Scores[8].isStrike = true;
		player.Scores[8].scores = 20;
		player.Scores[9].isStrike = true;
		player.Scores[9].scores = 20;
		player.frameNumber = 10;
		player.needNewFrame = false;
		player.totalSpare = 0;
		player.totalStrike = 0;
		player.totalGutterBall = 10;
	}

	/// <summary>
	/// Creates only the seats the mode uses, with the names set at that moment, so names must be
	/// set before this call. Seats outside the mode keep their earlier objects or stay null. Single
	/// mode leaves the seat key unchanged.
	/// </summary>
	public void SetupPlayer() {
		if(playerMode == PlayerMode.SingleMode) {
			player_1 = initPlayer(GetPlayer1Name());
		}
		else if(playerMode == PlayerMode.CPUMode) {
			player_1 = initPlayer(GetPlayer1Name());
			player_cpu = initPlayer(GetPlayerCPUName());
			playerSwitcher.currentPlayerName = PLAYER_1;
		}
		else if(playerMode == PlayerMode.TwoPlayerMode) {
			player_1 = initPlayer(GetPlayer1Name());
			player_2 = initPlayer(GetPlayer2Name());
			playerSwitcher.currentPlayerName = PLAYER_1;
		}
		else if(playerMode == PlayerMode.ThreePlayerMode) {
			player_1 = initPlayer(GetPlayer1Name());
			player_2 = initPlayer(GetPlayer2Name());
			player_3 = initPlayer(GetPlayer3Name());
			playerSwitcher.currentPlayerName = PLAYER_1;
		}
		else if(playerMode == PlayerMode.FourPlayerMode) {
			player_1 = initPlayer(GetPlayer1Name());
			player_2 = initPlayer(GetPlayer2Name());
			player_3 = initPlayer(GetPlayer3Name());
			player_4 = initPlayer(GetPlayer4Name());
			playerSwitcher.currentPlayerName = PLAYER_1;
		}
	}

	public playerClass GetPlayer1() {
		return player_1;
	}
	
	public playerClass GetPlayer2() {
		return player_2;
	}
	
	public playerClass GetPlayer3() {
		return player_3;
	}
	
	public playerClass GetPlayer4() {
		return player_4;
	}
	
	public playerClass GetPlayerCPU() {
		return player_cpu;
	}

	/// <summary>
	/// Takes a seat from NextSeat. While that seat has finished and some seat has not, it asks
	/// again, at most four more times, so a finished player's turn is passed on.
	/// </summary>
	public playerClass GetNextPlayer() {
		playerClass next = NextSeat();
		for(int i = 0; i < 4 && next.isEndGame && !IsAllEnd(); i++)
			next = NextSeat();	// a finished seat passes the turn on
		return next;
	}

	/// <summary>
	/// A seat changes only when the current seat's needNewFrame is set. Otherwise no branch
	/// returns, and the method ends with player_1 and the seat key unchanged.
	/// </summary>
	private playerClass NextSeat() {
		if(playerMode == PlayerMode.SingleMode)
			return player_1;
		if(playerMode == PlayerMode.CPUMode) {
			if(playerSwitcher.currentPlayerName == PLAYER_1) {
				// Player 1's frame is done: the turn goes to the CPU unless the CPU has finished,
				// in which case player 1 keeps bowling.
				if(player_1.needNewFrame) {
					if(!player_cpu.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_CPU;
						return player_cpu;
					}
					playerSwitcher.currentPlayerName = PLAYER_1;
					return player_1;
				}
			} else if(playerSwitcher.currentPlayerName == PLAYER_CPU) {
				if(player_cpu.needNewFrame) {
					if(!player_1.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_1;
						return player_1;
					}
					playerSwitcher.currentPlayerName = PLAYER_CPU;
					return player_cpu;
				}
			}
		} else if(playerMode == PlayerMode.TwoPlayerMode) {
			if(playerSwitcher.currentPlayerName == PLAYER_1) {
				if(player_1.needNewFrame) {
					if(!player_2.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_2;
						return player_2;
					}
					playerSwitcher.currentPlayerName = PLAYER_1;
					return player_1;
				}
			} else if(playerSwitcher.currentPlayerName == PLAYER_2) {
				if(player_2.needNewFrame) {
					if(!player_1.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_1;
						return player_1;
					}
					playerSwitcher.currentPlayerName = PLAYER_2;
					return player_2;
				}
			}
		} else if(playerMode == PlayerMode.ThreePlayerMode) {
			if(playerSwitcher.currentPlayerName == PLAYER_1) {
				if(player_1.needNewFrame) {
					if(!player_2.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_2;
						return player_2;
					}
					// When player 2 has finished, player 3 is picked here; GetNextPlayer passes the
					// turn on if player 3 has finished too.
					playerSwitcher.currentPlayerName = PLAYER_3;
					return player_3;
				}
			} else if(playerSwitcher.currentPlayerName == PLAYER_2) {
				if(player_2.needNewFrame) {
					if(!player_3.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_3;
						return player_3;
					}
					playerSwitcher.currentPlayerName = PLAYER_1;
					return player_1;
				}
			} else if(playerSwitcher.currentPlayerName == PLAYER_3) {
				if(player_3.needNewFrame) {
					if(!player_1.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_1;
						return player_1;
					}
					playerSwitcher.currentPlayerName = PLAYER_2;
					return player_2;
				}
			}
		} else if(playerMode == PlayerMode.FourPlayerMode) {
			// The next unfinished seat is taken in order 2 then 3. If both have finished, player 4
			// is picked without a check, and GetNextPlayer moves on if player 4 has ended too.
			if(playerSwitcher.currentPlayerName == PLAYER_1) {
				if(player_1.needNewFrame) {
					if(!player_2.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_2;
						return player_2;
					}
					if(!player_3.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_3;
						return player_3;
					}
					playerSwitcher.currentPlayerName = PLAYER_4;
					return player_4;
				}
			} else if(playerSwitcher.currentPlayerName == PLAYER_2) {
				if(player_2.needNewFrame) {
					if(!player_3.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_3;
						return player_3;
					}
					if(!player_4.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_4;
						return player_4;
					}
					playerSwitcher.currentPlayerName = PLAYER_1;
					return player_1;
				}
			} else if(playerSwitcher.currentPlayerName == PLAYER_3) {
				if(player_3.needNewFrame) {
					if(!player_4.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_4;
						return player_4;
					}
					if(!player_1.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_1;
						return player_1;
					}
					playerSwitcher.currentPlayerName = PLAYER_2;
					return player_2;
				}
			} else if(playerSwitcher.currentPlayerName == PLAYER_4) {
				if(player_4.needNewFrame) {
					if(!player_1.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_1;
						return player_1;
					}
					if(!player_2.isEndGame) {
						playerSwitcher.currentPlayerName = PLAYER_2;
						return player_2;
					}
					playerSwitcher.currentPlayerName = PLAYER_3;
					return player_3;
				}
			}
		}
		// Reached when the current seat has not finished its frame, or when the mode or key
		// matches no branch.
		return player_1;
	}

	// Calc score after the first player hit.
	public void CalResult(playerClass player, int pinLeft, out int pin_fallen, out string otherStrikeName) {
		// isGutter describes only the ball being scored now, so it is cleared first.
		player.isGutter = false;
		otherStrikeName = string.Empty;
		// No pin fell if the standing count is unchanged. prev_pinLeft is then forced to 0, so the
		// subtraction below goes negative and is clamped. Example: a full rack of 10 with 10 left
		// counts a gutter, and 0 - 10 = -10 becomes 0.
		if(player.prev_pinLeft != 0 && player.prev_pinLeft == pinLeft) {
			// If no score, ex first ball A : remaining Pins 10, A: 10 (because no pins was fallen)
			player.totalGutterBall += 1;
			Debug.Log ("GutterBall " + player.totalGutterBall);
			player.isGutter = true;
			player.prev_pinLeft = 0;
		}
		
		pin_fallen = player.prev_pinLeft - pinLeft;
		if(pin_fallen < 0)
			pin_fallen = 0;
		
		// Stores the standing pins so the next ball of this frame is measured against them.
		player.prev_pinLeft = pinLeft;
		// A strike is ten down on the first ball. The strike frame's own score is not set here;
		// later balls fill it in through the frame-1 and frame-2 checks.
		if (player.isFirstBall && pinLeft == 0)
        {
			// Strike occurs!!
			player.Scores[player.frameNumber].isStrike = true;
			player.totalStrike++;
			player.isFirstBall = true;
			
			// Double Strike Confirmed!!
			if(player.frameNumber-1 >= 0 && player.Scores[player.frameNumber-1].isStrike)
				otherStrikeName = "Double";
			// 3 Strike in a row
			if(player.frameNumber-1 >= 0 && player.Scores[player.frameNumber-1].isStrike 
				&& player.frameNumber-2 >= 0 && player.Scores[player.frameNumber-2].isStrike)
				otherStrikeName = "Turkey";
			// 4 strikes in row!!
			if(player.frameNumber-1 >= 0 && player.Scores[player.frameNumber-1].isStrike 
				&& player.frameNumber-2 >= 0 && player.Scores[player.frameNumber-2].isStrike
				&& player.frameNumber-3 >= 0 && player.Scores[player.frameNumber-3].isStrike)
				otherStrikeName = "Excellent";

			// A spare in the previous frame followed by this strike scores 10 + 10. At bonus index
			// 10, that was the tenth frame's single bonus ball, so the game ends.
			if(player.frameNumber-1 >= 0 && player.Scores[player.frameNumber-1].isSpare) {
				player.Scores[player.frameNumber-1].scores = 20;    // Last frame had a spare, and this frame is strike.
				if(player.frameNumber == 10)    // Make the score with the 11 frame.
					player.isEndGame = true;
			}
			// When the two frames before were strikes, frame-2 gets 30. At index 11 this was the
			// last bonus ball, so the game ends and needNewFrame is set so the turn can pass.
			if(player.frameNumber-2 >= 0 && player.Scores[player.frameNumber-2].isStrike
				&& player.Scores[player.frameNumber-1].isStrike) {
				player.Scores[player.frameNumber-2].scores = 30; // Add scores to frame - 2
				if(player.frameNumber==11) {
					player.isEndGame = true;		// turkey between frame 9-11
					player.needNewFrame = true;		// in frame 9 turkey, we don't need frame 10.
				}
			}
			// After a strike the game moves to the next frame unless it has ended; once ended,
			// frameNumber stays where it is.
			if(!player.isEndGame)
				player.frameNumber++;
			if(!player.isEndGame)
				player.needNewFrame = true;			// Need new frame if last hit was a Strike	
			player.isSpare = false;
		}
		else if(player.isFirstBall) {				// We use this for second time calling of this function
			player.Scores[player.frameNumber].firstBall = (10 - pinLeft);
			player.isFirstBall = false;
			// This ball completes a spare in the previous frame as 10 + firstBall, for example 17.
			// At index 10 it was the bonus ball, so the game ends.
			if(player.frameNumber-1 >= 0 && player.Scores[player.frameNumber-1].isSpare) {
				player.Scores[player.frameNumber-1].scores = 10 + player.Scores[player.frameNumber].firstBall;
				if(player.frameNumber == 10)  			// Make the score with the 11 frame.
					player.isEndGame = true;
			}
			// When the two frames before were strikes, frame-2 gets 20 + firstBall; at index 11
			// this ends the game.
			if(player.frameNumber-2 >= 0 && player.Scores[player.frameNumber-2].isStrike
				&& player.Scores[player.frameNumber-1].isStrike) {
				player.Scores[player.frameNumber-2].scores = 20 + player.Scores[player.frameNumber].firstBall; // Add scores to frame - 2
				if(player.frameNumber==11)
					player.isEndGame = true;
			}
			// The frame goes on to a second ball unless the game ended on this bonus ball.
			if(!player.isEndGame)
				player.needNewFrame = false;
			else 
				player.needNewFrame = true;
		} else {
			// This is the second ball, and the next report will be a first ball again.
			player.isFirstBall = true;
			// player is free to bowl inside the last two frames even if he got spare!!
			if (pinLeft == 0) {
				// Spare has occurred!   
				player.Scores[player.frameNumber].isSpare = true;
				player.totalSpare++;
				// A spare frame records secondBall, but its own score waits for the next first
				// ball.
				player.Scores[player.frameNumber].secondBall = (10 - player.Scores[player.frameNumber].firstBall);
				// A strike in the previous frame is completed as 10 + 10 by this spare.
				if(player.frameNumber-1 >= 0 && player.Scores[player.frameNumber-1].isStrike) {
					player.Scores[player.frameNumber-1].scores = 20; // Add scores to frame - 1
				}
				player.isSpare = true;
                // A spare at index 10 ends the game. Anywhere else the next frame starts, so a
                // spare in index 9 leads to bonus frame 10.
                if (player.frameNumber == 10)
                {
                    player.isEndGame = true;  // give a chance to play 11 frame
					player.needNewFrame = true;
				} else {
					player.frameNumber++;
				}
            }
			else {
				// In an open frame, for example, firstBall 7 with 1 pin left gives secondBall 10 -
				// 1 - 7 = 2 and a frame score of 9.
				player.Scores[player.frameNumber].secondBall = (10 - pinLeft - player.Scores[player.frameNumber].firstBall);
				player.Scores[player.frameNumber].scores = player.Scores[player.frameNumber].firstBall + player.Scores[player.frameNumber].secondBall; 			//Here is the scoring system
				// A strike in the previous frame gets 10 plus both balls of this frame.
				if(player.frameNumber-1 >= 0 && player.Scores[player.frameNumber-1].isStrike)
					player.Scores[player.frameNumber-1].scores = 10 + player.Scores[player.frameNumber].scores; // Add scores to frame - 1
				// Index 10 after a strike in index 9 is the two-ball bonus, so the game ends. An
				// open tenth frame (index 9) also ends the game and leaves isFirstBall false. Any
				// other frame advances.
				if(player.frameNumber==10 && player.Scores[player.frameNumber-1].isStrike) { // Make the score with the 11 frame.
					player.isEndGame = true;
				} else if(player.frameNumber==9) {
					player.isEndGame = true;
					player.isFirstBall = false;
				} else {
					player.frameNumber++;
				}
            }
			// The second ball always closes the frame for turn rotation.
			player.needNewFrame = true;
		}
        
        // A closed frame resets the rack to 10, so the next ball's gutter test and pin_fallen
        // start from a full rack.
        if (player.needNewFrame)
            player.prev_pinLeft = 10;
        Debug.Log("player.needNewFrame : " + player.needNewFrame);
	}
	
	/// <summary>
	/// Adds frames 0 to toFrame inclusive exactly as stored, so frames not yet scored add their -1.
	/// toFrame must be below 12.
	/// </summary>
	public int SumScores(playerClass player, int toFrame) {
		int s = 0;
		for(int i = 0; i <= toFrame; i++) {
			s += player.Scores[i].scores;
		}
		return s;
	}
	
	/// <summary>
	/// Returns true only when every seat the mode uses has ended; a mode matching no branch returns
	/// false.
	/// </summary>
	public bool IsAllEnd() {
		if(playerMode == PlayerMode.SingleMode)
			return player_1.isEndGame;
		if(playerMode == PlayerMode.CPUMode) 
			return player_1.isEndGame && player_cpu.isEndGame;
		if(playerMode == PlayerMode.TwoPlayerMode)
			return player_1.isEndGame && player_2.isEndGame;
		if(playerMode == PlayerMode.ThreePlayerMode)
			return player_1.isEndGame && player_2.isEndGame 
					&& player_3.isEndGame;
		if(playerMode == PlayerMode.FourPlayerMode)
			return player_1.isEndGame && player_2.isEndGame 
					&& player_3.isEndGame && player_4.isEndGame;
		return false;
	}
}
