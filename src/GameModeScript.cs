/*
 * Handles the menu where the player picks single, vs-CPU or two-to-four-player play, enters names
 * and, for the CPU mode, picks a difficulty. Each choice is written straight into the manager's
 * ScoreCalc or the Manager, so setupDetails must supply the manager before any button is used; it
 * also redraws the saved choice by calling the matching button handler. Names reach ScoreCalc only
 * when an input field is submitted, and the Next button then loads the location selection scene.
 */
using UnityEngine;
using System;

public class GameModeScript : MonoBehaviour
{
	public GameObject singleButton;
	public GameObject vsCPUButton;
	public GameObject twoPlayerButton;
	public GameObject threePlayerButton;
	public GameObject fourPlayerButton;
	public GameObject nextButton;
	public GameObject backButton;
	public GameObject loadingLabel;

	public GameObject CPUoptions;
	public ToogleObjectScript CPUeasyButton;
	public ToogleObjectScript CPUchallengingButton;
	public ToogleObjectScript CPUhardToWinButton;

	public GameObject player1Input;
	public GameObject player2Input;
	public GameObject player3Input;
	public GameObject player4Input;
	public GameObject prompt;

	public GameObject markSingle;
	public GameObject markVsCPU;
	public GameObject markTwoPlayer;
	public GameObject markThreePlayer;
	public GameObject markFourPlayer;
	public MainMenuScript mainMenuScript;

	private ScoreCalc scoreCalc;
	private Manager manager;

	/// <summary>
	/// Wires clicks and name submits, then writes the default labels. If setupDetails has already
	/// run, these defaults replace the names it restored.
	/// </summary>
	void Start ()
	{
		UIEventListener.Get (singleButton).onClick += singleButtonPressed;
		UIEventListener.Get (vsCPUButton).onClick += vsCPUButtonPressed;
		UIEventListener.Get (twoPlayerButton).onClick += twoPlayerButtonPressed;
		UIEventListener.Get (threePlayerButton).onClick += threePlayerButtonPressed;
		UIEventListener.Get (fourPlayerButton).onClick += fourPlayerButtonPressed;
		UIEventListener.Get (backButton).onClick += backButtonPressed;
		UIEventListener.Get (nextButton).onClick += nextButtonPressed;

		UIEventListener.Get (CPUeasyButton.gameObject).onClick += CPUeasyButtonPressed;
		UIEventListener.Get (CPUchallengingButton.gameObject).onClick += CPUchallengingButtonPressed;
		UIEventListener.Get (CPUhardToWinButton.gameObject).onClick += CPUhardToWinButtonPressed;

		UIEventListener.Get (player1Input).onSubmit += player1InputSubmited;
		UIEventListener.Get (player2Input).onSubmit += player2InputSubmited;
		UIEventListener.Get (player3Input).onSubmit += player3InputSubmited;
		UIEventListener.Get (player4Input).onSubmit += player4InputSubmited;

		player1Input.GetComponentInChildren<UILabel> ().text = "Player 1";
		player2Input.GetComponentInChildren<UILabel> ().text = "Player 2";
		player3Input.GetComponentInChildren<UILabel> ().text = "Player 3";
		player4Input.GetComponentInChildren<UILabel> ().text = "Player 4";


	}

