/*
 * Drives the in-game bowling HUD. It moves the score table, pin triangle, pause button,
 * tap-to-play button, option menu and sub-screens on and off screen, and passes button presses on
 * to the bowling script. Many panels are hidden by moving them to a shared off-screen point rather
 * than by deactivating them, so Start records their show positions before anything moves. After a
 * throw, hideScoreTable brings the table in, and tableCompletedMoveToDest either lets the next
 * ball start (single player) or waits for tap-to-play (other modes). Escape in Update and the menu
 * buttons switch curScreen, and the settings, help and quit back paths restore the HUD through
 * Resume.
 */
using UnityEngine;

public class GameControlScript : MonoBehaviour
{
	public ScoreTableScript scoreTableScript;
	public BaseBowlingScript bowlingScript;
	public PintCountScript pinCountScript;
	public StrikeNamesScript strikeNamesScript;
	public GameObject optionMenu;
	public GameObject scoreDisplay;
	public GameObject scoreTableMultiPos;
	public GameObject trianglePins;
	public GameObject pauseButton;
	public GameObject strike;
	public GameObject spare;
	public GameObject gutter;
	public GameObject resultMulti;
	public GameObject resultSingle;
	public GameObject settings;
	public GameObject backToMenu;
	public GameObject help;
	public GameObject loadingLabel;
	public GameObject settingButton;
	public GameObject selectPinButton;
	public GameObject selectBallButton;
	public GameObject helpButton;
	public GameObject backToMenuButton;
	public GameObject ballSelectUI;
	public GameObject pinSelectUI;
	public GameObject ballSelectUIBackButton;
	public GameObject pinSelectUIBackButton;
	/// <summary>
	/// Whichever banner, strike or spare, showStrikeSpare picked last; the animation chain from
	/// strikeToMiddle to strikeToStart acts on this object.
	/// </summary>
	private GameObject strikeSpare;
	public UILabel playerNameTurn;
	public GameObject tapToPlayButton;
	/// <summary>
	/// Mirrors whether the option menu is out. pauseButtonPressed toggles it, and showOptionMenu
	/// sets it without unpausing the game.
	/// </summary>
	private bool isPauseButtonPressed = false;
	public float scoreDisplayShowPosSingle_y;
	public float scoreDisplayShowPosMulti_y;

	private Vector3 scoreDisplayShowPos;
	private Vector3 scoreDisplayHidePos;
	private Vector3 optionMenuShowPos;
	private Vector3 optionMenuHidePos;
	private Vector3 strikeStartPos;
	private Vector3 strikeMidlePos;
	private Vector3 strikeStopPos;
	private Vector3 strikeOrigScale;
	private Vector3 trianglePinsShowPos ;
	private Vector3 pauseButtonShowPos ;
	private Vector3 tapToPlayButtonShowPos ;
	private Vector3 settingsShowPos ;
	private Vector3 backToMenuShowPos ;
	private Vector3 helpShowPos ;
	private Vector3 commonHidePos ; // store out of screen position

	private Manager manager;
	private ScoreCalc scoreCalc;

	/// <summary>
	/// Durations in seconds for the iTween moves and scales. A full strike/spare banner run takes
	/// 1.4 + 1.0 + 1.0 + 1.4 = 4.8 s.
	/// </summary>
	private float optiomMenuMoveTime = 1.4f;
	private float scoreDisplayMoveTime = 1.4f;
	private float strikeMoveTime = 1.4f;
	private float strikeScaleTime = 1.0f;
	private bool hideTable = false;
	private bool hideTriangle = false;
	private bool isHideOption = true;
	private bool hideContinue = true;
	/// <summary>
	/// Starts true because the button starts on screen, so the first HideAll leaves hideContinue
	/// false and the tap-to-play button can come back after Resume.
	/// </summary>
	private bool tapToPlayButton_shown = true;
	/// <summary>
	/// Timer handle for the single-player auto-hide of the score table, which hideScoreTable
	/// schedules scoreTableTimeOut seconds (4 s) ahead.
	/// </summary>
	private vp_Timer.Handle m_scoreTableTimer = new vp_Timer.Handle();
	private float scoreTableTimeOut = 4.0f;

	/// <summary>
	/// Tells Escape which overlay to close; values start at 1. PlayerScreen covers both normal play
	/// and the open quit dialog.
	/// </summary>
	public enum CurrentScreen
	{
		PlayerScreen = 1,
		BallScreen,
		PinScreen,
		HelpScreen,
		SettingScreen
	};

