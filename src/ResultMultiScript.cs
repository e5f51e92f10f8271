/*
 * Fills the multiplayer result screen from the manager's ScoreCalc. Each mode writes names and
 * totals into only the rows it uses, hides the unused rows, and names a winner only if one total
 * is strictly above every other; any tie for the top gives No winner. In SingleMode no branch
 * matches, so the rows keep their scene values. The replay and menu buttons only show the loading
 * label and load a scene, so they work even if setupDetails was never called.
 */
using UnityEngine;

public class ResultMultiScript : MonoBehaviour
{
	
	public GameObject replayButton;
	public GameObject menuButton;
	public GameObject loadingLabel;
	
	public UILabel player1Text;
	public UILabel player2Text;
	public UILabel player3Text;
	public UILabel player4Text;
	
	public UILabel player1_total;
	public UILabel player2_total;
	public UILabel player3_total;
	public UILabel player4_total;
	
	public UILabel theWinnerName;
	
	
	private Manager manager;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(replayButton).onClick += replayButtonPressed;
		UIEventListener.Get(menuButton).onClick += menuButtonPressed;
	}
	
	/// <summary>
	/// Call this once the game is over. The player mode is read from ScoreCalc again for each
	/// branch test, and exactly one branch can match because the mode holds a single value.
	/// </summary>
	public void setupDetails(Manager m)
	{
		manager=m;
		
		ScoreCalc scoreCalc=manager.GetScoreCalc();
		
		// Starts as a single space; if no branch below matches, as in SingleMode, the label stays
		// that way.
		theWinnerName.text=" ";
		// Two players: rows 3 and 4 are hidden and only players 1 and 2 are compared.
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.TwoPlayerMode)
		{
			player3Text.enabled=false;
			player3_total.enabled=false;
			
			player4Text.enabled=false;
			player4_total.enabled=false;
			
			player1Text.text=scoreCalc.GetPlayer1Name();
			player2Text.text=scoreCalc.GetPlayer2Name();
			
			ScoreCalc.playerClass p1=scoreCalc.GetPlayer1();
			player1_total.text="          ";
			int p1score=p1.totalScore;
			player1_total.text=""+p1score;
			
			ScoreCalc.playerClass p2=scoreCalc.GetPlayer2();
			player2_total.text="          ";
			int p2score=p2.totalScore;
			player2_total.text=""+p2score;	
	
			// Equal totals give no winner, for example 150 against 150.
			if(p1score>p2score)
			{
				theWinnerName.text=scoreCalc.GetPlayer1Name();
			}
			else if(p1score<p2score)
			{
				theWinnerName.text=scoreCalc.GetPlayer2Name();
			}else
			{
				theWinnerName.text="No winner";
			}
		}
		
		
		// CPU mode reuses row 2 for the CPU player's name and total.
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.CPUMode)
		{
			player3Text.enabled=false;
			player3_total.enabled=false;
			
			player4Text.enabled=false;
			player4_total.enabled=false;
			
			player1Text.text=scoreCalc.GetPlayer1Name();
			player2Text.text=scoreCalc.GetPlayerCPUName();
			
			ScoreCalc.playerClass p1=scoreCalc.GetPlayer1();
			player1_total.text="          ";
			int p1score=p1.totalScore;
			player1_total.text=""+p1score;
			
			ScoreCalc.playerClass p2=scoreCalc.GetPlayerCPU();
			player2_total.text="          ";
			int p2score=p2.totalScore;
			player2_total.text=""+p2score;	
	
			if(p1score>p2score)
			{
				theWinnerName.text=scoreCalc.GetPlayer1Name();
			}
			else if(p1score<p2score)
			{
				theWinnerName.text=scoreCalc.GetPlayerCPUName();
			}else
			{
				theWinnerName.text="No winner";
			}
		}else
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.ThreePlayerMode)
		{
			// Three players: only row 4 is hidden.
			player4Text.enabled=false;
			player4_total.enabled=false;
			
			player1Text.text=scoreCalc.GetPlayer1Name();
			player2Text.text=scoreCalc.GetPlayer2Name();
			player3Text.text=scoreCalc.GetPlayer3Name();
			
			ScoreCalc.playerClass p1=scoreCalc.GetPlayer1();
			player1_total.text="          ";
			int p1score=p1.totalScore;
			player1_total.text=""+p1score;
			
			ScoreCalc.playerClass p2=scoreCalc.GetPlayer2();
			player2_total.text="          ";
			int p2score=p2.totalScore;
			player2_total.text=""+p2score;	
	
			ScoreCalc.playerClass p3=scoreCalc.GetPlayer3();
			player3_total.text="          ";
			int p3score=p3.totalScore;
			player3_total.text=""+p3score;	
	
			// A winner needs a total strictly above both others. With 150, 150 and 120 none of the
			// three conditions holds, so the label reads No winner even though two players share
			// the top score.
			if(p1score>p2score && p1score>p3score)
			{
				theWinnerName.text=scoreCalc.GetPlayer1Name();
			}
			else if(p2score>p1score && p2score>p3score)
			{
				theWinnerName.text=scoreCalc.GetPlayer2Name();
			}
			else if(p3score>p1score && p3score>p2score)
			{
				theWinnerName.text=scoreCalc.GetPlayer3Name();
			}
			else
			{
				theWinnerName.text="No winner";
			}
		}else
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.FourPlayerMode)
		{
			// Four players use every row, so nothing is disabled.
			player1Text.text=scoreCalc.GetPlayer1Name();
			player2Text.text=scoreCalc.GetPlayer2Name();
			player3Text.text=scoreCalc.GetPlayer3Name();
			player4Text.text=scoreCalc.GetPlayer4Name();
			
			ScoreCalc.playerClass p1=scoreCalc.GetPlayer1();
			player1_total.text="          ";
			int p1score=p1.totalScore;
			player1_total.text=""+p1score;
			
			ScoreCalc.playerClass p2=scoreCalc.GetPlayer2();
			player2_total.text="          ";
			int p2score=p2.totalScore;
			player2_total.text=""+p2score;	
	
			ScoreCalc.playerClass p3=scoreCalc.GetPlayer3();
			player3_total.text="          ";
			int p3score=p3.totalScore;
			player3_total.text=""+p3score;	
	
			ScoreCalc.playerClass p4=scoreCalc.GetPlayer4();
			player4_total.text="          ";
			int p4score=p4.totalScore;
			player4_total.text=""+p4score;	
	
			// The same strict rule applies across four totals. For example 120, 180, 180 and 90
			// give No winner, because the two 180s tie for the top.
			if(p1score>p2score && p1score>p3score && p1score>p4score)
			{
				theWinnerName.text=scoreCalc.GetPlayer1Name();
			}
			else
	
			if(p2score>p1score && p2score>p3score && p2score>p4score)
			{
				theWinnerName.text=scoreCalc.GetPlayer2Name();
			}
			else
	
			if(p3score>p1score && p3score>p2score && p3score>p4score)
			{
				theWinnerName.text=scoreCalc.GetPlayer3Name();
			}
			else
	
			if(p4score>p1score && p4score>p2score && p4score>p3score)
			{
				theWinnerName.text=scoreCalc.GetPlayer4Name();
			}
			else
			{
				theWinnerName.text="No winner";
			}
		}
	}
	
	void replayButtonPressed(GameObject go)
	{
		Debug.Log("replayButtonPressed");
		// The loading label is shown first, and then the scene that is currently loaded is loaded
		// again.
		loadingLabel.active=true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void menuButtonPressed(GameObject go)
	{
		Debug.Log("menuButtonPressed");
		// Returns to the scene named MainMenu.
		loadingLabel.active=true;
		Application.LoadLevel("MainMenu");
	}
}
