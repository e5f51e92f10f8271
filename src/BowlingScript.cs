/*
 * Runs one bowling game. Each Update spawns a ball at a start marker when none exists. It reads a
 * touch or mouse swipe that must begin on the ball or launch base, and turns the swipe's direction
 * and speed into a single force on the ball; FixedUpdate adds spin torque from the sliders while
 * the ball rolls. Once the thrown ball passes a depth threshold, the view switches to a
 * destination camera for a while. Each RefreshResult call reads the standing pin count from
 * bowlingSet, updates the Scores array in CalResult, and writes the score table in FillScore;
 * OnGUI later consumes the needNewFrame flag to rack new pins. Awake must run first, because it
 * sets the GUI scale and clears every score entry to -1.
 */
using UnityEngine;



public class BowlingScript : BaseBowlingScript
{
	/// <summary>
	/// Copied into each spawned ball's BallScript.lifeTime in createBall.
	/// </summary>
	public float ballLifeTime = 4f;

	public GUISkin guiSkin_big, guiSkin_small;

	public Texture2D sliderThumbTexture_big, sliderThumbTexture_small;

	/// <summary>
	/// Chosen in Awake: the big texture when the manager reports high resolution, the small one
	/// otherwise.
	/// </summary>
	public Texture2D sliderThumbTexture;

	/// <summary>
	/// Balls take these materials in turn, through materialIdx; an empty array makes createBall
	/// throw on its first ball.
	/// </summary>
	public Material[] materials;

	/// <summary>
	/// Template cloned for every ball; when start_kinematic is set, Start makes its rigidbody
	/// kinematic so clones begin kinematic too.
	/// </summary>
	public Transform activeObject;

	/// <summary>
	/// The main camera is moved here on every draw of the end-game or options window; closing the
	/// options window puts it back at mainCamera_origLoc, which Awake records.
	/// </summary>
	public Vector3 mainCamera_newLoc;

	private Vector3 mainCamera_origLoc;

	public Texture endGameBackground;

	public Transform startObject;

	public Transform lauchBase;

	public Transform bowling_tutorial;

	public ScoreTableScript scoreTable;

	public Transform fireWork_left;

	public Vector3 origLocation;

	public Transform strikeLabel;

	public GameObject ramp;

	/// <summary>
	/// When set, flips the sign of the vertical swipe travel in the angle calculation in Update.
	/// </summary>
	public bool isPulled;

	public AudioClip audioHitBall;

	public Vector3 hitLocation;

	public Vector2 firstPoint;

	public Vector2 lastPoint;

	public Vector3 vectorForce;

	public float totalForce;

	public float tan;

	public float angle;

	private float distance;

	public float startTime;

	public float endTime;

	public float totalTime;

	public float velocity;

	public float touchVelocity;

	public float timeScale = 1;

	public float createBallInterval = 2f;

	/// <summary>
	/// Sign of the vertical component of vectorForce. The local ySign declared in Update shadows
	/// this field only for the swipe tangent, so this field alone decides whether the ball is
	/// pushed up or down.
	/// </summary>
	public int ySign = 1;

	/// <summary>
	/// Base force; thowBall adds velocity / velocityConst to it.
	/// </summary>
	public float force = 20f;

	public float spinTorque = 1000f;

	public bool allowMoveHorizontal;

	public float vertForceConst = 1f;

	/// <summary>
	/// Sets the vertical and depth parts of vectorForce as sin and -cos of this angle: at 10
	/// degrees, y ≈ 0.174 and z ≈ -0.985.
	/// </summary>
	public float vertAngle = 10f;

	public float vertForce = 10f;

	/// <summary>
	/// Swipe speed in pixels per second below which a release throws nothing.
	/// </summary>
	public float noActionVelocity = 50f;

	/// <summary>
	/// Vertical pixel travel. A mostly sideways move with less vertical travel than this counts as
	/// a drag, and a release with less vertical travel throws nothing.
	/// </summary>
	public float noActionDistance = 50f;

	public float noActionHorizontalAngle = 30f;

	/// <summary>
	/// Upper bound on the ball's world x during a horizontal drag; ballLimitXMoveRight is the lower
	/// bound, even though it is the smaller number.
	/// </summary>
	public float ballLimitXMoveLeft = 4.9f;

	public float ballLimitXMoveRight = -3.7f;

	/// <summary>
	/// Pixels of drag per world unit of ball movement: a 30 px drag moves the ball 1 unit.
	/// </summary>
	public float horizontalMoveScale = 30;

	public bool start_kinematic;

	/// <summary>
	/// Clamp range for swipe speed. With both at the default 200, every swipe that passes
	/// noActionVelocity gives the same force: 20 + 200 / 1 = 220.
	/// </summary>
	public float minVelocity = 200f, maxVelocity = 200f;

	public float velocityConst = 1f;

	public float adjConst = 1f;

	public Camera mainCamera, destCamera, zoomCamera;

	/// <summary>
	/// Seconds the destination camera stays on, extended by timeForFirework after a strike or
	/// spare.
	/// </summary>
	public float timeAtDestCamera = 2f;

	/// <summary>
	/// The destination camera turns on once the thrown ball's z drops below this value, but only
	/// while z is still above endOfBaseZ.
	/// </summary>
	public float startDestCameraAtZ = -7f;

	public float endOfBaseZ = -25f;

	public float smooth = 1.0f;

	public float throwInterval = 3.0f;

	private bool isBegan = false;

	private Time timeCount;

	private int frameCnt;

	/// <summary>
	/// Set by thowBall and cleared by createBall; it gates the camera switch in Update and the spin
	/// torque in FixedUpdate.
	/// </summary>
	private bool hasThrow;

	private float lastTime;

