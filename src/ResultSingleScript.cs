/*
 * Fills the single-player result screen from player 1's strikes, spares, gutter balls and total,
 * plus the manager's best score for the current level. It then passes the total and the strike
 * count to the manager to submit and save. Both exit buttons use the manager, so setupDetails must
 * run before either one is pressed.
 */
using UnityEngine;

public class ResultSingleScript : MonoBehaviour
{
	
	public GameObject replayButton;
	public GameObject menuButton;
	public GameObject loadingLabel;
	
	public UILabel strikeText;
	public UILabel spareText;
	public UILabel gutterBallText;
	public UILabel totalText;
	public UILabel highestText;
	
	
	private Manager manager;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(replayButton).onClick += replayButtonPressed;
		UIEventListener.Get(menuButton).onClick += menuButtonPressed;
	}
	
	public void setupDetails(Manager m)
	{
		manager=m;
		
		ScoreCalc scoreCalc=manager.GetScoreCalc();
		
		ScoreCalc.playerClass p1=scoreCalc.GetPlayer1();
		
		strikeText.text=""+p1.totalStrike;
		spareText.text=""+p1.totalSpare;
		gutterBallText.text=""+p1.totalGutterBall;
		totalText.text=""+p1.totalScore;
		
		// This is read before the submit and save calls below run.
		highestText.text=""+manager.GetHighestScoreCurrentLevel();
		
		manager.SubmitScore(p1.totalScore);
		
		manager.SubmitAchievement(p1.totalStrike);
		
		manager.SaveBowlingScore(p1.totalScore);
	}
	
	void replayButtonPressed(GameObject go)
	{
		Debug.Log("replayButtonPressed");
		// Both exits ask the manager to show an interstitial before the loading label appears and
		// the next scene loads.
		manager.SetShowInterstitial(true);
		
		loadingLabel.active=true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void menuButtonPressed(GameObject go)
	{
		Debug.Log("menuButtonPressed");
		manager.SetShowInterstitial(true);
		
		loadingLabel.active=true;
		Application.LoadLevel("MainMenu");
		
	}
}