	/// <summary>
	/// Restores the stored state: the mode handler sets the marks, the inputs and the mode again,
	/// and the saved names are copied into the visible fields. The CPU mode restores no names.
	/// </summary>
	public void setupDetails (Manager m)
	{
		manager = m;
		scoreCalc = manager.GetScoreCalc ();
		showCPUOptions (false);

		if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode) {
			singleButtonPressed (null);
			player1Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer1Name ();
		} else if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.CPUMode) {
			vsCPUButtonPressed (null);
		} else if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.TwoPlayerMode) {
			twoPlayerButtonPressed (null);
			player1Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer1Name ();
			player2Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer2Name ();
		} else if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.ThreePlayerMode) {
			threePlayerButtonPressed (null);
			player1Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer1Name ();
			player2Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer2Name ();
			player3Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer3Name ();
		} else if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.FourPlayerMode) {
			fourPlayerButtonPressed (null);
			player1Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer1Name ();
			player2Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer2Name ();
			player3Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer3Name ();
			player4Input.GetComponentInChildren<UILabel> ().text = scoreCalc.GetPlayer4Name ();
		} 
	}

	/// <summary>
	/// Clears every mode mark, so exactly one mark shows after each mode handler.
	/// </summary>
	void hideAllMark ()
	{
		markSingle.active = false;
		markVsCPU.active = false;
		markTwoPlayer.active = false;
		markThreePlayer.active = false;
		markFourPlayer.active = false;
	}

	private void backButtonPressed (GameObject go)
	{
		Debug.Log ("backButtonPressed");
		mainMenuScript.backFromGameMode ();
	}

	/// <summary>
	/// Shows the loading label, then loads the SelectLocation scene; mode, names and difficulty are
	/// already stored by then.
	/// </summary>
	private void nextButtonPressed (GameObject go)
	{
		Debug.Log ("nextButtonPressed");
		loadingLabel.active = true;
		Application.LoadLevel ("SelectLocation");
	}

	/// <summary>
	/// Reads the label text, drops one trailing "|" and falls back to "P1" when nothing is left:
	/// "Ann|" becomes "Ann", and "|" becomes "P1".
	/// </summary>
	private void player1InputSubmited (GameObject go)
	{
		Debug.Log ("player1InputSubmited");
		string s = player1Input.GetComponentInChildren<UILabel> ().text;
		if (s.EndsWith ("|")) {
			s = s.Substring (0, s.Length - 1);
		}
		if (s.Length == 0) {
			s = "P1";
		}

		scoreCalc.SetPlayer1Name (s);
	}

	/// <summary>
	/// Same rules as player 1, with "P2" as the fallback; players 3 and 4 follow with "P3" and
	/// "P4".
	/// </summary>
	private void player2InputSubmited (GameObject go)
	{
		Debug.Log ("player2InputSubmited");
		string s = player2Input.GetComponentInChildren<UILabel> ().text;
		if (s.EndsWith ("|")) {
			s = s.Substring (0, s.Length - 1);
		}
		if (s.Length == 0) {
			s = "P2";
		}
		
		scoreCalc.SetPlayer2Name (s);
	}

	private void player3InputSubmited (GameObject go)
	{
		Debug.Log ("player3InputSubmited");
		string s = player3Input.GetComponentInChildren<UILabel> ().text;
		if (s.EndsWith ("|")) {
			s = s.Substring (0, s.Length - 1);
		}
		if (s.Length == 0) {
			s = "P3";
		}
		scoreCalc.SetPlayer3Name (s);
	}

	private void player4InputSubmited (GameObject go)
	{
		Debug.Log ("player4InputSubmited");
		string s = player4Input.GetComponentInChildren<UILabel> ().text;
		if (s.EndsWith ("|")) {
			s = s.Substring (0, s.Length - 1);
		}
		if (s.Length == 0) {
			s = "P4";
		}
		scoreCalc.SetPlayer4Name (s);
	}
	
	/// <summary>
	/// Each mode handler hides the CPU options, marks its own button, turns on the first N name
	/// inputs and turns off the rest, then stores the mode.
	/// </summary>
	private void fourPlayerButtonPressed (GameObject go)
	{
		Debug.Log ("fourPlayerButtonPressed");
		showCPUOptions (false);
		hideAllMark();
		markFourPlayer.active = true;
		player1Input.SetActiveRecursively (true);
		player2Input.SetActiveRecursively (true);
		player3Input.SetActiveRecursively (true);
		player4Input.SetActiveRecursively (true);
		scoreCalc.SetPlayerMode (ScoreCalc.PlayerMode.FourPlayerMode);
	}

	private void threePlayerButtonPressed (GameObject go)
	{
		Debug.Log ("threePlayerButtonPressed");
		showCPUOptions (false);
		hideAllMark();
		markThreePlayer.active = true;
		player1Input.SetActiveRecursively (true);
		player2Input.SetActiveRecursively (true);
		player3Input.SetActiveRecursively (true);
		player4Input.SetActiveRecursively (false);
		scoreCalc.SetPlayerMode (ScoreCalc.PlayerMode.ThreePlayerMode);
	}
	
	private void twoPlayerButtonPressed (GameObject go)
	{
		Debug.Log ("twoPlayerButtonPressed");
		showCPUOptions (false);
		hideAllMark();
		markTwoPlayer.active = true;
		player1Input.SetActiveRecursively (true);
		player2Input.SetActiveRecursively (true);
		player3Input.SetActiveRecursively (false);
		player4Input.SetActiveRecursively (false);
		scoreCalc.SetPlayerMode (ScoreCalc.PlayerMode.TwoPlayerMode);
	}

	private void singleButtonPressed (GameObject go)
	{
		Debug.Log ("singleButtonPressed");
		showCPUOptions (false);
		hideAllMark();
		markSingle.active = true;
		player1Input.SetActiveRecursively (true);
		player2Input.SetActiveRecursively (false);
		player3Input.SetActiveRecursively (false);
		player4Input.SetActiveRecursively (false);
		scoreCalc.SetPlayerMode (ScoreCalc.PlayerMode.SingleMode);
	}

	/// <summary>
	/// Shows no name inputs. After storing the mode, it reapplies the difficulty saved in the
	/// manager so the toggle shown matches it.
	/// </summary>
	private void vsCPUButtonPressed (GameObject go)
	{
		Debug.Log ("vsCPUButtonPressed");
		hideAllMark();
		markVsCPU.active = true;
		player1Input.SetActiveRecursively (false);
		player2Input.SetActiveRecursively (false);
		player3Input.SetActiveRecursively (false);
		player4Input.SetActiveRecursively (false);
		scoreCalc.SetPlayerMode (ScoreCalc.PlayerMode.CPUMode);
		showCPUOptions (true);
		if (manager.getCPUMode () == Manager.CPUMode.Easy) {
			CPUeasyButtonPressed(null);
		} else if (manager.getCPUMode () == Manager.CPUMode.Challenging) {
			CPUchallengingButtonPressed(null);
		} else if (manager.getCPUMode () == Manager.CPUMode.HardToWin) {
			CPUhardToWinButtonPressed(null);
		}
	}

	/// <summary>
	/// The log shows the toggle's state, but setCPUMode applies the chosen mode regardless of it.
	/// </summary>
	private void CPUeasyButtonPressed (GameObject go)
	{
		Debug.Log ("CPUeasyButtonPressed" + CPUeasyButton.isON ());
		setCPUMode (Manager.CPUMode.Easy);
	}

	private void CPUchallengingButtonPressed (GameObject go)
	{
		Debug.Log ("CPUchallengingButtonPressed" + CPUchallengingButton.isON ());
		setCPUMode (Manager.CPUMode.Challenging);
	}

	private void CPUhardToWinButtonPressed (GameObject go)
	{
		Debug.Log ("CPUhardToWinButtonPressed" + CPUhardToWinButton.isON ());
		setCPUMode (Manager.CPUMode.HardToWin);
	}

	/// <summary>
	/// The CPU options and the prompt swap places: one is shown whenever the other is hidden.
	/// </summary>
	private void showCPUOptions (bool flg)
	{
		CPUoptions.SetActive (flg);
		prompt.SetActive (!flg);
	}

	/// <summary>
	/// Turns every toggle off and then the chosen one on, so at most one stays on, and saves the
	/// mode in the manager. A mode other than the three leaves every toggle off but is still saved.
	/// </summary>
	private void setCPUMode (Manager.CPUMode mode)
	{
		CPUeasyButton.setState (false);
		CPUchallengingButton.setState (false);
		CPUhardToWinButton.setState (false);
		
		if (mode == Manager.CPUMode.Easy) {
			CPUeasyButton.setState (true);
		} else if (mode == Manager.CPUMode.Challenging) {
			CPUchallengingButton.setState (true);
		} else if (mode == Manager.CPUMode.HardToWin) {
			CPUhardToWinButton.setState (true);
		}
		manager.setCPUMode (mode);
	}

	void Update ()
	{
	}
}