	/// <summary>
	/// Starts true so the first Update spawns a ball; CanCreateNewBall sets it again for the next
	/// one.
	/// </summary>
	private bool needCreateBall = true;

	public float TimeWaitToCheckPins = 6.0f;

	/// <summary>
	/// Recomputed from Scores on every FillScore call and submitted to the manager when the game
	/// ends.
	/// </summary>
	private int totalScore, totalStrike;

	public BowlingSetScript bowlingSet;

	const int maxFrame = 10;

	/// <summary>
	/// scores stays -1 until the frame's total can be known, that is, until any strike or spare
	/// bonus balls have been rolled.
	/// </summary>
	public struct score_struct
	{
		public int scores;

		public bool isStrike;

		public bool isSpare;

		public int firstBall;

		public int secondBall;
	}

	/// <summary>
	/// Indices 0 to 9 are the ten frames; 10 and 11 hold bonus balls that follow a strike or spare
	/// in the tenth frame.
	/// </summary>
	public score_struct[] Scores = new score_struct[maxFrame + 2];

	public Rect endGameMenuRect = new Rect(100, 100, 400, 500);

	public Rect optionMenuRect = new Rect(100, 100, 400, 500);
	
	public Light back_light;
	
	private Transform gobj;
	
	/// <summary>
	/// Name of the current ball clone, which Hit compares against what the ray touches.
	/// </summary>
	private string thowObjName;
	
	private Vector2 prevPoint;
	
	private bool movingObject;
	
	private float yxAngleRatio;
	
	public float fireworkDisplayTime = 3f;
	
	private float startShowDestCamTime;
	
	/// <summary>
	/// Starts true so no firework plays until CalResult clears it on a strike or spare; Update sets
	/// it back once the firework starts or the camera returns.
	/// </summary>
	private bool firework_fired = true;
	
	private bool isStartCheckingPins;
	
	private float StartCheckingPinsTime;

	private bool isBallExist;

	private float spinValue;

	/// <summary>
	/// Set by SetSpinValue. True applies torque along Vector3.up, false along Vector3.down, scaled
	/// by spinValue and spinTorque.
	/// </summary>
	private bool spinClockWise;

	public SliderScript leftSpinSlider;

	public SliderScript rightSpinSlider;
	
	/// <summary>
	/// 1 at high resolution and 0.5 otherwise; it multiplies window rectangles and GUI spacing.
	/// </summary>
	private float s_scale = 1;
	
	public Texture2D soundOnTexture, soundOffTexture;

	private Texture2D soundTexture;

	public Texture2D musicOnTexture, musicOffTexture;

	private Texture2D musicTexture;

	/// <summary>
	/// Called by the spin sliders. The left slider selects Vector3.up torque; any other name
	/// selects Vector3.down. The opposite slider is reset to 0, so only one spin direction is shown
	/// at a time.
	/// </summary>
	public void SetSpinValue (string name, float value)
	{
		spinValue = value;

		if (name == "spin_slider_left") {
			spinClockWise = true;
			rightSpinSlider.SetSliderValue (0);
		} else {
			spinClockWise = false;

			leftSpinSlider.SetSliderValue (0);
		}
	}

	/// <summary>
	/// Window callback for the end-game statistics. It shows this game's totals from the last
	/// FillScore next to the manager's stored best.
	/// </summary>
	void doEndGameMenu (int windowID)
	{
		mainCamera.transform.position = mainCamera_newLoc;

		GUILayout.BeginVertical ();

		GUILayout.Label ("STATISTICS", GUI.skin.FindStyle ("BrownLabelHeader"));

		GUILayout.Space (10 * s_scale);

		GUILayout.BeginHorizontal ();

		GUILayout.Label ("Total score : ", GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 200));

		GUILayout.Space (s_scale * 10);