	private CurrentScreen curScreen = CurrentScreen.PlayerScreen;

	/// <summary>
	/// Activates the HUD objects and sets the score table to the current player mode before Start
	/// reads their positions.
	/// </summary>
	private void setActiveObjects()
	{
		optionMenu.SetActiveRecursively(true);
		scoreTableScript.SetPlayerMode();
		trianglePins.SetActiveRecursively(true);
		pauseButton.SetActiveRecursively(true);
		settings.SetActiveRecursively(true);
		backToMenu.SetActiveRecursively(true);
		help.SetActiveRecursively(true);
		pauseButton.SetActiveRecursively(true);
	}

	// Use this for initialization
	void Awake ()
	{
		// Looks up the scene object named Manager; if none is found, manager and scoreCalc stay
		// null, which the null checks on scoreCalc in this class allow for.
		GameObject myManager = GameObject.Find ("Manager");
		if (myManager) {
			manager = myManager.GetComponent<Manager> ();
			scoreCalc = manager.GetScoreCalc();
		}
	}

	void Start ()
	{
		// Wires NGUI click events; each handler takes the clicked GameObject, which is why Update
		// can call them with null.
		UIEventListener.Get (pauseButton).onClick += pauseButtonPressed;
		UIEventListener.Get (tapToPlayButton).onClick += tapToPlayButtonPressed;
		UIEventListener.Get (settingButton).onClick += settingButtonPressed;
		UIEventListener.Get (selectPinButton).onClick += selectPinButtonPressed;
		UIEventListener.Get (selectBallButton).onClick += selectBallButtonPressed;
		UIEventListener.Get (helpButton).onClick += helpButtonPressed;
		UIEventListener.Get (backToMenuButton).onClick += backToMenuButtonPressed; 
		UIEventListener.Get (ballSelectUIBackButton).onClick += ballSelectUIBackButtonPressed;
		UIEventListener.Get (pinSelectUIBackButton).onClick += pinSelectUIBackButtonPressed;

		// Show positions are read after setActiveObjects and before any panel is moved off, so
		// each captured position is its on-screen place as laid out in the scene.
		setActiveObjects ();
		// Single-player keeps the table where it is laid out; any other mode, or a missing
		// ScoreCalc, uses the multiplayer anchor.
		if (scoreCalc != null && scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode) {
			scoreDisplayShowPos = scoreDisplay.transform.position;
		} else {
			scoreDisplayShowPos = scoreTableMultiPos.transform.position;
		}

		// The hidden table sits one unit above its shown place: a show y of 0.8 gives a hide y of
		// 1.8.
		scoreDisplayHidePos = scoreDisplayShowPos;
		scoreDisplayHidePos.y = scoreDisplayShowPos.y + 1.0f;
		scoreDisplay.transform.position = scoreDisplayShowPos;


		optionMenuShowPos = optionMenu.transform.position;
		optionMenuHidePos = optionMenuShowPos;
		optionMenuHidePos.x = optionMenuShowPos.x + 0.4f;	// hacked position, not using Y direction.

		// The banner path is symmetric around x = 0: a start x of 1.5 gives a middle x of 0 and a
		// stop x of -1.5, with y and z unchanged.
		strikeStartPos = strike.transform.position;
		strikeMidlePos = strikeStartPos;
		strikeMidlePos.x = 0.0f;

		strikeStopPos = strikeStartPos;
		strikeStopPos.x = - strikeStartPos.x;

		strikeOrigScale = strike.transform.localScale;

		trianglePinsShowPos = trianglePins.transform.position ;
		pauseButtonShowPos = pauseButton.transform.position ;
		tapToPlayButtonShowPos = tapToPlayButton.transform.position ;
		settingsShowPos = settings.transform.position ;
		backToMenuShowPos = backToMenu.transform.position ;
		helpShowPos = help.transform.position ;

		commonHidePos.x = -200;	// Set x is -200 to move things out of screen.

		// Put all things in their right position for starting the game
		optionMenu.transform.position=optionMenuHidePos ;
		settings.transform.position=commonHidePos ;
		backToMenu.transform.position=commonHidePos ;
		help.transform.position=commonHidePos ;

		// Selection screens and result panels are deactivated instead of moved; they are switched
		// on only when opened.
		ballSelectUI.SetActiveRecursively(false);
		pinSelectUI.SetActiveRecursively(false);
		loadingLabel.active = false;
		resultMulti.SetActiveRecursively(false);
		resultSingle.SetActiveRecursively(false);

		// Tells the bowling script that the HUD positions are now set up.
		if(bowlingScript){
			bowlingScript.ScoreDisplayReady();
		}

		// In single-player the table and tap-to-play start hidden; the table appears only after a
		// throw, through hideScoreTable.
		if (scoreCalc != null && scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode) {
			hideScoreTable (true, false);
			showTapToPlayButton (false);
		}
		
	}

