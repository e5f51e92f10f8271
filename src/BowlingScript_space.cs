/*
 * Runs one bowling lane scene: it turns a touch or mouse swipe on the ball into a launch angle and
 * force, spawns and throws balls, switches between the main camera and a destination camera while
 * a ball rolls, and writes each player's frames into the score display. Awake gets the Manager and
 * its ScoreCalc and picks the first player, and Start builds the first pin frame. Each Update then
 * creates a ball if one is due, drives the cameras, applies tilt or swipe steering, and reads the
 * throw gesture. Other scripts move the cycle on through the overrides (RefreshResult,
 * PrepareNextPlayer, EndThrow, CanCreateNewBall, BallDestroyed). The isBallExist, needCreateBall
 * and hasThrow flags decide when a ball may be made or thrown. In CPU mode the throw comes from
 * pin-pattern matching instead of a gesture.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
   
/// <summary>
/// Gets its lane objects, cameras and tuning values through the inspector, and gets scoring through
/// the Manager found in Awake.
/// </summary>
public class BowlingScript_space : BaseBowlingScript
{
	/// <summary>
	/// Accepted throw angles are clamped to [limitMinAngle, 180 - limitMinAngle] degrees, where 90
	/// means straight down the lane; the default 60 gives 60..120.
	/// </summary>
	public float limitMinAngle = 60;
	/// <summary>
	/// Easy CPU throws use a random angle in this range, truncated to whole degrees.
	/// </summary>
	public float cpuMinAngle = 80;
	public float cpuMaxAngle = 100;
	/// <summary>
	/// CPU power comes from the integer Random.Range, whose upper bound is exclusive, so the
	/// defaults give 500..799. That value becomes totalForce with no base force added.
	/// </summary>
	public int cpuMinForce = 500;
	public int cpuMaxForce = 800;
	
	/// <summary>
	/// Set in Awake to 180 - limitMinAngle, so the accepted angle range is symmetric about 90.
	/// </summary>
	private float limitMaxAngle;
	public bool hasLowerFloor = true;
	/// <summary>
	/// Balls travel toward negative z, so the rolling sound stops once the thrown ball's z drops
	/// below this value.
	/// </summary>
	public float stopRollingSoundAtZ = -42f;
	public float rotateForward = 1000; // rotate constant, bigger = faster
	public GameObject fireworkAll;
	/// <summary>
	/// In follow mode the destination camera is kept this far behind the ball along z.
	/// </summary>
	public float followDistance = 19.0f;
	/// <summary>
	/// Divides the horizontal swipe distance before the angle is computed. Awake sets it to 4,
	/// which pulls throws toward 90 degrees.
	/// </summary>
	private float x_angle_factor = 1.5f;
	/// <summary>
	/// Divides totalForce to give the roll torque applied at launch.
	/// </summary>
	public float torqueConst = 7f;
	public float resetDuration = 7.0f;
	
	/// <summary>
	/// Smoothing time for the destination camera's y movement; Awake sets it to 1.25 when a Manager
	/// is found.
	/// </summary>
	private float smoothTimeDestCamera = 1f;
	public bool isBallContinuousDynamic = false;
	public float ballLifeTime = 4f;
	/// <summary>
	/// Awake scales this rectangle by s_scale, and centers it horizontally on iPad.
	/// </summary>
	public Rect endGameMenuRect = new Rect(100, 100, 400, 500);
	
	public GameControlScript scoreDisplayScript;
	public float timeScale = 1f;
	public bool smoothCameraFollow;
	
	public Material[] ballMaterials;
	public BallMatsScript ballMatScript;
	/// <summary>
	/// Template that createBall clones for each new ball; the clone is held in gobj.
	/// </summary>
	public Transform activeObject; // the active ball
	public Vector3 mainCamera_newLoc;
	
	// for selecting pins
	public Camera ballSelectingCamera; 
	public Camera pinSelectingCamera;
	
	/// <summary>
	/// Sign of the vertical part of the launch vector.
	/// </summary>
	public int ySign = 1;
	/// <summary>
	/// Swipe steering only works while the ball's z is greater than this line's z. Update reads the
	/// position again every frame.
	/// </summary>
	public Transform ControlLimitLine; //this Transform is located where is the Line begin
	private float limitConttrol_z;
	
	private float startCountReset;
	/// <summary>
	/// Base launch force. UpdateDestCamForceMode replaces it with forceDestCamFollowMode or
	/// forceDestCamStaticMode, and a player throw uses totalForce = force + velocity *
	/// velocityConst.
	/// </summary>
	private float force = 20f; 
	public float spinTorque = 1000.0f; //the power that spin the ball away from the direction
	public float vertAngle = 10f;
	
	/// <summary>
	/// Released swipes slower than this many screen pixels per second are ignored.
	/// </summary>
	public float noActionVelocity = 50f; 
	
	/// <summary>
	/// Swipes whose vertical travel is below this many pixels are not throws. While the finger
	/// moves, mostly flat drags below it count as horizontal repositioning.
	/// </summary>
	public float noActionDistance = 50f; 
	/// <summary>
	/// Released swipes flatter than this angle, or steeper than 180 minus it, are dropped. Its
	/// tangent also sets the split between repositioning drags and throws.
	/// </summary>
	public float noActionHorizontalAngle = 30f;
	/// <summary>
	/// The ball's x is clamped to [ballLimitXMoveRight, ballLimitXMoveLeft] while it is
	/// repositioned. Screen-right moves the ball toward negative x, so the left limit is the larger
	/// one.
	/// </summary>
	public float ballLimitXMoveLeft = 4.9f;
	public float ballLimitXMoveRight = -3.7f;
	/// <summary>
	/// Screen pixels per world unit when the ball is dragged sideways before a throw.
	/// </summary>
	public float horizontalMoveScale = 30f;
	/// <summary>
	/// Swipe velocity is clamped to [minVelocity, maxVelocity]. With both at 200, every accepted
	/// swipe gives velocity 200 and totalForce = force + 200 * velocityConst.
	/// </summary>
	public float minVelocity = 200;
	public float maxVelocity = 200;
	public float velocityConst = 1;
	public float adjConst = 1;
	
	// Materials and Setting related
	private bool isBegan = false;
	public bool allowMoveHorizontal = false;
	private Time timeCount;
	/// <summary>
	/// hasThrow is true from the launch until the next ball is created. needCreateBall asks
	/// createBall to spawn a ball on the next Update.
	/// </summary>
	private bool hasThrow = false;
	private bool needCreateBall = false;
	/// <summary>
	/// The ball currently on the lane, cloned from activeObject.
	/// </summary>
	private Transform gobj;
	/// <summary>
	/// Name of the spawned ball; Hit compares raycast hits against it.
	/// </summary>
	private string thowObjName;

	public BallSetSelectionScript ballSetSelectionScript;	
	public PinSetSelectionScript pinSetSelectionScript;
	public BowlingSetScript bowlingSet;
	
	/// <summary>
	/// Frame number used for the cell ids of the last frame and its bonus rolls.
	/// </summary>
	private int maxFrame = 10;
	
	private Vector2 prevPoint;
	private bool movingObject = false;//flag to see if the object is moved
	/// <summary>
	/// tan(noActionHorizontalAngle); with 30 degrees this is about 0.577.
	/// </summary>
	private float yxAngleRatio = 0f;
	public float timeAtDestCamera = 2f;
	/// <summary>
	/// In static camera mode the destination camera turns on once the ball's z is between
	/// endOfBaseZ and startDestCameraAtZ, so the defaults give -25 &lt; z &lt; -7.
	/// </summary>
	public float startDestCameraAtZ = -7;
	public float endOfBaseZ = -25f;
	public float fireworkDisplayTime = 3f;
	public bool destCameraFollowY;
	public Vector3 destCameraStatic;
	public Vector3 destCameraStartPos;
	/// <summary>
	/// In follow mode the destination camera tracks the ball until its z reaches destCameraToPos.z.
	/// </summary>
	public Vector3 destCameraToPos;
	private Vector3 tmpDestCameraLoc;
	
	private Vector3 destCameraVelocity;
	/// <summary>
	/// Makes bowlingSet.StartCountingTime run once per roll, whether the camera logic or
	/// OnEndBallLifeTime gets there first.
	/// </summary>
	private bool startTimeCountDestCam;

	public bool start_kinematic;
	private float startShowDestCamTime = 0f;
	public Camera mainCamera;
	private Vector3 mainCamera_origLoc;
	public Camera destCamera;
	
	private bool isBallExist = false;
	/// <summary>
	/// Index into the ball materials that cycles from ball to ball and wraps back to 0.
	/// </summary>
	private int materialIdx;
	
	public Transform startObject;
	public Transform lauchBase;
	
	private Manager manager;
	private bool isHighGraphic;
	/// <summary>
	/// UI scale: 1 on high resolution, 0.5 otherwise.
	/// </summary>
	private float s_scale = 1f;
	private bool isHighResolution = false;

	private bool showOption = false;
	private bool show_tutorial = false;
	private bool hasMoveLowerFloor = false;
	private bool showEndGame = false;
	private bool isPause = false;
	public ScoreTableScript scoreTable;
	public Vector3 origLocation;
	public Vector3 hitLocation;
	private ScoreCalc.playerClass currentPlayer = null;
	public Vector2 firstPoint;
	public Vector2 lastPoint;
	public Vector3 vectorForce;
	public float forceDestCamFollowMode;
	public float forceDestCamStaticMode;
	public float totalForce;
	public float tan;
	public float angle;
	private float distance;
	public float startTime;
	public float endTime;
	public float totalTime;
	public float velocity;
	public float touchVelocity;
	
	/// <summary>
	/// One entry per pin, with index i for pin i+1: 1 when the pin stands, 0 when it is down.
	/// </summary>
	private int[] pins_left = new int[10];
	
	private int[] ballMaterialIds;
	private ScoreCalc scoreCalc;
	
	/// <summary>
	/// Standing pins, in the same layout as pins_left, that the CPU targeting reads.
	/// </summary>
	private int[] cpu_pins_left = new int[10];
	
	private GameObject ballEffect;

	/// <summary>
	/// Steering force. Only x is ever set; createBall resets it to zero so steering from one ball
	/// does not carry to the next.
	/// </summary>
	Vector3 dir  = Vector3.zero;
	public float tiltForce = 1200f;
	public float horizontalForce = 5f;
	/// <summary>
	/// Caps the pixel delta of one swipe-steering frame; with 20, a 35-pixel drag counts as 20.
	/// </summary>
	public float limitXHorForce = 20f;
	private Vector3 prevWipePoint;
	float prevBallLoc = 0f;
	float startBallObstacleCountTime;
	bool startHitObstacle = false;

	/// <summary>
	/// Pairs a comma-separated list of pin numbers with the pin the CPU should aim at when that
	/// pattern best matches the standing pins.
	/// </summary>
	private class CPUmatchedPattern {
		private string pattern;
		private int hitPin;
	
		public CPUmatchedPattern(string pat,int hit) {
			this.pattern = pat;
			this.hitPin = hit;
		}
		
		/// <summary>
		/// Counts standing pins whose number is one of the pattern's numbers. For example, pins 6
		/// and 10 standing against "6,9,10" gives 2. A pins array shorter than 10 throws.
		/// </summary>
		public int countMatched(int[] pins) {
			int count = 0;
			for (int i=0;i<10;i++) {
				if (pins[i] == 1) {
					string pinStr = string.Empty+(i+1);
					// Commas are wrapped around both sides so that pin "1" does not match inside
					// "10".
					if ((","+this.pattern+",").Contains(","+pinStr+",")) {
						count++;
					}
				}
			}
			
			return count;
		}
		
		public int getHitPin() {
			return hitPin;
		}
	}
	
	/// <summary>
	/// Filled by initCPUMode. Selection keeps the first pattern with the highest count, so list
	/// order breaks ties.
	/// </summary>
	private List<CPUmatchedPattern> cpuPattern = new List<CPUmatchedPattern>();
	
	/// <summary>
	/// Shared by ScoreDisplayReady and Update. Whichever runs first clears it, and the other then
	/// skips its first-time step.
	/// </summary>
	bool firsttime = true;
	/// <summary>
	/// In single mode a new ball is requested this many seconds after CanCreateNewBall.
	/// </summary>
	float waitTimeToCreateBall = 1.0f;
	bool startWaitToCreateBall = false;
	float startWaitToCreateBallTime = 0;
	bool canDisplayBanner;
	
	/// <summary>
	/// Steps that later code depends on: it fixes the portrait orientation and derived ratios,
	/// caches the main camera's start position, loads settings and the first player from the
	/// Manager, then scales the end-game menu and prepares the camera and pattern state.
	/// </summary>
	void Awake() {
	
		// Replaces the field's initial value, so the angle factor is 4 whatever the declaration
		// says.
		x_angle_factor = 4f;
		Screen.orientation = ScreenOrientation.Portrait;
		yxAngleRatio = Mathf.Tan(Mathf.Deg2Rad*noActionHorizontalAngle);
		limitMaxAngle = 180 - limitMinAngle;
		
		mainCamera_origLoc = mainCamera.transform.position;
	
		GameObject managerObj = GameObject.Find("Manager");
		if (managerObj) {
			manager = managerObj.GetComponent<Manager>();
			if (manager) {
				isHighGraphic = manager.IsHighGraphic();
				isHighResolution = manager.IsHighResolution();
				scoreCalc = manager.GetScoreCalc();
				// The score state is reset and players are set up before GetNextPlayer returns the
				// first one to bowl.
				scoreCalc.Reset();
				scoreCalc.SetupPlayer();
				currentPlayer = scoreCalc.GetNextPlayer();
				ballMaterialIds = new int[10];
				smoothTimeDestCamera = 1.25f;
			}
			
			// Sets the base force and the destination camera's start position for the current
			// camera mode.
			UpdateDestCamForceMode();
		}
		
		if (isHighResolution) {
			s_scale = 1f;
		} else {
			s_scale = 0.5f;
		}
		
		// On low resolution the default 400x500 rectangle at (100,100) becomes 200x250 at (50,50).
		endGameMenuRect.width = endGameMenuRect.width * s_scale;
		endGameMenuRect.height = endGameMenuRect.height * s_scale;
		endGameMenuRect.x = endGameMenuRect.x * s_scale;
		endGameMenuRect.y = endGameMenuRect.y * s_scale;
		
		if (manager && manager.IsIpad()) {
			endGameMenuRect.x = (Screen.width-endGameMenuRect.width)/2;
		}

		limitConttrol_z = ControlLimitLine.position.z;

		// Links the template ball to this script; createBall also sets the link on each clone.
		activeObject.GetComponent<BallScript>().SetBowlingScript(gameObject.GetComponent<BowlingScript_space>());
		
		if (manager && manager.MusicOn()) {
			manager.PlayMusic();
		}

		// Closing both selectors turns on the main camera, turns off the selection cameras, and
		// puts any banner at the top.
		BallSelectedClose();
		PinSelectedClose();
		
		if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.SingleMode) {
			isBallExist = false;
		}
		// The CPU pattern table is built once here, based on the CPU difficulty the Manager
		// reports.
		if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.CPUMode) {
			initCPUMode();
		}
	}
	
	/// <summary>
	/// Builds cpuPattern. Every table starts with single pins mapped to themselves, followed by
	/// groups mapped to a pin to aim at. Challenging mode gets a short table, and any other
	/// difficulty gets a longer one with more groups. A group beats a single pin only when it
	/// matches more standing pins; on a tie the earlier entry wins.
	/// </summary>
	private void initCPUMode() {
		if (manager.getCPUMode() == Manager.CPUMode.Challenging) {
			CPUmatchedPattern p1 = new CPUmatchedPattern("1",1);
			cpuPattern.Add(p1);
			CPUmatchedPattern p2 = new CPUmatchedPattern("2",2);
			cpuPattern.Add(p2);
			CPUmatchedPattern p3 = new CPUmatchedPattern("3",3);
			cpuPattern.Add(p3);
			CPUmatchedPattern p4 = new CPUmatchedPattern("4",4);
			cpuPattern.Add(p4);
			CPUmatchedPattern p5 = new CPUmatchedPattern("5",5);
			cpuPattern.Add(p5);
			CPUmatchedPattern p6 = new CPUmatchedPattern("6",6);
			cpuPattern.Add(p6);
			CPUmatchedPattern p7 = new CPUmatchedPattern("7",7);
			cpuPattern.Add(p7);
			CPUmatchedPattern p8 = new CPUmatchedPattern("8",8);
			cpuPattern.Add(p8);
			CPUmatchedPattern p9 = new CPUmatchedPattern("9",9);
			cpuPattern.Add(p9);
			CPUmatchedPattern p10 = new CPUmatchedPattern("10",10);
			cpuPattern.Add(p10);
			
			CPUmatchedPattern pg1 = new CPUmatchedPattern("2,7",4);
			cpuPattern.Add(pg1);
			
			CPUmatchedPattern pg2 = new CPUmatchedPattern("3,10",6);
			cpuPattern.Add(pg2);

			CPUmatchedPattern pg3 = new CPUmatchedPattern("4,6",4);
			cpuPattern.Add(pg3);
			
			CPUmatchedPattern pgg1 = new CPUmatchedPattern("6,9,10",6);
			cpuPattern.Add(pgg1);
			
			CPUmatchedPattern pggg1 = new CPUmatchedPattern("1,3,5,6,9,10",3);
			cpuPattern.Add(pggg1);
			
			CPUmatchedPattern pgg2 = new CPUmatchedPattern("4,7,8",4);
			cpuPattern.Add(pgg2);
			
			CPUmatchedPattern pggg2 = new CPUmatchedPattern("1,2,4,5,7,8",2);
			cpuPattern.Add(pggg2);
			
			CPUmatchedPattern pggg3 = new CPUmatchedPattern("1,2,3,4,5,6",1);
			cpuPattern.Add(pggg3);
		} else {
			CPUmatchedPattern p1 = new CPUmatchedPattern("1",1);
			cpuPattern.Add(p1);
			CPUmatchedPattern p2 = new CPUmatchedPattern("2",2);
			cpuPattern.Add(p2);
			CPUmatchedPattern p3 = new CPUmatchedPattern("3",3);
			cpuPattern.Add(p3);
			CPUmatchedPattern p4 = new CPUmatchedPattern("4",4);
			cpuPattern.Add(p4);
			CPUmatchedPattern p5 = new CPUmatchedPattern("5",5);
			cpuPattern.Add(p5);
			CPUmatchedPattern p6 = new CPUmatchedPattern("6",6);
			cpuPattern.Add(p6);
			CPUmatchedPattern p7 = new CPUmatchedPattern("7",7);
			cpuPattern.Add(p7);
			CPUmatchedPattern p8 = new CPUmatchedPattern("8",8);
			cpuPattern.Add(p8);
			CPUmatchedPattern p9 = new CPUmatchedPattern("9",9);
			cpuPattern.Add(p9);
			CPUmatchedPattern p10 = new CPUmatchedPattern("10",10);
			cpuPattern.Add(p10);
			
			CPUmatchedPattern pg1 = new CPUmatchedPattern("2,7",4);
			cpuPattern.Add(pg1);
			
			CPUmatchedPattern pg2 = new CPUmatchedPattern("3,10",6);
			cpuPattern.Add(pg2);

			CPUmatchedPattern pg3 = new CPUmatchedPattern("4,6",4);
			cpuPattern.Add(pg3);
			
			CPUmatchedPattern pg4 = new CPUmatchedPattern("7,8",4);
			cpuPattern.Add(pg4);
			
			CPUmatchedPattern pg5 = new CPUmatchedPattern("9,10",6);
			cpuPattern.Add(pg5);
			
			CPUmatchedPattern pg6 = new CPUmatchedPattern("3,6",3);
			cpuPattern.Add(pg6);
			
			CPUmatchedPattern pg7 = new CPUmatchedPattern("6,10",6);
			cpuPattern.Add(pg7);
			CPUmatchedPattern pg8 = new CPUmatchedPattern("1,3",9);
			cpuPattern.Add(pg8);
			CPUmatchedPattern pg9 = new CPUmatchedPattern("1,2",8);
			cpuPattern.Add(pg9);
			
			CPUmatchedPattern pg10 = new CPUmatchedPattern("2,4",8);
			cpuPattern.Add(pg10);
			
			CPUmatchedPattern pg11 = new CPUmatchedPattern("4,7",4);
			cpuPattern.Add(pg11);
			
			CPUmatchedPattern pgg1 = new CPUmatchedPattern("2,4,7",4);
			cpuPattern.Add(pgg1);
			
			CPUmatchedPattern pgg2 = new CPUmatchedPattern("3,6,10",6);
			cpuPattern.Add(pgg2);
			
			CPUmatchedPattern pgg3 = new CPUmatchedPattern("1,2,4",2);
			cpuPattern.Add(pgg3);
			
			CPUmatchedPattern pgg4 = new CPUmatchedPattern("1,3,6",3);
			cpuPattern.Add(pgg4);
			
			CPUmatchedPattern pgg5 = new CPUmatchedPattern("4,7,8",4);
			cpuPattern.Add(pgg5);
			
			CPUmatchedPattern pgg6 = new CPUmatchedPattern("6,9,10",6);
			cpuPattern.Add(pgg6);
			
			CPUmatchedPattern pgg7 = new CPUmatchedPattern("2,4,7,8",4);
			cpuPattern.Add(pgg7);
			
			CPUmatchedPattern pgg8 = new CPUmatchedPattern("3,6,9,10",6);
			cpuPattern.Add(pgg8);
			
			CPUmatchedPattern pgg9 = new CPUmatchedPattern("4,7,6,10",4);
			cpuPattern.Add(pgg9);
			
			CPUmatchedPattern pgg10 = new CPUmatchedPattern("3,6,7,10",6);
			cpuPattern.Add(pgg10);
			
			CPUmatchedPattern pgg11 = new CPUmatchedPattern("2,4,7,10",4);
			cpuPattern.Add(pgg11);
			
			CPUmatchedPattern pgg12 = new CPUmatchedPattern("2,4,5,7,8",2);
			cpuPattern.Add(pgg12);
			
			CPUmatchedPattern pgg13 = new CPUmatchedPattern("3,5,6,9,10",3);
			cpuPattern.Add(pgg13);
			
			CPUmatchedPattern pggg1 = new CPUmatchedPattern("1,2,4,5,7,8",2);
			cpuPattern.Add(pggg1);
			
			CPUmatchedPattern pggg2 = new CPUmatchedPattern("1,3,5,6,9,10",3);
			cpuPattern.Add(pggg2);
			
			CPUmatchedPattern pggg4 = new CPUmatchedPattern("1,2,4,5,7,8,9",2);
			cpuPattern.Add(pggg4);
			
			CPUmatchedPattern pggg5 = new CPUmatchedPattern("1,3,5,6,8,9,10",3);
			cpuPattern.Add(pggg5);
			
			CPUmatchedPattern pggg6 = new CPUmatchedPattern("1,2,3,4,5,7,8,9",2);
			cpuPattern.Add(pggg6);
			
			CPUmatchedPattern pggg7 = new CPUmatchedPattern("1,2,3,5,6,8,9,10",3);
			cpuPattern.Add(pggg7);
							
			CPUmatchedPattern pggg3 = new CPUmatchedPattern("1,2,3,4,5,6,7,8,9",1);
			cpuPattern.Add(pggg3);
		}
	}
	
	/// <summary>
	/// Picks the pin the CPU aims at in Challenging mode. A full rack returns 1. Otherwise it keeps
	/// the pattern with the most standing pins matched. For example, with pins 6, 9 and 10
	/// standing, pattern "6" first gives 1, then "6,9,10" gives 3 and sets pin 6, and
	/// "1,3,5,6,9,10" also gives 3, which is not greater, so 6 stays. With no pins standing, every
	/// count is 0 and 1 is returned.
	/// </summary>
	private int getHitPinChallengingMode() {
		int maxCountMatched = 0;
		int hitPin = 1;
		
		// if all pins are still standing, pick the pin number 1
		bool allPinsStanding = true;
		for (int i=0;i<10;i++) {
			if (cpu_pins_left[i] == 0) {
				allPinsStanding = false;
				break;
			}
		}
		if (allPinsStanding) {
			return 1;
		}
		
		foreach(CPUmatchedPattern a in cpuPattern) {
			int matched = a.countMatched(cpu_pins_left);
			if (matched > maxCountMatched) {
				maxCountMatched = matched;
				hitPin = a.getHitPin();
			}
		}
		
		Debug.Log("Target pin: " + hitPin);
		return hitPin;
	}

	/// <summary>
	/// Uses the same selection as the Challenging version over cpuPattern, so the difference
	/// between difficulties comes from the table initCPUMode built.
	/// </summary>
	private int getHitPinHardToWinMode() {
		int maxCountMatched = 0;
		int hitPin = 1;
		
		// if all pins are still standing, pick the pin number 1
		bool allPinsStanding = true;
		for (int i=0;i<10;i++) {
			if (cpu_pins_left[i] == 0) {
				allPinsStanding = false;
				break;
			}
		}
		if (allPinsStanding) {
			return 1;
		}
		
		foreach(CPUmatchedPattern a in cpuPattern) {
			int matched = a.countMatched(cpu_pins_left);
			if (matched > maxCountMatched) {
				maxCountMatched = matched;
				hitPin = a.getHitPin();
			}
		}
		
		Debug.Log("Target pin: " + hitPin);
		return hitPin;
	}
	
	/// <summary>
	/// Turns a target pin into a throw angle measured like player throws, where 90 is straight down
	/// the lane. The ball's start x is jittered by up to 1 unit to each side. The slope dx/dz gives
	/// the deviation from the lane axis. For example, dx = 2 and dz = -20 give slope -0.1, atan
	/// about -5.71 degrees, and a result of about 95.71. Launched, that gives a small positive x
	/// component, toward the pin. It also writes the angle field as a side effect.
	/// </summary>
	private float getAngle(int pin) {
		Vector3 pinLoc = bowlingSet.getPinLoc(pin);
		Vector3 ballLoc = startObject.position;
		ballLoc.x = ballLoc.x + UnityEngine.Random.Range(-1f,1f);
		// Equal x means straight ahead, and equal z would divide by zero, so both return 90.
		if (pinLoc.x == ballLoc.x || pinLoc.z == ballLoc.z) {
			return 90f;
		}
		float slope = (pinLoc.x - ballLoc.x) / (pinLoc.z - ballLoc.z);
		angle = Mathf.Atan(slope) * Mathf.Rad2Deg;
		return 90f - angle;
	}
	
	public override bool IsPause() {
		return this.isPause;
	}
	
	/// <summary>
	/// Clears isBegan so a swipe in progress when the game pauses is dropped.
	/// </summary>
	public override void Pause(bool flag) {
		this.isPause = flag;
		isBegan = false;
	}
	
	/// <summary>
	/// Follow mode starts the destination camera at destCameraStartPos; static mode parks it at
	/// destCameraStatic. Each mode has its own base force.
	/// </summary>
	public override void UpdateDestCamForceMode() {
		if (manager && manager.GetDestCameraMode() == Manager.DestCameraMode.Follow) {
			this.force = forceDestCamFollowMode;
			this.destCamera.transform.position = destCameraStartPos;
		} else {
			this.force = forceDestCamStaticMode;
			this.destCamera.transform.position = destCameraStatic;
		}
	}
	
	/// <summary>
	/// While hasLowerFloor is set, Update does nothing until this is called with true.
	/// </summary>
	public void SetMoveLowerFloor(bool flg) {
		this.hasMoveLowerFloor = flg;
	}
	
	/// <summary>
	/// Each back button has the Manager check the player's selection, closes the selector, resumes
	/// the display and unpauses, then reapplies the ball or pin skin.
	/// </summary>
	public override void ButtonPressed(String name) {
		if (name == "OptionButton") {
			showOption = true;
		} else if (name == "BallSelectionBackButton") {
			manager.CheckBallSelection();
			BallSelectedClose();
			scoreDisplayScript.Resume();
			isPause = false;
			SetNewBallSkin();
		} else if (name == "PinSelectionBackButton") {
			manager.CheckPinSelection();
			PinSelectedClose();
			scoreDisplayScript.Resume();
			isPause = false;
		bowlingSet.SetNewPinSkin();
		}
	}
	
	/// <summary>
	/// Returns false only while a ball sits on the lane unthrown and no new ball is pending.
	/// </summary>
	public override bool CanShowContinueButton() {
		if ((isBallExist && !needCreateBall && !hasThrow)) {
			return false;
		}
		return true;
	}
	
	public void SetupOption() {
		showOption = true;
	}
	
	private void PromptPlayer() {
		scoreDisplayScript.setPlayerNameTurn(scoreCalc.GetPromptPlayer());
	}
	
	/// <summary>
	/// CalResult scores the roll from bowlingSet.Count first. The pin count is shown only for rolls
	/// that are neither strike nor spare, and a strike name only when a combo came back. After the
	/// pin triangle is refreshed, the rack is either steadied for the next ball or rebuilt,
	/// depending on whether the player needs a new frame.
	/// </summary>
	public override void RefreshResult() {
		if (currentPlayer != null) {
			int pinCount;
			String combo = string.Empty;
			scoreCalc.CalResult(currentPlayer, bowlingSet.Count, out pinCount, out combo);
			if (!isSpare() && !isStrike()) {
				scoreDisplayScript.showPinCount(pinCount);
			}
			if (isStrike() && combo != string.Empty) {
				scoreDisplayScript.showStrikeName(combo);
			}
			GetPinsLeft();
			FillPinsTriangle();
			if (!currentPlayer.needNewFrame) {
				bowlingSet.StablisePins();
			} else {
				bowlingSet.CreateNewFrame();
			}
		}
	}
	
	public override bool isGutter() {
		if (currentPlayer != null && currentPlayer.isGutter) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// At game end it reports the current frame. Otherwise it reports the previous frame, only when
	/// a new frame is due and that frame's firstBall is 0.
	/// </summary>
	public override bool isStrike() {
		if (currentPlayer != null && currentPlayer.isEndGame) {
			return currentPlayer.Scores[currentPlayer.frameNumber].isStrike;
		} else if (currentPlayer != null && currentPlayer.frameNumber>0 && currentPlayer.needNewFrame && currentPlayer.Scores[currentPlayer.frameNumber-1].firstBall==0) {
			return currentPlayer.Scores[currentPlayer.frameNumber-1].isStrike;
		}
		return false;
	}
	
	/// <summary>
	/// At game end it reports the current frame. Otherwise it reports the previous frame once the
	/// player is back on a first ball.
	/// </summary>
	public override bool isSpare() {
		if (currentPlayer != null && currentPlayer.isEndGame) {
			return currentPlayer.Scores[currentPlayer.frameNumber].isSpare;
		} else if (currentPlayer != null && currentPlayer.frameNumber> 0 && currentPlayer.isFirstBall) {
			return currentPlayer.Scores[currentPlayer.frameNumber-1].isSpare;
		}
		return false;
	}
	
	public override void ShowEndGameScreen() {
		scoreDisplayScript.ShowEndGame();
	}
		
	/// <summary>
	/// Turns pass to the next player only when the current one has finished a frame or the game.
	/// When every player is done, the UI is hidden and the fireworks turn on.
	/// </summary>
	public override void PrepareNextPlayer() {
		if (currentPlayer != null) {
			if (currentPlayer.needNewFrame || currentPlayer.isEndGame) {
				// return the player status to pick the new frame
				if (!scoreCalc.IsAllEnd()) {
					currentPlayer = scoreCalc.GetNextPlayer();
					PromptPlayer();
				} else {
					scoreDisplayScript.HideAll();
					fireworkAll.SetActive(true);
				}
			}
		}
	}
	
	private void GetPinsLeft() {
		bowlingSet.GetPinsExist(pins_left);
	}
	
	/// <summary>
	/// Pin i+1 is hidden in the triangle when pins_left[i] is 0, so the display matches the rack.
	/// </summary>
	public override void FillPinsTriangle() {
		if (scoreDisplayScript == null) {
			return;
		}
		scoreDisplayScript.showTrianglePin(true);
		bowlingSet.GetPinsExist(pins_left);
		for (int i=0;i<10;i++) {
			if (pins_left[i] == 0) {
				scoreDisplayScript.hidePin(i+1, true);
			} else {
				scoreDisplayScript.hidePin(i+1, false);
			}
		}
	}
	
	/// <summary>
	/// In multi-player and CPU modes the first call shows the current player's name; single mode
	/// shows none.
	/// </summary>
	public override void ScoreDisplayReady() {
		if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.SingleMode) {
			return;
		}
		if (firsttime) {
			scoreDisplayScript.setPlayerNameTurn(currentPlayer.playerName);
			scoreDisplayScript.setPlayerName(currentPlayer.playerName);
			firsttime = false;
		}
	}
	
	/// <summary>
	/// Single mode starts a timer that Update turns into needCreateBall after waitTimeToCreateBall
	/// seconds; other modes request the ball at once.
	/// </summary>
	public override void CanCreateNewBall() {
		if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.SingleMode) {
			startWaitToCreateBall = true;
			startWaitToCreateBallTime = Time.time;

		} else {
			needCreateBall = true;
		}
	}
	
	public override void FillScoreUI() {
		FillScoreUI(currentPlayer);
	}
	
	/// <summary>
	/// Clears the scorecard and redraws it from frame 0 up to the player's current frame. Indexes
	/// 0..8 are normal frames and index 9 is the last frame. Indexes 10 and 11 hold the bonus
	/// rolls, written into slots 2 and 3 of frame maxFrame. A scores value of -1 marks a frame not
	/// settled yet, whose running total is left blank. Zero pins show as "-", a strike as "X" and a
	/// spare as "/".
	/// </summary>
	private void FillScoreUI(ScoreCalc.playerClass player) {
		String cellId;
		if (player == null) {
			return;
		}
		
		scoreDisplayScript.ClearAllCells();
		scoreDisplayScript.setPlayerName(currentPlayer.playerName);
		// The total is rebuilt from the settled frames; bonus indexes 10 and 11 are not added on
		// their own.
		player.totalScore = 0;
		for (int k=0;k<=player.frameNumber;k++) {
			if (k == 9) {		
				if (player.Scores[k].isStrike) {
					cellId = "cell_"+(k+1)+"_1";
					scoreDisplayScript.SetCellValue(cellId, "X");
				} else if (player.Scores[k].isSpare) {
					cellId = "cell_"+(k+1)+"_1";
					scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
					cellId = "cell_"+(k+1)+"_2";
					scoreDisplayScript.SetCellValue(cellId, "/");
				} else {
					if (!player.isFirstBall) {
						cellId = "cell_"+(k+1)+"_1";
						if (player.Scores[k].firstBall != 0) {
							scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
						} else {
							scoreDisplayScript.SetCellValue(cellId, "-");
						}
						
						if (player.Scores[k].scores != -1) {
							if (player.Scores[k].isSpare) {
								cellId = "cell_"+(k+1)+"_2";
								scoreDisplayScript.SetCellValue(cellId, "/");
							} else {
								cellId = "cell_"+(k+1)+"_2";
								if (player.Scores[k].secondBall != 0) {
									scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].secondBall);
								} else {
									scoreDisplayScript.SetCellValue(cellId, "-");
								}
							}
						}
					}
				}	
				// Running totals come from ScoreCalc.SumScores, and only for settled frames.
				if (player.Scores[k].scores != -1) {
					cellId = "total_"+(k+1);
					scoreDisplayScript.SetCellValue(cellId, string.Empty+scoreCalc.SumScores(player, k));
				}
			} else if (k == 10) {
				// After a tenth-frame strike the first bonus roll goes in slot 2, and its
				// follow-up in slot 3 once the score settles.
				if (player.Scores[k-1].isStrike) {
					if (player.Scores[k].isStrike) {
						cellId = "cell_"+maxFrame+"_2";
						scoreDisplayScript.SetCellValue(cellId, "X");
					} else if (player.Scores[k].isSpare) {
						cellId = "cell_"+maxFrame+"_2";
						if( player.Scores[k].firstBall != 0) {
							scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
						} else {
							scoreDisplayScript.SetCellValue(cellId, "-");
						}
						cellId = "cell_"+maxFrame+"_3";
						scoreDisplayScript.SetCellValue(cellId, "/");
					} else if (player.Scores[k].scores == -1 && !player.isFirstBall) {
						cellId = "cell_"+maxFrame+"_2";
						if( player.Scores[k].firstBall != 0) {
							scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
						} else {
							scoreDisplayScript.SetCellValue(cellId, "-");
						}
					} else if (player.Scores[k].scores != -1) {
						cellId = "cell_"+maxFrame+"_2";
						if( player.Scores[k].firstBall != 0) {
							scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
						} else {
							scoreDisplayScript.SetCellValue(cellId, "-");
						}
						cellId = "cell_"+maxFrame+"_3";
						if( player.Scores[k].secondBall != 0) {
							scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].secondBall);
						} else {
							scoreDisplayScript.SetCellValue(cellId, "-");
						}
					}
				} else if (player.Scores[k-1].isSpare) {
					if (player.Scores[k].isStrike) {
						cellId = "cell_"+maxFrame+"_3";
						scoreDisplayScript.SetCellValue(cellId, "X");
					} else {
						if (!player.isFirstBall) {
							cellId = "cell_"+maxFrame+"_3";
							if( player.Scores[k].firstBall != 0) {
								scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
							} else {
								scoreDisplayScript.SetCellValue(cellId, "-");
							}							
						}
					}
				}
			} else if (k == 11) {
				if (player.Scores[k].isStrike) {
					cellId = "cell_"+maxFrame+"_3";
					scoreDisplayScript.SetCellValue(cellId, "X");
				} else {
					if (!player.isFirstBall) {
						cellId = "cell_"+maxFrame+"_3";
						if( player.Scores[k].firstBall != 0) {
							scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
						} else {
							scoreDisplayScript.SetCellValue(cellId, "-");
						}					
					}
				}
			} else {
				// The frame has not been started yet, so it gets no cells.
				if (player.Scores[k].scores == -1 && player.isFirstBall && !player.Scores[k].isSpare && !player.Scores[k].isStrike) {
					continue;
				}
				if (player.Scores[k].isStrike) {
					cellId = "cell_"+(k+1)+"_1";
					scoreDisplayScript.SetCellValue(cellId, "X");
				} else {
					cellId = "cell_"+(k+1)+"_1";
					// For example, first ball 7 and second ball 0 on a settled frame 3 give
					// cell_3_1 = "7" and cell_3_2 = "-".
					if (player.Scores[k].firstBall != 0) {
						scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].firstBall);
					} else {
						scoreDisplayScript.SetCellValue(cellId, "-");
					}				
					
					// The first ball is down and the second is pending, so only the first cell is
					// filled.
					if (!player.isFirstBall && player.Scores[k].scores == -1) {
						continue;
					}
					if (player.Scores[k].isSpare) {
						cellId = "cell_"+(k+1)+"_2";
						scoreDisplayScript.SetCellValue(cellId, "/");
					} else {
						cellId = "cell_"+(k+1)+"_2";
						if (player.Scores[k].secondBall != 0) {
							scoreDisplayScript.SetCellValue(cellId, string.Empty+player.Scores[k].secondBall);
						} else {
							scoreDisplayScript.SetCellValue(cellId, "-");
						}
					}
				}
				if (player.Scores[k].scores != -1) {
					cellId = "total_"+(k+1);
					scoreDisplayScript.SetCellValue(cellId, string.Empty+scoreCalc.SumScores(player, k));
				}
			}
			
			// Only frames 0..9 count toward the total, and only once settled.
			if (player.Scores[k].scores != -1 && k < maxFrame) {
				player.totalScore += player.Scores[k].scores;
			}
		}
		if (player.totalScore > 0 ) {
			cellId = "total_all";
			scoreDisplayScript.SetCellValue(cellId, string.Empty+player.totalScore); 
		}
		return;
	}
	
	/// <summary>
	/// Caches where balls spawn, hides the start marker, and builds the first rack. If ads are
	/// enabled it may show a ready interstitial, clears the Manager's interstitial flag, then
	/// requests and caches the next one.
	/// </summary>
	void Start() {
		if (start_kinematic) {
			activeObject.rigidbody.isKinematic = true;
		}
		if (startObject) {
			origLocation = startObject.transform.position;
			startObject.gameObject.active = false;
		}
		bowlingSet.SetHighGraphic(isHighGraphic);
		bowlingSet.CreateNewFrame();
		if (manager && manager.CanShowAds()) {
			if (manager.CanShowInterstitial()) {
				if (AdMobAndroid.isInterstitalReady()) {
					AdMobAndroid.displayInterstital();
				} else if (ChartBoostAndroid.hasCachedInterstitial(null)) {
					ChartBoostAndroid.showInterstitial(null);
				}
		
				manager.SetShowInterstitial(false);
			}
			AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
			ChartBoostAndroid.cacheInterstitial(null);
		}
	}
	
	/// <summary>
	/// Clearing this lets createBall spawn the next ball.
	/// </summary>
	public override void BallDestroyed() {
		isBallExist = false;
	}
	
	public override bool IsAllEnd() {
		return scoreCalc.IsAllEnd();
	}
	
	/// <summary>
	/// Opening a selector swaps the main camera for the selection camera and moves any banner to
	/// the bottom; closing it reverses both.
	/// </summary>
	public override void PinSelectedOpen() {
		mainCamera.gameObject.active = false;
		pinSelectingCamera.gameObject.active = true;
		if (manager && manager.CanShowAds()) {
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
		}

		pinSetSelectionScript.HideAll(false);
	}

	public override void PinSelectedClose() {
		mainCamera.gameObject.active = true;
		pinSelectingCamera.gameObject.active = false;
		if (manager && manager.CanShowAds()) {
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		}
	}
	
	public override void BallSelectedOpen() {
		mainCamera.gameObject.active = false;
		ballSelectingCamera.gameObject.active = true;
		if (manager && manager.CanShowAds()) {
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
		}

		ballSetSelectionScript.HideAll(false);
	}
	
	public override void BallSelectedClose() {
		mainCamera.gameObject.active = true;
		ballSelectingCamera.gameObject.active = false;
		if (manager && manager.CanShowAds()) {
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		}
	}
	
	public override Manager GetManager() {
		return manager;
	}
	
	/// <summary>
	/// Works only while a ball is placed and unthrown. It applies the first material the Manager
	/// marks enabled (id 1), then moves materialIdx one past it for the next ball.
	/// </summary>
	private void SetNewBallSkin() {
		int foundIdx = -1;
		if ((isBallExist && !needCreateBall && !hasThrow) ) {
			manager.GetBallMatIds(ballMaterialIds);

			for (int i=0;i<ballMaterials.Length;i++) {
				if (ballMaterialIds[i] == 1) {
					foundIdx = i;
					break;
				}
			}
	   
			if (foundIdx != -1) {
				materialIdx = foundIdx;
				assignBallSkin(foundIdx);
				materialIdx++;
				if (materialIdx >= ballMaterials.Length) {
					materialIdx = 0;
				}
		   }
		}
	}
	
	/// <summary>
	/// gobj must already exist. The previous effect is turned off before the new one is looked up,
	/// so only the current skin's effect stays active.
	/// </summary>
	private void assignBallSkin(int idx) {
		gobj.renderer.sharedMaterial = ballMatScript.GetMat(idx);
		if (ballEffect) {
			ballEffect.SetActive(false);
		}
		ballEffect = ballMatScript.GetEffect(idx);
		if (ballEffect) {
			ballEffect.SetActive(true);
		}
		gobj.GetComponent<BallScript>().SetEffect(ballEffect);
	}
	
	/// <summary>
	/// Spawns a ball only when one is requested, the game is not over, no ball exists and the
	/// destination camera is off. The material scan moves materialIdx forward, wrapping, until it
	/// finds an enabled id, and gives up after 11 steps. For example, ids [0,1,...] with
	/// materialIdx 0 stop at 1. On the CPU's turn the ball is launched in the same call.
	/// </summary>
	private void createBall() {
		if (needCreateBall && !scoreCalc.IsAllEnd() && !isBallExist && !destCamera.gameObject.active) {
	
			manager.GetBallMatIds(ballMaterialIds);

			for (int i=0;ballMaterialIds[materialIdx] != 1 && i<11;i++) {
				materialIdx++;

				if (materialIdx >= ballMaterials.Length) {
					materialIdx = 0;
				}
			}
			gobj = (Transform) Instantiate(activeObject, startObject.transform.position, startObject.rotation);
			gobj.GetComponent<BallScript>().bowlingScript = gameObject.GetComponent<BaseBowlingScript>();
			gobj.GetComponent<BallScript>().lifeTime = this.ballLifeTime;

			gobj.renderer.sharedMaterial = ballMatScript.GetMat(materialIdx);
			isBallExist = true;
			needCreateBall = false;
			thowObjName = gobj.name;
			// The lifetime timer stays off until throwBall starts it.
			gobj.GetComponent<BallScript>().StopTimer();
			
			assignBallSkin(materialIdx);
			
			hasThrow = false;
			gobj.GetComponent<TrailRenderer>().enabled = false;

			// 17 Jun 13, change ball original setting
			if (isBallContinuousDynamic) {
				// Continuous dynamic collision is used only when isBallContinuousDynamic is set.
				gobj.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			}

			// Moves on so the next ball starts its search at the next skin.
			materialIdx++;
			if (materialIdx >= ballMatScript.size()) {
				materialIdx = 0;
			}
			GetPinsLeft();
			FillPinsTriangle();
			
			if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.CPUMode && currentPlayer.playerName == scoreCalc.GetPlayerCPUName()) {
				CreateCPUForce();
				throwBall();
			}
			dir = Vector3.zero;
		}	
	}
	
	/// <summary>
	/// Follow mode: after the throw, while the destination camera is still past destCameraToPos.z,
	/// it is switched on, the score UI is hidden, and its z is set to the ball's z plus
	/// followDistance. That happens only when the camera is at or behind that point, so it moves
	/// only forward. Once it reaches the end, pin counting starts once. Static mode: the first time
	/// the ball enters the z window, the camera jumps to destCameraStatic and counting starts.
	/// </summary>
	private void cameraControl() {
		if (manager && manager.GetDestCameraMode() == Manager.DestCameraMode.Follow) {
			if (hasThrow) {
				if (isBallExist && destCamera.transform.position.z > destCameraToPos.z) {
					// hide score table
					if (!destCamera.gameObject.active) {
						scoreDisplayScript.hideScoreTable(true, false);
						scoreDisplayScript.showTrianglePin(false);
					}
					
					if (!destCamera.gameObject.active) {
						destCamera.gameObject.active = true;
					}
					
					mainCamera.gameObject.active = false;
					startTimeCountDestCam = false;
		
					tmpDestCameraLoc = destCamera.transform.position;
					tmpDestCameraLoc.z = Mathf.SmoothDamp(destCamera.transform.position.z, gobj.position.z, ref destCameraVelocity.z, smoothTimeDestCamera);
					if (destCameraFollowY) {
						tmpDestCameraLoc.y = Mathf.SmoothDamp(destCamera.transform.position.y, destCameraToPos.y, ref destCameraVelocity.y, smoothTimeDestCamera);
					}
					// This overwrites the smoothed z from the step above, so z follows the ball
					// exactly; only the smoothed y is kept.
					tmpDestCameraLoc.z = gobj.position.z + followDistance;
					if (destCamera.transform.position.z >= gobj.position.z + followDistance) {
						destCamera.transform.position = tmpDestCameraLoc;
					}
				} else if (!startTimeCountDestCam && destCamera.transform.position.z <= destCameraToPos.z) {
					bowlingSet.StartCountingTime();
					startTimeCountDestCam = true;
				}
			}
		} else {
			if (hasThrow && mainCamera.gameObject.active && isBallExist) {
				if (gobj.position.z < startDestCameraAtZ) {
					if (gobj.position.z > endOfBaseZ)  {
						if (!destCamera.gameObject.active) {
							destCamera.transform.position = destCameraStatic;
							destCamera.gameObject.active = true;
							
							scoreDisplayScript.hideScoreTable(true, false);
							scoreDisplayScript.showTrianglePin(false);
							
							mainCamera.gameObject.active = false;
							
							startShowDestCamTime = Time.time;
						   bowlingSet.StartCountingTime();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Puts both cameras back for the next ball and shows the score UI again. startTimeCountDestCam
	/// is cleared so the next roll can start pin counting again.
	/// </summary>
	public override void EndThrow() {
		mainCamera.transform.position = mainCamera_origLoc; 
		
		// reset camera position
		mainCamera.gameObject.active = true;
		destCamera.gameObject.active = false;
		destCamera.transform.position = destCameraStartPos;

		startTimeCountDestCam = false;
		
		scoreDisplayScript.hideScoreTable(false, true);
		scoreDisplayScript.showTrianglePin(true);
		scoreDisplayScript.showPauseButton(true);
		
		GetPinsLeft();
	}
		   
	/// <summary>
	/// Same restore as EndThrow, but pin counting starts first and the destination camera is not
	/// moved back to its start.
	/// </summary>
	private void ResetCycle() {
		
		bowlingSet.StartCountingTime();
		
		mainCamera.transform.position = mainCamera_origLoc; 
		// reset camera position
		 mainCamera.gameObject.active = true;
		  destCamera.gameObject.active = false;
		  
		// show score table
		scoreDisplayScript.hideScoreTable(false, true);
		scoreDisplayScript.showTrianglePin(true);
		scoreDisplayScript.showPauseButton(true);
		GetPinsLeft();
	}
	
	/// <summary>
	/// The camera follows half of the ball's sideways drag; a 1-unit move shifts the camera 0.5.
	/// </summary>
	void shiftMainCamera(float delta) {
		Vector3 newCameraLoc = mainCamera.transform.position;
		newCameraLoc.x += 0.5f*delta;
		mainCamera.transform.position = newCameraLoc;
	}

	/// <summary>
	/// Order matters each frame: early exits for pause, tutorial and the lower floor, then the
	/// first-frame ball request, the single-mode spawn timer, ball creation, camera control, sound
	/// and effect tracking, steering of a thrown ball, and last the throw gesture in three phases:
	/// press, move and release.
	/// </summary>
	void Update()
	{
		if (isPause) {
			return;
		}
		if (show_tutorial) {
			return;
		}
		if (!hasMoveLowerFloor && hasLowerFloor) {
			return;
		}
		limitConttrol_z = ControlLimitLine.position.z;
		
		if (firsttime) {
			CanCreateNewBall();
			firsttime = false;
		}
		
		if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.SingleMode) {
			if (startWaitToCreateBall && Time.time > startWaitToCreateBallTime + waitTimeToCreateBall) {
				needCreateBall = true;
				startWaitToCreateBall = false;
			}
		}
		
		createBall();
		cameraControl();
		
		// Stops the rolling sound once the ball passes stopRollingSoundAtZ.
		if (isBallExist && hasThrow) {
		// 17 Jun 13, countout the sound before they fade out
			if (gobj.position.z < stopRollingSoundAtZ) {
				audio.Stop();
			}
		}
		
		if (isBallExist && ballEffect) {
			ballEffect.transform.position = gobj.transform.position;
		}
		
		if (manager) {
			if (manager.isAllowedTilt() || manager.isAllowedSwipe()) {
				if (hasThrow && isBallExist) {
					// The CPU's ball gets no tilt or swipe steering.
					if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.CPUMode && currentPlayer.playerName == scoreCalc.GetPlayerCPUName()) {
					} else {
						// Tilt force is the negated device x acceleration times deltaTime times
						// tiltForce, matching screen-right to world negative x.
						dir.x = -Input.acceleration.x;
						dir *= Time.deltaTime;

						if (manager.isAllowedTilt()) {
							gobj.rigidbody.AddForce(dir * tiltForce);
						}
						
						if (manager.isAllowedSwipe()) {
							if (gobj.position.z > limitConttrol_z) {
								if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)) {
									prevWipePoint = Input.mousePosition;
								}
								// A 35-pixel drag with limitXHorForce 20 is capped to 20, then
								// pushed as -20 * horizontalForce along x, which is -100 with the
								// defaults.
								if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0)) {
									Vector2 wipePoint = Input.mousePosition;
									int sign = 1;
									if (wipePoint.x < prevWipePoint.x) {
										sign = -1;
									}
									dir.x = (wipePoint.x - prevWipePoint.x);
									if (Mathf.Abs(dir.x) > limitXHorForce) {
										dir.x = limitXHorForce * sign;
									}
									gobj.rigidbody.AddForce(-dir * horizontalForce);
									prevWipePoint = wipePoint;
								}
							}
						}
					}
				}
			}
		}
		
		if (!isBegan) {
			// A gesture starts only on a press that raycasts onto the ball or the launch base.
			if ((((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) ||
				Input.GetMouseButtonDown(0))) {
				//Check if the object is hit before setting the isBegan flag
				if (!Hit(Input.mousePosition)) {
					return;
				}
				firstPoint = Input.mousePosition;
				startTime = Time.time;
				isBegan = true;				
				prevPoint = firstPoint;
				if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.SingleMode) {
					scoreDisplayScript.tapToPlayButtonPressed(null);	
				}
				return;
			}
		} else {
			if (((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) ||
				 Input.GetMouseButton(0))) {
				// A drag that is mostly flat (vertical travel under noActionDistance and under
				// about 30 degrees) repositions the ball sideways if allowed and the step exceeds
				// 5 pixels. Otherwise it is ignored without moving prevPoint. The ball goes
				// kinematic while it is dragged.
				Vector2 movingPoint = Input.mousePosition;
				
				// we must sure the angle is inside the range
				if (Mathf.Abs(movingPoint.y-firstPoint.y) < noActionDistance &&
				    (1/yxAngleRatio) * Mathf.Abs(movingPoint.y-firstPoint.y) < Mathf.Abs(movingPoint.x-firstPoint.x)) {
					if (allowMoveHorizontal && isBallExist && Mathf.Abs(movingPoint.x-prevPoint.x) > 5) {
						gobj.rigidbody.isKinematic=  true;
						Vector3 newLocation = gobj.transform.position;
						newLocation.x -= (movingPoint.x-prevPoint.x)/horizontalMoveScale;
						if (newLocation.x > ballLimitXMoveLeft) {
							newLocation.x = ballLimitXMoveLeft;
						} else if (newLocation.x < ballLimitXMoveRight) {
							newLocation.x = ballLimitXMoveRight;
						}
						shiftMainCamera(newLocation.x-gobj.transform.position.x);
						gobj.transform.position = newLocation;
					} else {
						return;
					}
				}
				prevPoint = movingPoint;
				return;
			}
		}
	
		if (isBegan) {
			// On release, short vertical swipes are dropped, then the angle, velocity and launch
			// vector are worked out.
			if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) ||
				Input.GetMouseButtonUp (0)) {
				
				lastPoint = Input.mousePosition;
				if (Mathf.Abs(lastPoint.y-firstPoint.y) < noActionDistance) {
					isBegan = false;
					return;
				}
				prevPoint = lastPoint;
				isBegan = false;
				
				if (firstPoint == lastPoint) {
					return;
				}
				if (lastPoint.x == firstPoint.x) {
					angle = 90.0f;
				}
				firstPoint.x = firstPoint.x-mainCamera.transform.position.x;

				// The horizontal travel is divided by 4 before the arctangent. For example, dy =
				// 300 and dx = 100 give tan = 300 / 25 = 12, about 85.2 degrees for a rightward
				// swipe, mirrored to about 94.8 for a leftward one.
				tan = (lastPoint.y - firstPoint.y ) / Mathf.Abs((lastPoint.x - firstPoint.x)/x_angle_factor);
				angle = Mathf.Atan(tan)*Mathf.Rad2Deg;

				if (lastPoint.x < firstPoint.x) {
					angle = 90f + (90 - angle);
				}

				// Check horizontal like one of bowling screen
				if (angle < noActionHorizontalAngle || angle > 180f - noActionHorizontalAngle) {
					isBegan = false;
					return;
				}

				// Swipes flatter than 30 or steeper than 150 degrees are rejected first; the rest
				// are clamped to 60..120.
				if (angle < limitMinAngle)
				{
					angle = limitMinAngle;
				}
				if (angle > limitMaxAngle)
				{
					angle = limitMaxAngle;
				}
				distance = Vector2.Distance(firstPoint, lastPoint);
				endTime = Time.time;
				totalTime = endTime - startTime;
				// Velocity is pixels per second from press to release. Below noActionVelocity the
				// swipe is ignored, and isBegan is already cleared.
				velocity = distance / totalTime;	
				touchVelocity = velocity;
				
				if (velocity < noActionVelocity) {
					return;
				}
				
				if (velocity < minVelocity)
				{
					velocity = minVelocity;
				}
				if (velocity > maxVelocity)
				{
					velocity = maxVelocity;
				}
				
				float _angle = 180f - angle;
				
				// x = cos(180 - angle), so 85.2 gives about -0.084, toward world negative x for a
				// screen-right swipe. y = ySign * sin(vertAngle) and z = -cos(vertAngle), which is
				// about 0.174 and -0.985 at 10 degrees.
				vectorForce = new Vector3(
					Mathf.Cos(Mathf.Deg2Rad * _angle),
						ySign * Mathf.Sin(Mathf.Deg2Rad * vertAngle),
					-Mathf.Cos(Mathf.Deg2Rad * vertAngle));
				
				totalForce = this.force + velocity * velocityConst;
				
				throwBall();
			}
		}
	}
	
	/// <summary>
	/// Easy picks a random angle. Other difficulties read the standing pins and aim at the pin the
	/// pattern table chooses. Both share the launch vector formula used for player throws.
	/// </summary>
	private void CreateCPUForce() {
		if (manager.getCPUMode() == Manager.CPUMode.Easy) {
			angle = (int)UnityEngine.Random.Range(cpuMinAngle, cpuMaxAngle);
		} else if (manager.getCPUMode() == Manager.CPUMode.Challenging) {
			int totalScore = manager.GetScoreCalc().GetPlayerCPU().totalScore;
				bowlingSet.GetPinsExist(cpu_pins_left);
				angle = getAngle(getHitPinChallengingMode());
		} else {
			bowlingSet.GetPinsExist(cpu_pins_left);
			angle = getAngle(getHitPinHardToWinMode());
		}

		float _angle = 180f - angle;
		
		vectorForce = new Vector3(
			Mathf.Cos(Mathf.Deg2Rad * _angle),
				ySign * Mathf.Sin(Mathf.Deg2Rad * vertAngle),
			-Mathf.Cos(Mathf.Deg2Rad * vertAngle));
		
		int power = UnityEngine.Random.Range(cpuMinForce, cpuMaxForce);
		totalForce = power;
	}
	
	void  FixedUpdate()
	{
	}
	
	/// <summary>
	/// Starts pin counting when the ball's lifetime ends, unless the camera logic already started
	/// it this roll.
	/// </summary>
	public void OnEndBallLifeTime() {
		if (!startTimeCountDestCam) {
			bowlingSet.StartCountingTime();
			startTimeCountDestCam = true;
		}
	}
	
	/// <summary>
	/// Does nothing without a ball. It turns on pin physics, lets the ball roll with an angular
	/// velocity cap of 50, and applies a roll torque about Vector3.left of totalForce / torqueConst
	/// (700 / 7 = 100) plus the launch force vectorForce * totalForce. Setting hasThrow switches on
	/// steering and camera tracking and hides the pause button.
	/// </summary>
	private void throwBall() {
		if (isBallExist) {
			bowlingSet.stopStartPhysics(false);
		
			gobj.GetComponent<TrailRenderer>().enabled = true;
			gobj.rigidbody.maxAngularVelocity = 50;			
			gobj.rigidbody.isKinematic = false;
			
			gobj.GetComponent<BallScript>().StartTimer();
			
			gobj.rigidbody.AddTorque(Vector3.left * totalForce / torqueConst);
			gobj.rigidbody.AddForce(vectorForce * totalForce);
			hasThrow = true;
			scoreDisplayScript.showPauseButton(false);
			// Play Sound when ball is move
			if (manager && manager.SoundFxOn() && audio) {
				audio.Play();
			}	
			startCountReset = Time.time;
			
			prevBallLoc = 100f;
		}
	}
		
	/// <summary>
	/// Casts up to 100 units from Camera.main through the touch point, only while the main camera
	/// is active. It returns true on an object named like the launch base (only while a ball
	/// exists) or named like the spawned ball.
	/// </summary>
	private bool Hit(Vector2 pos) {
		if (Camera.main == null) {
			return false;
		}
		if (mainCamera && mainCamera.gameObject.active ) {
			Ray ray = Camera.main.ScreenPointToRay(pos);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100f)) {
				if ((isBallExist && hit.transform.name == lauchBase.transform.name) || hit.transform.name == thowObjName) {
					return true;
				}
			}
		}
		return false;
	}
}