		GUILayout.Label ("" + totalScore, GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 100));

		GUILayout.EndHorizontal ();

		GUILayout.Space (s_scale * 10);

		GUILayout.BeginHorizontal ();

		GUILayout.Label ("Total strike :", GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 200));

		GUILayout.Space (s_scale * 10);

		GUILayout.Label ("" + totalStrike, GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 100));

		GUILayout.EndHorizontal ();

		int highestScore, mostStrike;

		manager.GetBowlingHigestScore (out highestScore, out mostStrike);

		GUILayout.Space (s_scale * 30);

		GUILayout.Label ("Highest So Far", GUI.skin.FindStyle ("BrownLabelHeader"));

		GUILayout.BeginHorizontal ();

		GUILayout.Label ("Total score : ", GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 200));

		GUILayout.Space (s_scale * 10);

		GUILayout.Label ("" + highestScore, GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 100));

		GUILayout.EndHorizontal ();

		GUILayout.Space (s_scale * 10);

		GUILayout.BeginHorizontal ();

		GUILayout.Label ("Total strike :", GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 200));

		GUILayout.Space (s_scale * 10);

		GUILayout.Label ("" + mostStrike, GUI.skin.FindStyle ("BrownLabel"), GUILayout.Width (s_scale * 100));

		GUILayout.EndHorizontal ();

		GUILayout.Space (s_scale * 50);

		if (GUILayout.Button ("New Game", GUI.skin.FindStyle ("GlossyButtonBrown"))) {
			// Reloading the current level rebuilds the scene, so Awake clears all scores again.
			int level = Application.loadedLevel;
			
			Application.LoadLevel (level);
		}

		GUILayout.Space (s_scale * 10);

		if (GUILayout.Button ("Menu", GUI.skin.FindStyle ("GlossyButtonBrown"))) {
			Application.LoadLevel ("MainScreen");
		}
		
		GUILayout.EndVertical ();

		GUI.DragWindow ();
	}

	/// <summary>
	/// Sets each direct child and then the tutorial root to the same active state.
	/// </summary>
	void showTutorial (bool shown)
	{
		foreach (Transform child in bowling_tutorial) {
			child.gameObject.active = shown;
		}
		
		bowling_tutorial.gameObject.active = shown;
	}

	private bool showOption = false;

	private Manager manager;

	private bool show_tutorial;

	/// <summary>
	/// Clearing show_tutorial on every draw means the tutorial stays on only when the Instructions
	/// button closes the window in the same pass.
	/// </summary>
	private void doOptionMenu (int windowID)
	{
		show_tutorial = false;
		
		mainCamera.transform.position = mainCamera_newLoc;

		GUILayout.BeginVertical ();

		GUILayout.Label ("OPTIONS", GUI.skin.FindStyle ("BrownLabelHeader"));

		GUILayout.Space (10 * s_scale);

		GUILayout.BeginHorizontal ();

		GUILayout.Space (15 * s_scale);

		GUILayout.Label ("Music", GUI.skin.FindStyle ("BrownLabel"));

		GUILayout.Space (15 * s_scale);

		if (manager) {
			if (manager.MusicOn ())
				musicTexture = musicOnTexture;

			else
				musicTexture = musicOffTexture;

			if (GUILayout.Button (musicTexture, GUI.skin.FindStyle ("ToggleButton"), GUILayout.Width (70 * s_scale))) {
				// Flips the music flag, stops any playing track, and restarts only if the new flag
				// is on.
				manager.SetMusic (!manager.MusicOn ());

				manager.StopMusic ();

				if (manager.MusicOn ())
					manager.PlayMusic ();
			}

			GUILayout.Space (20 * s_scale);

			GUILayout.Label ("Sound FX", GUI.skin.FindStyle ("BrownLabel"));

			GUILayout.Space (20 * s_scale);

			if (manager.SoundFxOn ())
				soundTexture = soundOnTexture;

			else
				soundTexture = soundOffTexture;

			if (GUILayout.Button (soundTexture, GUI.skin.FindStyle ("ToggleButton"), GUILayout.Width (70 * s_scale))) {
				manager.SetSoundFx (!manager.SoundFxOn ());
			}
		}

		GUILayout.EndHorizontal ();

		GUILayout.Space (40 * s_scale);

		if (GUILayout.Button ("Instructions", GUI.skin.FindStyle ("GlossyButtonBrown"))) {
			showOption = false;

			mainCamera.transform.position = mainCamera_origLoc;

			show_tutorial = true;

			Time.timeScale = 1;
		}

		GUILayout.Space (20 * s_scale);

		if (GUILayout.Button ("Back to Game", GUI.skin.FindStyle ("GlossyButtonBrown"))) {
			showOption = false;

			mainCamera.transform.position = mainCamera_origLoc;

			show_tutorial = false;

			Time.timeScale = 1;
		}

		GUILayout.Space (20 * s_scale);

		if (GUILayout.Button ("Menu", GUI.skin.FindStyle ("GlossyButtonBrown"))) {
			Time.timeScale = 1;
			Application.LoadLevel ("MainScreen");
		}
		
		GUILayout.EndVertical ();

		GUI.DragWindow ();
	}

	/// <summary>
	/// Only the "option" button name does anything here.
	/// </summary>
	public override void ButtonPressed (string name)
	{
		if (name == "option") {
			showOption = true;
		}
	}

	public void SetupOption ()
	{
		showOption = true;
	}

	/// <summary>
	/// Runs before Start and before any GUI pass. It fixes portrait layout, picks the scale from
	/// the manager, resizes the windows and clears the score state.
	/// </summary>
	private void Awake ()
	{
		Screen.orientation = ScreenOrientation.Portrait;

		lastTime = Time.time;
		
		// At the default 30 degrees this ratio is about 0.577.
		yxAngleRatio = Mathf.Tan (Mathf.Deg2Rad * noActionHorizontalAngle); // need for checking if this is a valid kick or just a move 
		
		// The cell sizes feed only the GUI.Label layout in FillScoreTable.
		cell_width = table_width / 5;
		
		cell_height = table_height / 6;
		
		margin_x = 5;
		
		margin_y = 2;
		
		frameNumber = 0;
		
		isFirstBall = true;

		isEndGame = false;

		// Both original camera positions are kept so Update and the option buttons can restore
		// them.
		originalZoomCameraPos = zoomCamera.transform.position;

		mainCamera_origLoc = mainCamera.transform.position;

		// Without a Manager object the settings stay at their defaults: low graphics and low
		// resolution, so s_scale is 0.5.
		GameObject obj = GameObject.Find ("Manager");
		
		if (obj) {
			manager = obj.GetComponent<Manager> ();
			
			if (manager) {
				isHighGraphic = manager.IsHighGraphic ();
				
				isHighResolution = manager.IsHighResolution ();
				
				if (isHighGraphic) {
					back_light.gameObject.active = true;
				}
			}
		}

		if (isHighResolution) {
			s_scale = 1;
			sliderThumbTexture = sliderThumbTexture_big;
		} else {
			s_scale = 0.5f;
			sliderThumbTexture = sliderThumbTexture_small;
		}
		
		endGameMenuRect.width = endGameMenuRect.width * s_scale;
		
		endGameMenuRect.height = endGameMenuRect.height * s_scale;
		
		endGameMenuRect.x = endGameMenuRect.x * s_scale;
		
		endGameMenuRect.y = endGameMenuRect.y * s_scale;
		
		optionMenuRect.width = optionMenuRect.width * s_scale;

		optionMenuRect.height = optionMenuRect.height * s_scale;

		// The options window is always centred horizontally; the end-game window is centred only
		// on iPad.
		optionMenuRect.x = (Screen.width - optionMenuRect.width) / 2;

		optionMenuRect.y = optionMenuRect.y * s_scale;

		if (manager && manager.IsIpad ()) {
			endGameMenuRect.x = (Screen.width - endGameMenuRect.width) / 2;
		}
		
		// Every entry, bonus slots included, starts with scores -1, meaning no frame total yet.
		for (int i = 0; i < maxFrame + 2; i++) {
			Scores [i].scores = -1;
			
			Scores [i].isStrike = false;
			
			Scores [i].isSpare = false;
			
			Scores [i].firstBall = 0;
			
			Scores [i].secondBall = 0;
		}
		
		// Blanks both ball cells and the total cell for frames 1 to 10 in the on-screen table.
		for (int i = 1; i <= maxFrame; i++) {
			string cell;
			
			string valueText;
			
			cell = "cell_" + (i) + "_1";
			
			valueText = " ";
			
			scoreTable.SetCellValue (cell, valueText);
			
			cell = "cell_" + (i) + "_2";
			
			valueText = " ";
			
			scoreTable.SetCellValue (cell, valueText);
			
			string total_cell = "total_" + (i);
			
			string total_value = " ";
			
			scoreTable.SetCellValue (total_cell, total_value);
		}
		
		scoreTable.SetCellValue ("cell_" + maxFrame + "_3", " ");
		
		scoreTable.SetCellValue ("total_all", " ");
		
		if (manager && manager.MusicOn ())
			manager.PlayMusic ();
	}

	/// <summary>
	/// The order matters. CalResult updates the frame state first. Pins are settled only when the
	/// same rack stays for another ball, and FillScore then rewrites the table from the new state.
	/// timeForFirework is reset first so only a strike or spare in CalResult sets it.
	/// </summary>
	public override void RefreshResult ()
	{
		timeForFirework = 0f;
		CalResult ();
		if(!needNewFrame) bowlingSet.StablisePins();
		FillScore ();
		if (isEndGame && manager) {
			manager.SubmitScore (totalScore);
			manager.SubmitAchievement (totalStrike);
			manager.SaveBowlingScore (totalScore);
		}
	}

	/// <summary>
	/// Scores the ball just rolled from bowlingSet.Count, the number of pins still standing. It
	/// picks one of three cases: strike on a first ball, any other first ball, or a second ball.
	/// Each case settles earlier frames still waiting on bonus balls. A strike frame's own score
	/// stays -1 until two more balls are known.
	/// </summary>
	private void CalResult ()
	{
		
		// A first ball leaving no pins standing is a strike; isFirstBall stays true, so the next
		// ball opens a new frame.
		if (isFirstBall && bowlingSet.Count == 0) {
			Scores [frameNumber].isStrike = true;
			
			isFirstBall = true;
			
			// A spare in the previous frame followed by a strike is worth 20. When frameNumber is
			// 10, this was the single bonus ball after a tenth-frame spare, so the game ends.
			if (frameNumber - 1 >= 0 && Scores [frameNumber - 1].isSpare) {
				Scores [frameNumber - 1].scores = 20;
				if (frameNumber == 10)
					isEndGame = true;
			}
			
			// Two strikes in a row followed by a third make the older frame worth 30. When
			// frameNumber is 11, this was the last bonus ball after tenth-frame strikes.
			if (frameNumber - 2 >= 0 && Scores [frameNumber - 2].isStrike && Scores [frameNumber - 1].isStrike) {
				Scores [frameNumber - 2].scores = 30;
				
				if (frameNumber == 11)
					isEndGame = true;
			}
			
			if (!isEndGame)
				frameNumber++;
			
			if (!isEndGame)
				needNewFrame = true;
			
			timeForFirework = fireworkDisplayTime;
			
			firework_fired = false;
			
			isSpare = false;
		} else if (isFirstBall) {
			// For example, 3 pins standing gives firstBall 7.
			Scores [frameNumber].firstBall = 10 - bowlingSet.Count;
			
			isFirstBall = false;
			
			if (frameNumber - 1 >= 0 && Scores [frameNumber - 1].isSpare) {
				// A previous spare gets 10 plus this first ball: with 7 down, 17.
				Scores [frameNumber - 1].scores = 10 + Scores [frameNumber].firstBall;
				
				if (frameNumber == 10)
					isEndGame = true;
			}
			
			if (frameNumber - 2 >= 0 && Scores [frameNumber - 2].isStrike && Scores [frameNumber - 1].isStrike) {
				// After two strikes, the older frame gets 20 plus this ball: with 7 down, 27.
				Scores [frameNumber - 2].scores = 20 + Scores [frameNumber].firstBall;
				
				if (frameNumber == 11)
					isEndGame = true;
			}
		} else {
			isFirstBall = true;
			
			if (bowlingSet.Count == 0) {
				// this is a spare.
				Scores [frameNumber].isSpare = true;
				
				// The second ball takes whatever the first left: with firstBall 7, secondBall is
				// 3.
				Scores [frameNumber].secondBall = 10 - Scores [frameNumber].firstBall;
				
				if (frameNumber - 1 >= 0 && Scores [frameNumber - 1].isStrike) {
					Scores [frameNumber - 1].scores = 20;
				}
				
				timeForFirework = fireworkDisplayTime;
				
				firework_fired = false;
				
				isSpare = true;
				
				// frameNumber 10 here means a tenth-frame strike was followed by two bonus balls
				// making a spare, which ends the game. A spare in frame 9 instead moves on to
				// bonus slot 10.
				if (frameNumber == 10)
					isEndGame = true;
				else
					frameNumber++;
			} else {
				// For example, firstBall 7 and 1 pin standing give secondBall 2 and a frame score
				// of 9; a strike just before this frame then scores 19.
				Scores [frameNumber].secondBall = 10 - bowlingSet.Count - Scores [frameNumber].firstBall;
				
				Scores [frameNumber].scores = Scores [frameNumber].firstBall + Scores [frameNumber].secondBall;
				
				if (frameNumber - 1 >= 0 && Scores [frameNumber - 1].isStrike) {
					Scores [frameNumber - 1].scores = 10 + Scores [frameNumber].scores;
				}
				
				// An open pair of bonus balls after a tenth-frame strike ends the game, and so
				// does an open tenth frame. There, isFirstBall is left false so FillScore still
				// draws that frame's second ball.
				if (frameNumber == 10 && Scores [frameNumber - 1].isStrike) {
					isEndGame = true;
				} else if (frameNumber == 9) {
					isEndGame = true;
					
					isFirstBall = false;
				} else {
					frameNumber++;
				}
			}
			
			if (!isEndGame)
				needNewFrame = true;
			else
				needNewFrame = false;
		}
	}

	public override void CanCreateNewBall ()
	{
		needCreateBall = true;
	}

	/// <summary>
	/// Ending a throw only allows the next ball; createBall spawns it on the next Update if the
	/// game isn't over.
	/// </summary>
	public override void EndThrow ()
	{
		CanCreateNewBall ();
	}

	public override Manager GetManager ()
	{
		return manager;
	}
	
	
	private int frameNumber;
	
	private bool isFirstBall;
	
	public bool refreshResult;
	
	private int col_x, col_y;
	
	private int margin_x, margin_y;
	
	private int cell_width, cell_height;
	
	public int start_table_x, start_table_y;
	
	public int table_width, table_height;
	
	private int materialIdx = 0;
	
	private Vector3 originalZoomCameraPos;
	
	
	private bool isEndGame;
	
	private float timeForFirework;
	
	private bool isSpare;

	private bool needNewFrame;

	private bool isPause;

	/// <summary>
	/// Nothing here runs while the zoom camera is off, during the destination-camera view. Racking
	/// new pins through needNewFrame therefore waits until Update brings the main view back.
	/// </summary>
	void OnGUI ()
	{
		if (!zoomCamera.gameObject.active) {
			return;
		}

		
		if (needNewFrame) {
			bowlingSet.CreateNewFrame();
			needNewFrame = false;
		}
		
		if (isEndGame)
		{
			if (s_scale == 1)
				GUI.skin = guiSkin_big;
			else
				GUI.skin = guiSkin_small;
			
			// GUI.Window returns the rectangle after any drag from GUI.DragWindow, so it is stored
			// for the next pass.
			endGameMenuRect = GUI.Window (2, endGameMenuRect, doEndGameMenu, "", GUI.skin.GetStyle ("BrownWindow"));
			
		} 
		
		if (showOption)
		{
			if (s_scale == 1)
				GUI.skin = guiSkin_big;
			else
				GUI.skin = guiSkin_small;
			
			// While the options window is open, game time is frozen. The Instructions, Back and
			// Menu buttons in doOptionMenu set it back to 1.
			Time.timeScale = 0;
			
			optionMenuRect = GUI.Window (4, optionMenuRect, doOptionMenu, "", GUI.skin.GetStyle ("BrownWindow"));
		}
		
		// The tutorial's active state is reapplied every GUI pass from show_tutorial.
		if (show_tutorial) {
			showTutorial (true);
		} else {
			showTutorial (false);
		}
	}

	/// <summary>
	/// Draws the score sheet directly with GUI.Label, so it can only run inside OnGUI. Frames 0 to
	/// 4 fill one row and frames 5 onward drop by three cell heights, with i % 5 picking the
	/// column. Frames 9 to 11 share the last column, with bonus balls shifted right by thirds of a
	/// cell.
	/// </summary>
	private void FillScoreTable ()
	{
		col_x = start_table_x;
			
		col_y = start_table_y;
		
		totalScore = 0;
		
		totalStrike = 0;
		
		for (int i = 0; i <= frameNumber; i++) {
			if (i == frameNumber && isFirstBall) {
				continue;
			}
			
			
			if (Scores [i].isStrike)
				totalStrike++;
			
			if (i == 5)
				col_y += 3 * cell_height;
			
			if (i == 9) {
				if (Scores [i].isStrike) {
					GUI.Label (new Rect (col_x + margin_x / 3 + i % 5 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "X", GUI.skin.FindStyle ("BowlingTableText"));
				} else {
					GUI.Label (new Rect (col_x + margin_x / 3 + i % 5 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "" + Scores [i].firstBall, GUI.skin.FindStyle ("BowlingTableText"));
					
					if (isFirstBall || Scores [i].scores != -1) {
						if (Scores [i].isSpare) {
							GUI.Label (new Rect (col_x + margin_x / 3 + cell_width / 3 + i % 5 * cell_width, // X
							                 col_y + margin_y,  // Y
							                 28, // W
							                 28), "/", GUI.skin.FindStyle ("BowlingTableText"));
						} else {
							GUI.Label (new Rect (col_x + margin_x / 3 + cell_width / 3 + i % 5 * cell_width, // X
							                 col_y + margin_y,  // Y
							                 28, // W
							                 28), "" + Scores [i].secondBall, GUI.skin.FindStyle ("BowlingTableText"));
						}
					}
				}
				
				if (Scores [i].scores != -1) {
					GUI.Label (new Rect (col_x + margin_x + cell_width / 4 + i % 5 * cell_width, // X
					                 col_y + margin_y +  cell_height,  // Y
					                 28, // W
					                 28), "" + Scores [i].scores, GUI.skin.FindStyle ("BowlingTableScore"));
				}
			} else if (i == 10) {
				if (Scores [i].isStrike) {
					GUI.Label (new Rect (col_x + margin_x / 3 + cell_width / 3 + 4 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "X", GUI.skin.FindStyle ("BowlingTableText"));
				} else if (Scores [i].isSpare) {
					GUI.Label (new Rect (col_x + margin_x / 3 + cell_width / 3 + 4 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "/", GUI.skin.FindStyle ("BowlingTableText"));
				} else {
					GUI.Label (new Rect (col_x + margin_x / 3 + cell_width / 3 + 4 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "" + Scores [i].firstBall, GUI.skin.FindStyle ("BowlingTableText"));
				}
			} else if (i == 11) {
				if (Scores [i].isStrike) {
					GUI.Label (new Rect (col_x + margin_x / 3 + 2 * cell_width / 3 + 4 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "X", GUI.skin.FindStyle ("BowlingTableText"));
				} else {
					GUI.Label (new Rect (col_x + margin_x / 3 + 2 * cell_width / 3 + 4 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "" + Scores [i].firstBall, GUI.skin.FindStyle ("BowlingTableText"));
				}
			} else {
				if (Scores [i].isStrike) {
					GUI.Label (new Rect (col_x + margin_x + i % 5 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "X", GUI.skin.FindStyle ("BowlingTableText"));
				} else {
					GUI.Label (new Rect (col_x + margin_x + i % 5 * cell_width, // X
					                 col_y + margin_y,  // Y
					                 28, // W
					                 28), "" + Scores [i].firstBall, GUI.skin.FindStyle ("BowlingTableText"));
					
					if (isFirstBall || Scores [i].scores != -1) {
						if (Scores [i].isSpare) {
							GUI.Label (new Rect (col_x + margin_x + cell_width / 2 + i % 5 * cell_width, // X
							                 col_y + margin_y,  // Y
							                 28, // W
							                 28), "/", GUI.skin.FindStyle ("BowlingTableText"));
						} else {
							GUI.Label (new Rect (col_x + margin_x + cell_width / 2 + i % 5 * cell_width, // X
							                 col_y + margin_y,  // Y
							                 28, // W
							                 28), "" + Scores [i].secondBall, GUI.skin.FindStyle ("BowlingTableText"));
						}
					}
				}
				
				if (Scores [i].scores != -1) {
					GUI.Label (new Rect (col_x + margin_x + cell_width / 4 + i % 5 * cell_width, // X
					                 col_y + margin_y +  cell_height,  // Y
					                 28, // W
					                 28), "" + Scores [i].scores, GUI.skin.FindStyle ("BowlingTableScore"));
				}
			}
			
			totalScore += Scores [i].scores;
		}
		
		if (totalScore > 0) {
			GUI.Label (new Rect (col_x + margin_x + 5 * cell_width, // X
			                 start_table_y + cell_height * 2, // Y
			                 60, // W
			                 28), "" + totalScore, GUI.skin.FindStyle ("BowlingTotal"));
		}
	}

	/// <summary>
	/// Writes the same score sheet into named scoreTable cells instead of drawing. The names are
	/// "cell_F_B" for frame F (1 to 10) and ball slot B, "total_F" for a frame total, and
	/// "total_all". Bonus entries 10 and 11 go into the tenth frame's slots 2 and 3.
	/// </summary>
	private void FillScore ()
	{
		col_x = start_table_x;
			
		col_y = start_table_y;
		
		totalScore = 0;
		
		totalStrike = 0;
		
		string cell_name;
		
		for (int i = 0; i <= frameNumber; i++) {
			// A frame whose first ball has not yet been rolled is skipped while the game goes on, so
			// empty frames are never drawn; at the end the last frame is drawn.
			if (i == frameNumber && isFirstBall && !isEndGame) {
				continue;
			}
			
			
			if (Scores [i].isStrike)
				totalStrike++;
			
			if (i == 5)
				col_y += 3 * cell_height;
			
			if (i == 9) {
				if (Scores [i].isStrike) {
					
					cell_name = "cell_" + (i + 1) + "_1";
					
					scoreTable.SetCellValue (cell_name, "X");
					
				} else {
					cell_name = "cell_" + (i + 1) + "_1";
					
					scoreTable.SetCellValue (cell_name, "" + Scores [i].firstBall);
					
					if (isFirstBall || Scores [i].scores != -1) {
						if (Scores [i].isSpare) {
							cell_name = "cell_" + (i + 1) + "_2";
							
							scoreTable.SetCellValue (cell_name, "/");
						} else {
							cell_name = "cell_" + (i + 1) + "_2";
							
							scoreTable.SetCellValue (cell_name, "" + Scores [i].secondBall);
						}
					}
				}
				
				if (Scores [i].scores != -1) {
					cell_name = "total_" + (i + 1);
					
					scoreTable.SetCellValue (cell_name, "" + Scores [i].scores);
				}
			} else if (i == 10 && !Scores [9].isSpare) {
				if (Scores [i].isStrike) {
					cell_name = "cell_" + (maxFrame) + "_2";
					
					scoreTable.SetCellValue (cell_name, "X");
				} else if (Scores [i].isSpare) {
					cell_name = "cell_" + (maxFrame) + "_3";
					
					scoreTable.SetCellValue (cell_name, "/");
				} else {
					cell_name = "cell_" + (maxFrame) + "_2";
					
					scoreTable.SetCellValue (cell_name, "" + Scores [i].firstBall);
					
					if (isEndGame)
						scoreTable.SetCellValue ("cell_" + (maxFrame) + "_3", "" + Scores [i].secondBall);
				}
			} else if (i == 11 || i == 10) {
				if (Scores [i].isStrike) {
					cell_name = "cell_" + (maxFrame) + "_3";
					
					scoreTable.SetCellValue (cell_name, "X");
				} else {
					cell_name = "cell_" + (maxFrame) + "_3";
					
					scoreTable.SetCellValue (cell_name, "" + Scores [i].firstBall);
				}
			} else {
				if (Scores [i].isStrike) {
					cell_name = "cell_" + (i + 1) + "_1";
					
					scoreTable.SetCellValue (cell_name, "X");
				} else {
					cell_name = "cell_" + (i + 1) + "_1";
					
					scoreTable.SetCellValue (cell_name, "" + Scores [i].firstBall);
					
					if (isFirstBall || Scores [i].scores != -1) {
						if (Scores [i].isSpare) {
							cell_name = "cell_" + (i + 1) + "_2";
							
							scoreTable.SetCellValue (cell_name, "/");
						} else {
							cell_name = "cell_" + (i + 1) + "_2";
							
							scoreTable.SetCellValue (cell_name, "" + Scores [i].secondBall);
						}
					}
				}
				
				if (Scores [i].scores != -1) {
					cell_name = "total_" + (i + 1);
					
					scoreTable.SetCellValue (cell_name, "" + Scores [i].scores);
				}
			}
			
			// Scores of -1 mark frames still waiting on bonus balls, so they are left out of the
			// running total, as are the bonus balls themselves, already counted in the tenth frame.
			if (Scores [i].scores != -1 && i < maxFrame)
				totalScore += Scores [i].scores;
		}
		
		// A total of 0 leaves the grand-total cell blank.
		if (totalScore > 0) {
			cell_name = "total_all";
			
			scoreTable.SetCellValue (cell_name, "" + totalScore);	
		}
	}

	/// <summary>
	/// Runs after Awake. It records the spawn point, hides the start marker and racks the first
	/// pins with the graphics setting Awake read.
	/// </summary>
	void Start ()
	{
		if (start_kinematic) {
			activeObject.rigidbody.isKinematic = true;
		}
		
		
		if (startObject) {
			origLocation = startObject.transform.position;
			
			startObject.gameObject.active = false;
		}
		
		bowlingSet.SetHighGraphic(isHighGraphic);
		bowlingSet.CreateNewFrame();
	}
	
	public override void BallDestroyed()
	{
		isBallExist = false;
	}

	/// <summary>
	/// Spawns a ball only when one is allowed, the game is still on and no ball exists. The ball's
	/// timer stays stopped until thowBall starts it. With three materials, balls cycle through
	/// indices 0, 1, 2, 0.
	/// </summary>
	void createBall ()
	{
		if (needCreateBall && !isEndGame && !isBallExist) {
			gobj = (Transform)Instantiate (activeObject, startObject.transform.position, startObject.rotation);
			gobj.GetComponent<BallScript> ().bowlingScript = this.gameObject.GetComponent<BowlingScript> ();
			gobj.GetComponent<BallScript> ().lifeTime = ballLifeTime;
			gobj.renderer.sharedMaterial = materials [materialIdx];
			
			isBallExist = true;
			needCreateBall = false;
			thowObjName = gobj.name;
			gobj.GetComponent<BallScript> ().StopTimer ();
			
			hasThrow = false;
			
			materialIdx = (materialIdx + 1) % materials.Length;
		}
	}

	private bool isHighGraphic = false;

	private bool isHighResolution = false;

	
	/// <summary>
	/// Pause and the tutorial stop all per-frame work. Otherwise it spawns a ball, runs the camera
	/// switch, starts any firework, and advances the swipe state through press, move and release,
	/// tracked by isBegan.
	/// </summary>
	void Update ()
	{

		if (isPause)
			return;
		
		if (show_tutorial) {
			return;
		}
		
		createBall ();
		
		if (hasThrow && mainCamera.gameObject.active) {
			if (isBallExist) {
				// The switch happens once, while the thrown ball is between startDestCameraAtZ and
				// endOfBaseZ.
				if (gobj.transform.position.z < startDestCameraAtZ) {
					if (gobj.transform.position.z > endOfBaseZ && !destCamera.gameObject.active) {
						destCamera.gameObject.active = true;
						
						mainCamera.gameObject.active = false;
						
						zoomCamera.gameObject.active = false;

						startShowDestCamTime = Time.time;
					}
				}
			}
		} else if (destCamera && destCamera.gameObject.active && Time.time > startShowDestCamTime + timeAtDestCamera + timeForFirework) {
			mainCamera.gameObject.active = true;
			zoomCamera.gameObject.active = true;
			
			zoomCamera.transform.position = originalZoomCameraPos;
			
			destCamera.gameObject.active = false;
			
			firework_fired = true;
			
			timeForFirework = 0f;
		}
		
		// Starts the firework at most once per strike or spare, and only during the destination
		// view.
		if (destCamera.gameObject.active && timeForFirework > 0f && fireWork_left.gameObject.active == false && firework_fired == false) {
			fireWork_left.GetComponent<fireworkScript>().SetSpare(isSpare);
			
			fireWork_left.gameObject.active = true;
			
			firework_fired = true;
		}
		
		if (isBegan == false) {
			//-----------on touch down------------//
			if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began || Input.GetMouseButtonDown (0)) {
				// A swipe can begin only on the current ball, or on the launch base while a ball
				// exists.
				if (Hit (Input.mousePosition) == false) {
					return;
				}
				
				firstPoint = Input.mousePosition;
				
				startTime = Time.time;
				
				isBegan = true;
				
				prevPoint = firstPoint;
			}
		} else if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetMouseButton (0)) {
			//-----------on touch move------------//
			Vector2 curPoint = Input.mousePosition;
			
			// if the vertical movement is longer than horizontal we treat it as a fliping move of the kick
			if (Mathf.Abs (curPoint.y - firstPoint.y) < noActionDistance && 1f / yxAngleRatio * Mathf.Abs (curPoint.y - firstPoint.y) < Mathf.Abs (curPoint.x - firstPoint.x)) {
				// it it's a horizontal move in the circle
				if (allowMoveHorizontal && isBallExist && Mathf.Abs (curPoint.x - prevPoint.x) > 5f) {
					// The ball is made kinematic while dragged so physics doesn't move it against
					// the drag.
					gobj.rigidbody.isKinematic = true;
					
					// Translate works in the ball's local space, and the drag is negated, so the
					// ball moves opposite to the finger's x direction.
					gobj.transform.Translate (-(curPoint.x - prevPoint.x) / horizontalMoveScale, 0f, 0f);
					
					Vector3 newPos = gobj.transform.position;

					// Clamps the world x into the range from ballLimitXMoveRight to
					// ballLimitXMoveLeft.
					if (newPos.x > ballLimitXMoveLeft) {
						newPos.x = ballLimitXMoveLeft;

						gobj.transform.position=newPos;
					} else if (newPos.x < ballLimitXMoveRight) {
						newPos.x = ballLimitXMoveRight;

						gobj.transform.position=newPos;
					}
				} else {
					// or else we exit this kick sequence
					isBegan = false;
					return;
				}
			}
			prevPoint = curPoint;
		} else if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetMouseButtonUp (0)) {
			//-----------on touch end------------//
			lastPoint = Input.mousePosition;
			
			// Releases with too little vertical travel end the swipe without a throw.
			if (Mathf.Abs (lastPoint.y - firstPoint.y) < noActionDistance) {
				isBegan = false;
				
				return;
			}
				
			prevPoint = lastPoint;
			
			isBegan = false;
			
			if (firstPoint == lastPoint) {
				return;
			}
			
			if (lastPoint.x == firstPoint.x) {
				angle = 90;
			}
				 
			int ySign = 1;
				
			if (isPulled)
				ySign = -1;
					
			// A purely vertical swipe divides by zero, giving an infinite tangent and an angle of
			// 90. For example, 300 px up and 100 px right give tan 3 and about 71.6 degrees; the
			// same swipe to the left gives 108.4.
			tan = ySign * (lastPoint.y - firstPoint.y) / Mathf.Abs (lastPoint.x - firstPoint.x);

			angle = Mathf.Atan (tan) * Mathf.Rad2Deg;

			if (lastPoint.x < firstPoint.x) {
				angle = 90 + (90 - angle);
			}
				
			distance = Vector2.Distance (firstPoint, lastPoint);
				 
			endTime = Time.time;
			
			totalTime = endTime - startTime;
				 
			// Speed in pixels per second: 316 px in 0.2 s is about 1580, then clamped to
			// minVelocity..maxVelocity.
			velocity = distance / totalTime;

			touchVelocity = velocity;
			
			if (velocity < noActionVelocity) {
				return;
			}
			
			if (velocity < minVelocity)
				velocity = minVelocity;
			
			if (velocity > maxVelocity)
				velocity = maxVelocity;
			
			float adjAngle = 180 - angle;

			// adjAngle reverses the swipe angle, so a rightward swipe (71.6 degrees) gives x ≈ cos
			// 108.4 ≈ -0.32, and a straight swipe gives x = 0. The vector isn't normalised, so
			// sideways swipes add force on top of the vertical and depth parts.
			vectorForce = new Vector3 (Mathf.Cos (Mathf.Deg2Rad * adjAngle), this.ySign * Mathf.Sin (Mathf.Deg2Rad * vertAngle), -Mathf.Cos (Mathf.Deg2Rad * vertAngle));
			
			thowBall ();
		}
	}

	/// <summary>
	/// Adds spin torque on every physics step while a thrown ball exists; a slider value of 0 adds
	/// nothing.
	/// </summary>
	void FixedUpdate ()
	{
		if (isBallExist && hasThrow) {
			if (spinClockWise) {
				gobj.rigidbody.AddTorque (Vector3.up * spinValue * spinTorque);
			} else {
				gobj.rigidbody.AddTorque (Vector3.down * spinValue * spinTorque);
			}
		}
	}
	
	/// <summary>
	/// Releases the ball in order: make it non-kinematic, start its timer, then apply a single
	/// AddForce of vectorForce times force + velocity / velocityConst. hasThrow then enables spin
	/// and the camera switch.
	/// </summary>
	void thowBall ()
	{
		if (isBallExist) {
			bowlingSet.stopStartPhysics(false);
			
			float realForce = force + velocity / velocityConst;
			
			totalForce = realForce;
			
			gobj.rigidbody.isKinematic = false;
			
			gobj.GetComponent<BallScript> ().StartTimer ();
			
			gobj.rigidbody.AddForce (vectorForce * realForce);
			
			hasThrow = true;
			
			bowlingSet.StartCountingTime();
		}
	}

	/// <summary>
	/// Casts a 100-unit ray from Camera.main, not the mainCamera field, and matches objects by
	/// name. It returns false whenever the main camera is inactive.
	/// </summary>
	bool Hit (Vector2 pos)
	{
		if (Camera.main == null) {
			return false;
		}
		
		if (mainCamera && mainCamera.gameObject.active) {
			Ray ray = Camera.main.ScreenPointToRay (pos);
				
			RaycastHit hit;
			
			if (Physics.Raycast (ray, out hit, 100))
				{
				if ((isBallExist && hit.transform.name == lauchBase.transform.name) || hit.transform.name == thowObjName) {
					return true;
				}
			}
		}
		
		return false;
	}
}