	void Update ()
	{
		// Escape acts as a back button for whichever screen curScreen names. On the play screen it
		// opens the quit dialog when that dialog is away from its show position, and closes it
		// otherwise.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (curScreen == CurrentScreen.PlayerScreen && backToMenu.transform.position != backToMenuShowPos) {
				backToMenuButtonPressed (null);
			} else if (curScreen == CurrentScreen.PlayerScreen) {
				backFromQuitToMenu ();
			} else if (curScreen == CurrentScreen.HelpScreen) {
				backFromHelp ();
			} else if (curScreen == CurrentScreen.BallScreen) {
				ballSelectUIBackButtonPressed (null);
			} else if (curScreen == CurrentScreen.SettingScreen) {
				backFromSettings ();
			}else if (curScreen == CurrentScreen.PinScreen) {
				pinSelectUIBackButtonPressed (null);
			}
		}
	}

	/// <summary>
	/// Forwards to the PinsDisplayScript on the triangle, passing num and flg on unchanged.
	/// </summary>
	public void hidePin (int num, bool flg)
	{
		trianglePins.GetComponent<PinsDisplayScript> ().hidePin (num, flg);
	}

	/// <summary>
	/// Unlike the settings, help and quit back paths, this does not call Resume; it hands control
	/// back to the bowling script with a string id that ButtonPressed must recognise.
	/// </summary>
	private void ballSelectUIBackButtonPressed (GameObject go)
	{
		Debug.Log ("ballSelectUIBackButtonPressed");
		ballSelectUI.SetActiveRecursively (false);
		bowlingScript.ButtonPressed ("BallSelectionBackButton");
		curScreen = CurrentScreen.PlayerScreen;
	}

	/// <summary>
	/// Same pattern as the ball selection back button, with the pin selection id.
	/// </summary>
	private void pinSelectUIBackButtonPressed (GameObject go)
	{
		Debug.Log ("pinSelectUIBackButtonPressed");
		pinSelectUI.SetActiveRecursively (false);
		bowlingScript.ButtonPressed ("PinSelectionBackButton");
		curScreen = CurrentScreen.PlayerScreen;
	}

	/// <summary>
	/// Moves the triangle rather than deactivating it, and records the state for IsTriangleHidden.
	/// </summary>
	public void showTrianglePin (bool flag)
	{
		hideTriangle = !flag;

		if (flag) {
			trianglePins.transform.position = trianglePinsShowPos ;
		} else {
			trianglePins.transform.position = commonHidePos;
		}
	}

	/// <summary>
	/// Name and cell calls pass straight through to the score table script.
	/// </summary>
	public void setPlayerName (string name)
	{
		scoreTableScript.setPlayerName (name);
	}

	public void ClearAllCells ()
	{
		scoreTableScript.ClearAllCells ();
	}

	public void SetCellValue (string name, string str)
	{
		scoreTableScript.SetCellValue (name, str);
	}

	/// <summary>
	/// True from tap-to-play or hideScoreTable(true) until hideScoreTable(false); HideAll moves the
	/// table without changing this flag.
	/// </summary>
	public bool IsTableScoreHidden ()
	{
		return hideTable;
	}

	public void showPauseButton (bool flag)
	{
		if (flag) {
			pauseButton.transform.position = pauseButtonShowPos ;
		} else {
			pauseButton.transform.position = commonHidePos;
		}
	}

	/// <summary>
	/// HideAll runs first so the HUD clears before a result panel is switched on. Every mode other
	/// than single, the CPU mode included, uses the multiplayer result panel, and the chosen panel
	/// receives the manager for its details.
	/// </summary>
	public void ShowEndGame ()
	{
		HideAll();
		if (scoreCalc.GetPlayerMode () != ScoreCalc.PlayerMode.SingleMode) {
			resultMulti.SetActiveRecursively(true);
			resultMulti.GetComponent<ResultMultiScript>().setupDetails(manager);
		} else {
			resultSingle.SetActiveRecursively(true);
			resultSingle.GetComponent<ResultSingleScript> ().setupDetails (manager);
		}
	}

	public bool IsTriangleHidden ()
	{
		return hideTriangle;
	}

	public void HideAll()
	{
		showTrianglePin(false);
		showPauseButton (false);
		// Remembers whether tap-to-play was visible before hiding, so Resume can restore it in
		// multiplayer. Calling HideAll twice in a row would lose that, since the first call already
		// set the flag to false, so a second Escape closes an open quit dialog instead. The table
		// is moved off without touching hideTable, so Resume brings it back if it was showing.
		hideContinue = tapToPlayButton_shown?false:true ;
		scoreDisplay.transform.position = scoreDisplayHidePos;
		showTapToPlayButton (false);
	}

	/// <summary>
	/// Keeps tapToPlayButton_shown in step with the button's position; HideAll reads that flag to
	/// decide whether Resume may bring the button back.
	/// </summary>
	private void showTapToPlayButton (bool flag)
	{
		tapToPlayButton_shown = flag;
		if (flag) {
			tapToPlayButton.transform.position = tapToPlayButtonShowPos ;
		} else {
			tapToPlayButton.transform.position = commonHidePos;
		}
	}

	/// <summary>
	/// First step of a banner chain that iTween drives by name: each step's oncomplete names the
	/// next method, called on this object, so renaming any of these methods breaks the chain.
	/// </summary>
	private void strikeToMiddle ()
	{
		Debug.Log ("strikeToMiddle");
		iTween.MoveTo (strikeSpare, iTween.Hash( "position", strikeMidlePos, "time", strikeMoveTime, "oncompletetarget", gameObject, "oncomplete", "strikeScaleUp"));
	} 

	private void strikeScaleUp ()
	{
		// ScaleBy multiplies the current scale, so 1.1 and then 0.9 leave 0.99 of the starting
		// size; strikeToStart then restores the saved scale exactly.
		Vector3 scale = new Vector3 (1.1f, 1.1f, 1.1f);
		Debug.Log ("strikeScaleUp");
		iTween.ScaleBy (strikeSpare, iTween.Hash ("amount", scale, "time", strikeScaleTime, "oncompletetarget", gameObject, "oncomplete", "strikeScaleDown"));
	}

	private void strikeScaleDown ()
	{
		Debug.Log ("strikeScaleDown");
		Vector3 scale = new Vector3 (0.9f, 0.9f, 0.9f);
		iTween.ScaleBy (strikeSpare, iTween.Hash ("amount", scale, "time", strikeScaleTime, "oncompletetarget", gameObject, "oncomplete", "strikeToStop"));
	}

	private void strikeToStop ()
	{
		Debug.Log ("strikeToStop");
		// Last move; its callback snaps the banner back to the start point so it is ready for the
		// next throw.
		iTween.MoveTo (strikeSpare, iTween.Hash ("position", strikeStopPos, "time", strikeMoveTime, "oncompletetarget", gameObject, "oncomplete", "strikeToStart"));
	}

	/// <summary>
	/// Does nothing while the game is paused. Otherwise it hides the button, marks the table hidden
	/// and slides the table away in 0.2 s, after which afterContinueButtonPressed decides what
	/// comes next.
	/// </summary>
	public void tapToPlayButtonPressed (GameObject go) {
		if (bowlingScript.IsPause ()) {
			Debug.Log ("Pause");

			return;
		}

		showTapToPlayButton (false);	// kill tap to play button
		hideTable = true;				// Table score hidden

		iTween.MoveTo(scoreDisplay, iTween.Hash("position", scoreDisplayHidePos, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "afterContinueButtonPressed"));
	}

	/// <summary>
	/// Runs once the table has left. It ends the game when the bowling script reports everything
	/// finished; otherwise, outside single-player, it lets the next ball be made. In single-player
	/// the next ball is allowed earlier, in tableCompletedMoveToDest.
	/// </summary>
	private void afterContinueButtonPressed ()
	{
		if (bowlingScript.IsAllEnd ()) {
			bowlingScript.ShowEndGameScreen ();
		} else if (scoreCalc != null && scoreCalc.GetPlayerMode () != ScoreCalc.PlayerMode.SingleMode) {
			bowlingScript.CanCreateNewBall ();
		}
	}

	/// <summary>
	/// Puts the current banner back at the shared start point and restores the scale it had before
	/// the animation.
	/// </summary>
	private void strikeToStart ()
	{
		strikeSpare.transform.position = strikeStartPos;
		strikeSpare.transform.localScale = strikeOrigScale;
	}

	// callback function calls when score display hidden
	private void endOfHideScoreDisplay ()
	{
		Debug.Log ("endOfHideScoreDisplay");
		iTween.MoveTo (optionMenu, optionMenuHidePos, optiomMenuMoveTime);
	}

	/// <summary>
	/// Toggles pause; the option menu slides out while paused and back in when unpaused.
	/// </summary>
	private void pauseButtonPressed (GameObject go)
	{
		isPauseButtonPressed = !isPauseButtonPressed;
		Debug.Log ("isPauseButtonPressed: " + isPauseButtonPressed);
		bowlingScript.Pause (isPauseButtonPressed);
		if (isPauseButtonPressed) {
			iTween.MoveTo(optionMenu, optionMenuShowPos, optiomMenuMoveTime);
		} else {
			iTween.MoveTo (optionMenu, optionMenuHidePos, optiomMenuMoveTime);
		}
	}

	/// <summary>
	/// Moves the option menu and resets the toggle without calling Pause. The game therefore stays
	/// paused while a sub-screen is open, and the next pause press starts from the closed state.
	/// </summary>
	private void showOptionMenu (bool flg)
	{
		isPauseButtonPressed = flg;
		if (flg) {
			iTween.MoveTo(optionMenu, optionMenuShowPos, optiomMenuMoveTime);
		} else {
			iTween.MoveTo (optionMenu, optionMenuHidePos, optiomMenuMoveTime);
		}
	}
	
	/// <summary>
	/// Only the multiplayer turn label is updated; in single-player the name is ignored. scoreCalc
	/// must be set before this is called.
	/// </summary>
	public void setPlayerNameTurn (string name) 
	{
		if (scoreCalc.GetPlayerMode () != ScoreCalc.PlayerMode.SingleMode) {
			playerNameTurn.text = name;
		}
	}

	// called when the score table timer runs out
	public void OnHideScore ()
	{
		// Passing true for isAnimated has no effect when hiding, because the table jumps off at
		// once.
		hideScoreTable (true, true);
	}

	/// <summary>
	/// Hiding snaps the table to its hide position whatever isAnimated is. Showing clears hideTable
	/// and, in single-player, starts the timer that hides the table again after 4 s. It then either
	/// fills the table and slides it in over 1.4 s with the strike/spare banner, or places it at
	/// once; both ways end in tableCompletedMoveToDest.
	/// </summary>
	public void hideScoreTable (bool hide, bool isAnimated)
	{
		if (hide) {
			hideTable = hide;
			scoreDisplay.transform.position = scoreDisplayHidePos;
		} else {
			hideTable = hide;
			if(scoreCalc != null && scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode){
				vp_Timer.In (scoreTableTimeOut, new vp_Timer.Callback (OnHideScore), m_scoreTableTimer); // for hidding SCORE Table only
			}

			if(isAnimated){
				bowlingScript.FillScoreUI ();
				iTween.MoveTo(scoreDisplay, iTween.Hash("position", scoreDisplayShowPos, "time", scoreDisplayMoveTime, "oncompletetarget", gameObject, "oncomplete", "tableCompletedMoveToDest"));
				showStrikeSpare(true);
			}else{
				scoreDisplay.transform.position = scoreDisplayShowPos;
				tableCompletedMoveToDest ();
			}
		}
	}

	public void showPinCount (int pin_fallen)
	{
		pinCountScript.Show (pin_fallen);
	}

	public void showStrikeName (string name)
	{
		strikeNamesScript.Show (name);
	}

	/// <summary>
	/// For true, it picks the spare or strike banner as the bowling script reports, saves that
	/// banner's scale and starts the animation. A strike also plays the manager's strike sound when
	/// a manager exists. For false, all three banners, gutter included, go back to the strike's
	/// start point.
	/// </summary>
	public void showStrikeSpare (bool flg)
	{
		if (flg) {
			if (bowlingScript.isSpare ()) {
				strikeSpare = spare;
				strikeOrigScale = spare.transform.localScale;
				strikeToMiddle ();
			}
			if (bowlingScript.isStrike()){
				strikeSpare = strike;
				strikeOrigScale = strike.transform.localScale;
				strikeToMiddle ();
				if(manager){
					manager.playStrikeSound();
				}
			}

		} else {
			strike.transform.position = strikeStartPos;
			spare.transform.position = strikeStartPos;
			gutter.transform.position = strikeStartPos;
		}
	}


	/// <summary>
	/// Runs once the table is in place. After PrepareNextPlayer, and unless the game is over,
	/// single-player lets the next ball start at once, while other modes wait for tap-to-play.
	/// </summary>
	private void tableCompletedMoveToDest ()
	{
		Debug.Log ("tableCompletedMoveToDest");
		bowlingScript.PrepareNextPlayer ();

		if (!scoreCalc.IsAllEnd ()) {
			if (scoreCalc != null && scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode) {
				bowlingScript.CanCreateNewBall ();
			} else {
				showTapToPlayButton (true);
			} 
		}
	}

	/// <summary>
	/// Calls the bowling script's update before Resume, then sends the settings panel off-screen
	/// and returns Escape handling to the play screen.
	/// </summary>
	public void backFromSettings ()
	{
		bowlingScript.UpdateDestCamForceMode ();
		Resume ();
		settings.transform.position = commonHidePos ;
		curScreen = CurrentScreen.PlayerScreen;
	}

	public void backFromHelp ()
	{
		Resume ();
		help.transform.position = commonHidePos ;
		curScreen = CurrentScreen.PlayerScreen;
	}

	public void backFromQuitToMenu ()
	{
		Resume ();
		backToMenu.transform.position = commonHidePos ;
		curScreen = CurrentScreen.PlayerScreen;
	}

	/// <summary>
	/// Restores what HideAll took away: the triangle, the pause button and unpaused play. The table
	/// returns only if play had not hidden it, and tap-to-play returns only outside single-player
	/// and only when it was showing before HideAll.
	/// </summary>
	public void Resume ()
	{
		showTrianglePin (true);
		showPauseButton (true);
		bowlingScript.Pause (false);
		
		if (!hideTable) {
			scoreDisplay.transform.position = scoreDisplayShowPos;
		}
		if (scoreCalc != null && scoreCalc.GetPlayerMode () != ScoreCalc.PlayerMode.SingleMode && !hideContinue) {
			showTapToPlayButton (true);
		}
	}

	/// <summary>
	/// The settings panel gets the manager before it is shown. The game stays paused, because
	/// showOptionMenu resets only the toggle, until backFromSettings calls Resume.
	/// </summary>
	public void settingButtonPressed (GameObject go)
	{
		curScreen = CurrentScreen.SettingScreen;
		settings.GetComponent<SettingsScript> ().setupDetails (manager);
		settings.transform.position = settingsShowPos ;
		showOptionMenu (false);
		HideAll ();
	}

	/// <summary>
	/// Clears the HUD and opens pin selection; Escape on this screen goes to
	/// pinSelectUIBackButtonPressed.
	/// </summary>
	public void selectPinButtonPressed (GameObject go)
	{
		HideAll ();
		curScreen = CurrentScreen.PinScreen;
		bowlingScript.PinSelectedOpen ();
		showOptionMenu (false);
		pinSelectUI.SetActiveRecursively (true);
	}

	public void selectBallButtonPressed (GameObject go)
	{
		HideAll ();
		curScreen = CurrentScreen.BallScreen;
		bowlingScript.BallSelectedOpen ();
		showOptionMenu (false);
		ballSelectUI.SetActiveRecursively (true);
	}

	/// <summary>
	/// Opens the quit dialog. curScreen stays PlayerScreen, so Update tells the dialog apart by its
	/// position.
	/// </summary>
	public void backToMenuButtonPressed (GameObject go)
	{
		showOptionMenu (false);
		HideAll ();
		backToMenu.transform.position = backToMenuShowPos ;
		curScreen = CurrentScreen.PlayerScreen;
	}

	public void helpButtonPressed (GameObject go)
	{
		showOptionMenu (false);
		HideAll ();
		curScreen = CurrentScreen.HelpScreen;
		help.transform.position = helpShowPos ;
	}
}
