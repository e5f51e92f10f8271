/*
 * Drives one bowling lane for single, multi-player and CPU play. Awake reads settings and the
 * score calculator from the Manager object. Update then creates each ball, turns a swipe that
 * starts on the ball or launch base into an angle and a force, and throwBall applies them to the
 * ball's rigidbody. After a throw, cameraControl swaps the main camera for a destination camera,
 * while tilt and swipe input can still push a human player's ball sideways until it passes the
 * control line. Other scripts report back through the overrides: RefreshResult scores the throw
 * and stabilises or resets the pins, PrepareNextPlayer passes the turn on, and CanCreateNewBall
 * and BallDestroyed let the next ball appear. In CPU mode createBall throws at once, aiming either
 * within a random angle range or at a pin picked from the standing pins by pattern tables.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BowlingScript_fun : BaseBowlingScript
{
  /// <summary>
  /// Set in Awake to 180 minus limitMinAngle, so with the default 60 swipe angles are clamped to
  /// 60..120 degrees around the straight-ahead 90.
  /// </summary>
  private float limitMaxAngle;
  public float limitMinAngle = 60;
  public float cpuMinAngle = 80;
  public float cpuMaxAngle = 100;
  public int cpuMinForce = 500;
  public int cpuMaxForce = 800;

  /// <summary>
  /// While true, Update does nothing until SetMoveLowerFloor(true) has been called.
  /// </summary>
  public bool hasLowerFloor = true;
  public bool isBallContinuousDynamic;
  public GameObject fireworkAll;
  public GameControlScript scoreDisplayScript;
  public float stopRollingSoundAtZ = -42;
  public float rotateForward = 1000.0f;
  public float followDistance = 19.0f;
  public float x_angle_factor = 1.5f;
  public float torqueConst = 7.0f;
  public bool smoothCameraFollow;
  public Material[] ballMaterials;
  public float resetDuration = 7;
  public Transform activeObject;
  public Vector3 mainCamera_newLoc;
  public Camera ballSelectingCamera;
  public Camera pinSelectingCamera;
  public Transform ControlLimitLine;

  /// <summary>
  /// z of ControlLimitLine, refreshed every Update. Swipe steering after a throw only acts while
  /// the ball's z is greater than this.
  /// </summary>
  private float limitConttrol_z;
  private float startCountReset;
  public BallSetSelectionScript ballSetSelectionScript;
  public PinSetSelectionScript pinSetSelectionScript;

  public bool destCameraFollowY = false;
  public Vector3 destCameraStatic;
  public Vector3 destCameraStartPos;
  public Vector3 destCameraToPos;
  private Vector3 tmpDestCameraLoc;
  private Vector3 destCameraVelocity;

  private float smoothTimeDestCamera = 1.0f;
  private bool startTimeCountDestCam;
  private Vector3 mainCamera_origLoc;

  public float ballLifeTime = 4;
  public Transform startObject;
  public Transform lauchBase;
  public ScoreTableScript scoreTable;
  public Vector3 origLocation;
  public Vector3 hitLocation;
  public Vector2 firstPoint;
  public Vector2 lastPoint;
  public Vector3 vectorForce;
  public float forceDestCamFollowMode = 1200f;
  public float forceDestCamStaticMode = 300f;
  public float totalForce;

  public Rect endGameMenuRect = new Rect(100, 100, 400, 500);
  public float tan;
  public float angle;
  private float distance;
  public float startTime;
  public float endTime;
  public float totalTime;
  public float velocity;
  public float touchVelocity;
  public float timeScale = 1.0f;
  public int ySign = 1;

  public float spinTorque = 1000;
  /// <summary>
  /// Base throw force, replaced in UpdateDestCamForceMode by forceDestCamFollowMode or
  /// forceDestCamStaticMode. A swipe adds its scaled velocity on top of it; a CPU throw ignores it.
  /// </summary>
  private float force = 20;
  public float vertAngle = 10;
  public float noActionVelocity = 50;
  public float noActionDistance = 50;
  public float noActionHorizontalAngle = 30;

  public bool allowMoveHorizontal;
  public float ballLimitXMoveLeft = 4.9f;
  public float ballLimitXMoveRight = -3.7f;
  public float horizontalMoveScale = 30;

  public float minVelocity = 200;
  public float maxVelocity = 200;
  public float velocityConst = 1f;
  public float adjConst = 1f;
  public float tiltForce = 1200f;
  public float horizontalForce = 5;
  public float limitXHorForce = 20;

  public bool start_kinematic;
  public Camera mainCamera;
  public Camera destCamera;
  public float timeAtDestCamera = 2.0f;
  public float startDestCameraAtZ = -7;
  public float endOfBaseZ = -25;
  private bool isBegan;
  private Time timeCount;
  private bool hasThrow;
  /// <summary>
  /// Set when the next ball may appear; createBall clears it once it has instantiated a ball.
  /// </summary>
  private bool needCreateBall = false;
  public BowlingSetFunScript bowlingSet;
  private int maxFrame = 10;
  private Transform gobj;
  private string thowObjName;
  private Vector2 prevPoint;
  private bool movingObject;
  /// <summary>
  /// Tangent of noActionHorizontalAngle, computed in Awake; about 0.577 for the default 30 degrees.
  /// </summary>
  private float yxAngleRatio;
  private float startShowDestCamTime;
  public float fireworkDisplayTime = 3;
  private float s_scale = 1;
  private static int s_max_ball = 21;
  /// <summary>
  /// Per-pin flags filled by bowlingSet.GetPinsExist, where 1 marks a standing pin; only the first
  /// ten entries are read here. cpu_pins_left is the copy used for CPU aiming.
  /// </summary>
  private int[] pins_left = new int[s_max_ball];
  private int[] cpu_pins_left = new int [s_max_ball];

  private bool isBallExist = false;
  /// <summary>
  /// Index of the next skin to try in ballMaterials; it wraps to 0 after the last entry.
  /// </summary>
  private int materialIdx = 0;
  private Manager manager;
  private bool isHighGraphic = false;
  private bool isHighResolution = false;
  private Vector3 dir = Vector3.zero;
  private bool showOption = false;
  private bool show_tutorial = false;
  private bool hasMoveLowerFloor = false;
  private bool showEndGame = false;
  private bool isPause = false;
  private ScoreCalc.playerClass currentPlayer = null;
  private int[] ballMaterialIds;
  private ScoreCalc scoreCalc;
  /// <summary>
  /// Cleared by the first Update, which requests the first ball, and also by ScoreDisplayReady in
  /// multi-player modes, whichever runs first.
  /// </summary>
  private bool firsttime = true;
  private Vector3 prevWipePoint;
  private float prevBallLoc = 0;
  private float startBallObstacleCountTime = 0;
  private bool startHitObstacle = false;
  /// <summary>
  /// Single-mode delay before a ball is created; Update turns it into needCreateBall after
  /// waitTimeToCreateBall seconds.
  /// </summary>
  private bool startWaitToCreateBall = false;
  private float startWaitToCreateBallTime;
  private float waitTimeToCreateBall = 1;
  private List<CPUmatchedPattern> cpuPattern = new List<CPUmatchedPattern>();

  /// <summary>
  /// Pairs a comma-separated list of pin numbers with the pin the CPU aims at when those pins are
  /// standing.
  /// </summary>
  class CPUmatchedPattern{
    string pattern;
    int hitPin;
    public CPUmatchedPattern(string pat, int hit){
      pattern = pat;
      hitPin = hit;
    }
    /// <summary>
    /// Counts standing pins (1 in pins) whose 1-based number is one of the pattern's numbers. Only
    /// the first ten entries of pins are read.
    /// </summary>
    public int countMatched(int[] pins){
      int cnt = 0;
      for (int i = 0 ; i < 10 ; i ++){
        if (pins[i] == 1){
          string pinStr = string.Empty + (i + 1);
          // Both sides are wrapped in commas so a number only matches a whole entry: pin 1 becomes
          // ",1,", which is not found in ",10," but is found in ",1,3,".
          if (("," + pattern + ",").Contains("," + pinStr + ",")){
            cnt += 1;
          }
        }
      }
      return cnt;
    }
    public int getHitPin(){
      return hitPin;
    }
  }

  /// <summary>
  /// Fixes portrait orientation and derives the angle limits. When a Manager object exists, it also
  /// resets the score calculator, sets up the players and takes the first player.
  /// </summary>
  private void Awake()
  {
    // Overrides the inspector value; it drops to 1.2 on iPad below. Update uses it to squeeze a
    // swipe's x component.
    x_angle_factor = 3;
    Screen.orientation = ScreenOrientation.Portrait;
    yxAngleRatio = Mathf.Tan (Mathf.Deg2Rad * noActionHorizontalAngle);
    limitMaxAngle = 180 - limitMinAngle;
    mainCamera_origLoc = mainCamera.transform.position;
    GameObject manager_obj = GameObject.Find ("Manager");
    if (manager_obj) {
      manager = manager_obj.GetComponent<Manager>();
      if (manager )
      {
        isHighGraphic = manager.IsHighGraphic ();
        isHighResolution = manager.IsHighResolution ();
        scoreCalc = manager.GetScoreCalc ();
        scoreCalc.Reset ();
        scoreCalc.SetupPlayer ();
        currentPlayer = scoreCalc.GetNextPlayer ();
        ballMaterialIds = new int[10];         
        if (manager.IsIpad ()) {
          smoothTimeDestCamera  = 1.25f; 
          x_angle_factor = 1.2f;
        } else {
          smoothTimeDestCamera  = 1.0f;
        }
      }
      // Chooses the base force and the destination camera's starting spot for the current camera
      // mode.
      UpdateDestCamForceMode ();
    }

    if (isHighResolution) {
      s_scale = 1;
    } else {
      s_scale = 0.5f;
    }
    // On low resolution the menu rectangle is halved, so 100,100,400,500 becomes 50,50,200,250; on
    // iPad it is then centred horizontally.
    endGameMenuRect.width *= s_scale;
    endGameMenuRect.height *= s_scale;
    endGameMenuRect.x *= s_scale;
    endGameMenuRect.y *= s_scale;
    if (manager && manager.IsIpad ()) {
      endGameMenuRect.x = (Screen.width - endGameMenuRect.width) / 2;
    }
    limitConttrol_z = ControlLimitLine.position.z;
    activeObject.GetComponent<BallScript>().SetBowlingScript(gameObject.GetComponent<BowlingScript_space>());
    if (manager && manager.MusicOn ()) {
      manager.PlayMusic ();
    }
    // Both selection cameras are turned off so the main camera is the active view at start.
    BallSelectedClose ();
    PinSelectedClose ();
    if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode) {
      isBallExist = false;
    }
    if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.CPUMode) {
      initCPUMode();
    }
  }

  /// <summary>
  /// Fills cpuPattern for CPU games. Entries are scanned in order, so the single-pin entries come
  /// first and a later entry only wins when it matches more standing pins. The non-Challenging list
  /// carries many more multi-pin leaves.
  /// </summary>
  private void initCPUMode(){
    if (manager.getCPUMode() == Manager.CPUMode.Challenging) {
      cpuPattern.Add(new CPUmatchedPattern ("1", 1));
      cpuPattern.Add(new CPUmatchedPattern ("2", 2));
      cpuPattern.Add(new CPUmatchedPattern ("3", 3));
      cpuPattern.Add(new CPUmatchedPattern ("4", 4));
      cpuPattern.Add(new CPUmatchedPattern ("5", 5));
      cpuPattern.Add(new CPUmatchedPattern ("6", 6));
      cpuPattern.Add(new CPUmatchedPattern ("7", 7));
      cpuPattern.Add(new CPUmatchedPattern ("8", 8));
      cpuPattern.Add(new CPUmatchedPattern ("9", 9));
      cpuPattern.Add(new CPUmatchedPattern ("10", 10));
      cpuPattern.Add(new CPUmatchedPattern ("2,7", 4));
      cpuPattern.Add(new CPUmatchedPattern ("3,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("4,6", 4));
      cpuPattern.Add(new CPUmatchedPattern ("6,9,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("1,3,5,6,9,10", 3));
      cpuPattern.Add(new CPUmatchedPattern ("4,7,8", 4));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,4,5,7,8", 2));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,3,4,5,6", 1));
    } else {
      cpuPattern.Add(new CPUmatchedPattern ("1", 1));
      cpuPattern.Add(new CPUmatchedPattern ("2", 2));
      cpuPattern.Add(new CPUmatchedPattern ("3", 3));
      cpuPattern.Add(new CPUmatchedPattern ("4", 4));
      cpuPattern.Add(new CPUmatchedPattern ("5", 5));
      cpuPattern.Add(new CPUmatchedPattern ("6", 6));
      cpuPattern.Add(new CPUmatchedPattern ("7", 7));
      cpuPattern.Add(new CPUmatchedPattern ("8", 8));
      cpuPattern.Add(new CPUmatchedPattern ("9", 9));
      cpuPattern.Add(new CPUmatchedPattern ("10", 10));
      cpuPattern.Add(new CPUmatchedPattern ("2,7", 4));
      cpuPattern.Add(new CPUmatchedPattern ("3,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("4,6", 4));
      cpuPattern.Add(new CPUmatchedPattern ("7,8", 4));
      cpuPattern.Add(new CPUmatchedPattern ("9,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("3,6", 3));
      cpuPattern.Add(new CPUmatchedPattern ("6,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("1,3", 9));
      cpuPattern.Add(new CPUmatchedPattern ("1,2", 8));
      cpuPattern.Add(new CPUmatchedPattern ("2,4", 8));
      cpuPattern.Add(new CPUmatchedPattern ("4,7", 4));
      cpuPattern.Add(new CPUmatchedPattern ("2,4,7", 4));
      cpuPattern.Add(new CPUmatchedPattern ("3,6,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,4", 2));
      cpuPattern.Add(new CPUmatchedPattern ("1,3,6", 3));
      cpuPattern.Add(new CPUmatchedPattern ("4,7,8", 4));
      cpuPattern.Add(new CPUmatchedPattern ("6,9,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("2,4,7,8", 4));
      cpuPattern.Add(new CPUmatchedPattern ("3,6,9,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("4,7,6,10", 4));
      cpuPattern.Add(new CPUmatchedPattern ("3,6,7,10", 6));
      cpuPattern.Add(new CPUmatchedPattern ("2,4,7,10", 4));
      cpuPattern.Add(new CPUmatchedPattern ("2,4,5,7,8", 2));
      cpuPattern.Add(new CPUmatchedPattern ("3,5,6,9,10", 3));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,4,5,7,8", 2));
      cpuPattern.Add(new CPUmatchedPattern ("1,3,5,6,9,10", 3));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,4,5,7,8,9", 2));
      cpuPattern.Add(new CPUmatchedPattern ("1,3,5,6,8,9,10", 3));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,3,4,5,7,8,9", 2));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,3,5,6,8,9,10", 3));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,3,4,5,6,8,9,10", 1));
      cpuPattern.Add(new CPUmatchedPattern ("1,2,3,4,5,6,7,8,9", 1));
    }
  }

  /// <summary>
  /// With all ten pins standing it returns pin 1. Otherwise it keeps the first pattern with the
  /// highest count of matching standing pins, because only a strictly greater count replaces the
  /// choice. Example: with pins 2 and 7 standing, "2" matches one pin and sets pin 2, then "2,7"
  /// matches two pins and sets pin 4. With no pin standing nothing matches, and pin 1 is returned.
  /// </summary>
  private int getHitPinChallengingMode(){
    int maxCountMatched = 0;
    int targetPin = 1;
    // Select pin below
    bool selectPinBelow = true;
    // A single knocked-down pin (0) ends the full-rack check.
    for (int i = 0 ; i < 10 ; i ++){
      if (cpu_pins_left[i] == 0){
        selectPinBelow = false;
        break;
      }
    }
    if (selectPinBelow){
      return targetPin;
    }
    foreach(CPUmatchedPattern p in cpuPattern){
      int matched = p.countMatched(cpu_pins_left);
      if (matched > maxCountMatched){
        maxCountMatched = matched;
        targetPin = p.getHitPin();
      }
    }
    Debug.Log("Target pin: " + targetPin);
    return targetPin;
  }

  /// <summary>
  /// Runs the same selection as the challenging version over whichever pattern list initCPUMode
  /// loaded.
  /// </summary>
  private int getHitPinHardToWinMode(){
    int maxCountMatched = 0;
    int targetPin = 1;
    // Select pin below
    bool selectPinBelow = true;
    for (int i = 0 ; i < 10 ; i ++){
      if (cpu_pins_left[i] == 0){
        selectPinBelow = false;
        break;
      }
    }
    if (selectPinBelow){
      return targetPin;
    }
    foreach(CPUmatchedPattern p in cpuPattern){
      int matched = p.countMatched(cpu_pins_left);
      if (matched > maxCountMatched){
        maxCountMatched = matched;
        targetPin = p.getHitPin();
      }
    }
    Debug.Log("Target pin: " + targetPin);
    return targetPin;
  }

  /// <summary>
  /// Converts a target pin into a throw angle in the swipe's 0..180 convention, where 90 is
  /// straight down the lane. The start x is jittered by up to one unit each way. Example: a pin 0.5
  /// units to the side in x and 20 units away in -z gives slope -0.025, an atan of about -1.4
  /// degrees, and a result of about 91.4.
  /// </summary>
  private float getAngle(int pin){
    Vector3 pinLoc = bowlingSet.getPinLoc(pin);
    Vector3 posCPU = startObject.position;
    posCPU.x += UnityEngine.Random.Range(-1f, 1f);
    // Equal x or equal z returns straight ahead, which also keeps the division below defined.
    if (pinLoc.x == posCPU.x || pinLoc.z == posCPU.z){
      return 90;
    }
    float slope = (pinLoc.x - posCPU.x) / (pinLoc.z - posCPU.z);
    angle = Mathf.Atan (slope) * Mathf.Rad2Deg;
    return 90 - angle;
  }

  public override bool IsPause ()
  {
    return isPause;
  }

  /// <summary>
  /// Also clears isBegan, so a swipe started before pausing is discarded.
  /// </summary>
  public override void Pause(bool flag){
    isPause = flag;
    isBegan = false;
  }

  /// <summary>
  /// Follow mode uses forceDestCamFollowMode (1200 by default) and parks the destination camera at
  /// its start position. Any other mode, or a missing manager, uses forceDestCamStaticMode (300)
  /// and the static position.
  /// </summary>
  public override void UpdateDestCamForceMode(){
    if (manager && manager.GetDestCameraMode() == Manager.DestCameraMode.Follow) {
      force = forceDestCamFollowMode;
      destCamera.transform.position = destCameraStartPos;
    } else {
      force = forceDestCamStaticMode;
      destCamera.transform.position = destCameraStatic;
    }
  }

  public void SetMoveLowerFloor(bool flg)
  {
    hasMoveLowerFloor = flg;
  }

  /// <summary>
  /// Each back button lets the manager check the selection, returns to the main camera, resumes the
  /// score display and unpauses before applying the new skin.
  /// </summary>
  public override void ButtonPressed (string name){
    if (name == "OptionButton") {
      showOption = true;
    } 
    else if (name == "BallSelectionBackButton") {
      manager.CheckBallSelection();
      BallSelectedClose ();
      scoreDisplayScript.Resume();
      isPause = false;
      SetNewBallSkin ();
    }
    else if (name == "PinSelectionBackButton") {
      manager.CheckPinSelection();
      PinSelectedClose ();
      scoreDisplayScript.Resume();
      isPause = false;
      bowlingSet.SetNewPinSkin ();
    }
  }

  /// <summary>
  /// The button is hidden only while a created ball is waiting to be thrown.
  /// </summary>
  public override bool CanShowContinueButton(){
    if (isBallExist && !needCreateBall && !hasThrow) {
      return false;
    }
    return true;
  }

  public void SetupOption(){
    showOption = true;
  }
  private void PromptPlayer(){
    this.scoreDisplayScript.setPlayerNameTurn(scoreCalc.GetPromptPlayer());
  }

  /// <summary>
  /// Scores the throw with the current pin count, then refreshes pins_left and the triangle
  /// display. If the frame continues, the standing pins are stabilised; otherwise a fresh rack is
  /// created. Nothing happens before a player is set.
  /// </summary>
  public override void RefreshResult(){
    if (currentPlayer != null) {
      int pinCount;
      string combo;
      scoreCalc.CalResult(currentPlayer, bowlingSet.Count, out pinCount, out combo);
      GetPinsLeft ();
      FillPinsTriangle ();
      if (!currentPlayer.needNewFrame) {
        bowlingSet.StablisePins ();
      } else {
        bowlingSet.CreateNewFrame();
      }
    }
  }

  public override bool isGutter()
  {
    if (currentPlayer != null && currentPlayer.isGutter) {
      return true;
    }
    return false;
  }

  /// <summary>
  /// After the game ends it reads the current frame. Otherwise it reports a strike only once the
  /// player has moved to a new frame and the previous frame's firstBall is 0. Every other case
  /// returns false.
  /// </summary>
  public override bool isStrike(){
    if (currentPlayer != null && currentPlayer.isEndGame) {
      return currentPlayer.Scores [currentPlayer.frameNumber].isStrike;
    }else if (currentPlayer != null && currentPlayer.frameNumber > 0 && currentPlayer.needNewFrame && currentPlayer.Scores [currentPlayer.frameNumber - 1].firstBall == 0) {
      return currentPlayer.Scores [currentPlayer.frameNumber - 1].isStrike;
    } else {
      return false;
    }
  }

  /// <summary>
  /// Outside the end game, it reads the previous frame only when the player is on the first ball of
  /// a frame after the first one.
  /// </summary>
  public override bool isSpare(){
    if (currentPlayer != null && currentPlayer.isEndGame) {
      return  currentPlayer.Scores [currentPlayer.frameNumber].isSpare;
    }else if (currentPlayer != null && currentPlayer.frameNumber > 0 && currentPlayer.isFirstBall) {
      return currentPlayer.Scores [currentPlayer.frameNumber - 1].isSpare;
    } else {
      return false;
    }
  }

  public override void ShowEndGameScreen(){
    scoreDisplayScript.ShowEndGame ();
  }

  /// <summary>
  /// Passes the turn only when the current player's frame or game has finished. When every player
  /// has ended, all score UI is hidden and the firework object is shown instead.
  /// </summary>
  public override void PrepareNextPlayer(){
    if (currentPlayer != null && (currentPlayer.needNewFrame || currentPlayer.isEndGame)) {
      if (!scoreCalc.IsAllEnd ()) {
        currentPlayer = scoreCalc.GetNextPlayer ();
        PromptPlayer ();
      }else{
        scoreDisplayScript.HideAll();
        fireworkAll.SetActive (true);
      }
    }
  }

  private void GetPinsLeft(){
    bowlingSet.GetPinsExist (pins_left);
  }

  /// <summary>
  /// The display numbers pins 1..10 while pins_left is zero-based, hence k + 1. Returns quietly
  /// when no score display is assigned.
  /// </summary>
  public override void FillPinsTriangle()
  {
    if (scoreDisplayScript == null) {
      return;
    }

    scoreDisplayScript.showTrianglePin (true);
    bowlingSet.GetPinsExist (pins_left);
    for (int k = 0; k < 10; k++) {
      if (pins_left[k] == 0) {
        scoreDisplayScript.hidePin (k + 1, true);
      } else {
        scoreDisplayScript.hidePin (k + 1, false);
      }
    }
  }

  /// <summary>
  /// Shows the first player's name once in multi-player modes; single mode has no name display.
  /// </summary>
  public override void ScoreDisplayReady(){
    if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode) {
      return;
    }
    if (firsttime) {
      scoreDisplayScript.setPlayerNameTurn(currentPlayer.playerName);
      scoreDisplayScript.setPlayerName (currentPlayer.playerName);
      firsttime = false;
    }
  }

  /// <summary>
  /// Single mode waits waitTimeToCreateBall seconds through Update: if called at 12.0 s, the ball
  /// appears on the first Update after 13.0 s. Other modes set the flag directly, so createBall
  /// acts on the next Update.
  /// </summary>
  public override void CanCreateNewBall()
  {
    if (scoreCalc.GetPlayerMode () == ScoreCalc.PlayerMode.SingleMode) {
      startWaitToCreateBall = true;
      startWaitToCreateBallTime = Time.time;
    } else {
      needCreateBall = true;
    }
  }

  public override void FillScoreUI()
  {
    FillScoreUI (currentPlayer);
  }
  /// <summary>
  /// Rebuilds the whole score sheet from the player's Scores array. Indexes 0..8 are normal frames
  /// with cells cell_N_1 and cell_N_2, and index 9 is the tenth frame. Indexes 10 and 11 hold bonus
  /// balls, which are written into cell_10_2 and cell_10_3. A scores value of -1 means the frame
  /// total is not known yet, and a zero pin count is shown as "-".
  /// </summary>
  private void FillScoreUI(ScoreCalc.playerClass player){
    if (player == null) {      
      return;
    }
    scoreDisplayScript.ClearAllCells();
    scoreDisplayScript.setPlayerName (currentPlayer.playerName); 
    player.totalScore = 0;
    for (int i = 0; i <= player.frameNumber; i++) {
      string key;
      // In the tenth frame a strike fills only the first cell; its bonus balls are drawn by
      // indexes 10 and 11.
      if (i == 9) {
        if (player.Scores [i].isStrike) {
          key = "cell_" + (i + 1) + "_1";
          scoreDisplayScript.SetCellValue (key, "X");
        } else if (player.Scores [i].isSpare) {
          key = "cell_" + (i + 1) + "_1";
          scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
          key = "cell_" + (i + 1) + "_2";
          scoreDisplayScript.SetCellValue (key, "/");
        } else if (!player.isFirstBall) {
          key = "cell_" + (i + 1) + "_1";
          if (player.Scores [i].firstBall != 0) {
            scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
          } else {
            scoreDisplayScript.SetCellValue (key, "-");
          }
          if (player.Scores [i].scores != -1) {
            if (player.Scores [i].isSpare) {
              key = "cell_" + (i + 1) + "_2";
              scoreDisplayScript.SetCellValue (key, "/");
            } else {
              key = "cell_" + (i + 1) + "_2";
              if (player.Scores [i].secondBall != 0) {
                scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].secondBall);
              } else {
                scoreDisplayScript.SetCellValue (key, "-");
              }
            }
          }
        }
        if (player.Scores [i].scores != -1) {
          key = "total_" + (i + 1);
          scoreDisplayScript.SetCellValue (key, string.Empty + scoreCalc.SumScores (player, i));
        }
      } else if (i == 10) {
        if (player.Scores [i - 1].isStrike) {
          if (player.Scores [i].isStrike) {
            key = "cell_" + maxFrame + "_2";
            scoreDisplayScript.SetCellValue (key, "X");
          } else if (player.Scores [i].isSpare) {
            key = "cell_" + maxFrame + "_2";
            if (player.Scores [i].firstBall != 0) {
              scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
            } else {
              scoreDisplayScript.SetCellValue (key, "-");
            }
            key = "cell_" + maxFrame + "_3";
            scoreDisplayScript.SetCellValue (key, "/");
          } else if (player.Scores [i].scores == -1 && !player.isFirstBall) {
            key = "cell_" + maxFrame + "_2";
            if (player.Scores [i].firstBall != 0) {
              scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
            } else {
              scoreDisplayScript.SetCellValue (key, "-");
            }
          } else if (player.Scores [i].scores != -1) {
            key = "cell_" + maxFrame + "_2";
            if (player.Scores [i].firstBall != 0) {
              scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
            } else {
              scoreDisplayScript.SetCellValue (key, "-");
            }
            key = "cell_" + maxFrame + "_3";
            if (player.Scores [i].secondBall != 0) {
              scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].secondBall);
            } else {
              scoreDisplayScript.SetCellValue (key, "-");
            }
          }
        } else if (player.Scores [i - 1].isSpare) {
          if (player.Scores [i].isStrike) {
            key = "cell_" + maxFrame + "_3";
            scoreDisplayScript.SetCellValue (key, "X");
          } else if (!player.isFirstBall) {
            key = "cell_" + maxFrame + "_3";
            if (player.Scores [i].firstBall != 0) {
              scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
            } else {
              scoreDisplayScript.SetCellValue (key, "-");
            }
          }
        }
      } else if (i == 11) {
        if (player.Scores [i].isStrike) {
          key = "cell_" + maxFrame + "_3";
          scoreDisplayScript.SetCellValue (key, "X");
        } else if (!player.isFirstBall) {
          key = "cell_" + maxFrame + "_3";
          if (player.Scores [i].firstBall != 0) {
            scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
          } else {
            scoreDisplayScript.SetCellValue (key, "-");
          }
        }
      } else {
        // A frame with no total that is neither a strike nor a spare, while the player waits on a
        // first ball, has nothing to show yet and is skipped.
        if (player.Scores [i].scores == -1 && (player.isFirstBall && (!player.Scores [i].isSpare && !player.Scores [i].isStrike))) {
          continue;
        }
        if (player.Scores [i].isStrike) {
          key = "cell_" + (i + 1) + "_1";
          scoreDisplayScript.SetCellValue (key, "X");
        } else {
          key = "cell_" + (i + 1) + "_1";
          if (player.Scores [i].firstBall != 0) {
            scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].firstBall);
          } else {
            scoreDisplayScript.SetCellValue (key, "-");
          }
          // The second cell is written once the player is back on a first ball or the frame's
          // total is known.
          if (player.isFirstBall || player.Scores [i].scores != -1) {
            if (player.Scores [i].isSpare) {
              key = "cell_" + (i + 1) + "_2";
              scoreDisplayScript.SetCellValue (key, "/");
            } else {
              key = "cell_" + (i + 1) + "_2";
              if (player.Scores [i].secondBall != 0) {
                scoreDisplayScript.SetCellValue (key, string.Empty + player.Scores [i].secondBall);
              } else {
                scoreDisplayScript.SetCellValue (key, "-");
              }
            }
          }
        }
        if (player.Scores [i].scores != -1) {
          key = "total_" + (i + 1);
          scoreDisplayScript.SetCellValue (key, string.Empty + scoreCalc.SumScores (player, i));
        }
      }
      // Every frame with a known score adds its value here; the bonus-ball indexes 10 and 11 are
      // already counted in frame 10.
      if (player.Scores [i].scores != -1 && i < maxFrame) {
        player.totalScore += player.Scores [i].scores;
      }
    }
    // With a running total of 0 the overall cell stays blank.
    if (player.totalScore > 0) {
      string key = "total_all";
      scoreDisplayScript.SetCellValue (key, string.Empty + player.totalScore);
    }
  }
  // Use this for initialization
  void Start ()
  {
    if (start_kinematic) {
      activeObject.rigidbody.isKinematic = true;
    }

    if (startObject) {
      origLocation = startObject.transform.position;
      startObject.gameObject.active = false;
    }
    bowlingSet.SetHighGraphic (isHighGraphic);
    bowlingSet.CreateNewFrame ();
  }
  /// <summary>
  /// Clearing this flag lets createBall make the next ball once needCreateBall is also set.
  /// </summary>
  public override void BallDestroyed(){
    isBallExist = false;
    
  }
  public override bool IsAllEnd(){
    return scoreCalc.IsAllEnd();
  }

  /// <summary>
  /// Each selection screen swaps the main camera for its own camera and shows its items; the
  /// matching close call swaps back.
  /// </summary>
  public override void PinSelectedOpen ()
  {
    mainCamera.gameObject.active = false;
    pinSelectingCamera.gameObject.active = true;
    pinSetSelectionScript.HideAll (false);
  }

  public override void PinSelectedClose ()
  {
    mainCamera.gameObject.active = true;
    pinSelectingCamera.gameObject.active = false;
  }
  
  public override void BallSelectedOpen ()
  {
    mainCamera.gameObject.active = false;
    ballSelectingCamera.gameObject.active = true;
    ballSetSelectionScript.HideAll (false);
  }

  public override void BallSelectedClose ()
  {
    mainCamera.gameObject.active = true;
    ballSelectingCamera.gameObject.active = false;
  }

  public override Manager GetManager(){
    return this.manager;
  }

  /// <summary>
  /// Only a ball that is waiting to be thrown is re-skinned. It takes the first material whose id
  /// is 1 in the manager's list and sets materialIdx to the entry after it, wrapping to 0, so the
  /// next ball starts its search there.
  /// </summary>
  private void SetNewBallSkin ()
  {
    int foundIdx = -1;
    if (isBallExist && !needCreateBall && !hasThrow) {
      manager.GetBallMatIds (ballMaterialIds);
      for (int i = 0; i < ballMaterials.Length; i++) {
        if (ballMaterialIds [i] == 1) { 
          foundIdx = i; break;
        }
      }     
      if (foundIdx != -1) {
        materialIdx = foundIdx;
        gobj.renderer.sharedMaterial = ballMaterials [materialIdx];
        materialIdx = materialIdx + 1;
        if (materialIdx >= ballMaterials.Length) {
          materialIdx = 0;
        }
      }      
    }
  }
  
  /// <summary>
  /// Runs every Update but acts only when a ball is requested, the game is not over, no ball exists
  /// and the destination camera is off. The new ball is a copy of activeObject placed at
  /// startObject and held still with its trail off until throwBall runs. If the current player is
  /// the CPU, the ball is thrown in the same call.
  /// </summary>
  private void createBall ()
  {
    if (needCreateBall && !scoreCalc.IsAllEnd() && !isBallExist && !destCamera.gameObject.active) {
      manager.GetBallMatIds (ballMaterialIds);
      // Steps materialIdx forward, wrapping, until an enabled skin (id 1) is found or 11 steps
      // have run. If none is enabled, it keeps the index it reached.
      for (int i = 0; ballMaterialIds [materialIdx] != 1 && i < 11; i++) {
        materialIdx = materialIdx + 1;
        if (materialIdx >= ballMaterials.Length) {
          materialIdx = 0;
        }
      }
      
      gobj = (Transform)Instantiate (activeObject, (startObject.transform.position), startObject.rotation);
      gobj.GetComponent<BallScript> ().bowlingScript = gameObject.GetComponent<BaseBowlingScript> ();
      gobj.GetComponent<BallScript> ().lifeTime = ballLifeTime;
      gobj.renderer.sharedMaterial = ballMaterials [materialIdx];
      isBallExist = true;
      needCreateBall = false;
      thowObjName = gobj.name;
      
      gobj.GetComponent<BallScript> ().StopTimer ();
      hasThrow = false;
      gobj.GetComponent<TrailRenderer> ().enabled = false;
      if (isBallContinuousDynamic) {
        gobj.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
      }

      // Advances once more so consecutive balls rotate through the enabled skins.
      materialIdx = materialIdx + 1;
      if (materialIdx >= ballMaterials.Length) {
        materialIdx = 0;
      }
      GetPinsLeft ();
      FillPinsTriangle ();

      if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.CPUMode && currentPlayer.playerName == scoreCalc.GetPlayerCPUName()){
        CreateCPUForce();
        throwBall();
      }
      // dir is zeroed so tilt steering for this ball starts from rest.
      dir = Vector3.zero;
    }
  }

  /// <summary>
  /// Switches from the main camera to the destination camera after a throw. Follow mode trails the
  /// ball; static mode jumps to a fixed spot. Both start bowlingSet's timing once per throw.
  /// </summary>
  void cameraControl ()
  {
    if (manager && manager.GetDestCameraMode () == Manager.DestCameraMode.Follow) {
      if (hasThrow) {
        // Follow mode: while the destination camera's z is still greater than destCameraToPos.z,
        // it replaces the main camera and trails the ball.
        if (isBallExist && destCamera.transform.position.z > destCameraToPos.z) {
          if (!destCamera.gameObject.active) {
            scoreDisplayScript.hideScoreTable (true, false);
            scoreDisplayScript.showTrianglePin (false);
          }
          if (!destCamera.gameObject.active) {
            destCamera.gameObject.active = true;
          }
          mainCamera.gameObject.active = false;
          startTimeCountDestCam = false;            
          tmpDestCameraLoc = destCamera.transform.position;
          tmpDestCameraLoc.z = Mathf.SmoothDamp (destCamera.transform.position.z,
                                                 gobj.position.z, ref destCameraVelocity.z, smoothTimeDestCamera);
          if (destCameraFollowY) {            
            tmpDestCameraLoc.y = Mathf.SmoothDamp (destCamera.transform.position.y, 
                                                   destCameraToPos.y, ref destCameraVelocity.y, smoothTimeDestCamera);
          }
          // The z target is followDistance behind the ball, and the camera only moves when it is
          // at or behind that point, so its z only ever decreases. Example: a ball at -10 with
          // followDistance 19 puts the camera at 9.
          tmpDestCameraLoc.z = gobj.position.z + followDistance;
          if (destCamera.transform.position.z >= gobj.position.z + followDistance) {
            destCamera.transform.position = tmpDestCameraLoc;
          }         
        } else {
          // Once the camera has reached destCameraToPos, pin timing starts a single time per
          // throw; EndThrow clears the latch.
          if (!startTimeCountDestCam) {
            if (destCamera.transform.position.z <= destCameraToPos.z) {              
              bowlingSet.StartCountingTime ();
              startTimeCountDestCam = true;
            }
          }
        }
      }
    } else {
      // Static mode: the switch happens once, when the ball is between endOfBaseZ and
      // startDestCameraAtZ, by default between -25 and -7.
      if (hasThrow && mainCamera.gameObject.active && isBallExist) {
        if (gobj.transform.position.z < startDestCameraAtZ
            && gobj.transform.position.z > endOfBaseZ
            && !destCamera.gameObject.active ) {          
          destCamera.transform.position = destCameraStatic;
          destCamera.gameObject.active = true;	                   
          scoreDisplayScript.hideScoreTable (true, false);
          scoreDisplayScript.showTrianglePin (false);
          mainCamera.gameObject.active = false;
          startShowDestCamTime = Time.time;
          bowlingSet.StartCountingTime ();
        }
      }
    }
  }

  /// <summary>
  /// Returns to the main view after a throw. Both camera positions are restored, the follow latch
  /// is cleared, and the score table, pin triangle and pause button come back.
  /// </summary>
  public override void EndThrow ()
  {
    mainCamera.transform.position = mainCamera_origLoc;
    mainCamera.gameObject.active = true;
    destCamera.gameObject.active = false;
    destCamera.transform.position = destCameraStartPos;
    startTimeCountDestCam = false;
    scoreDisplayScript.hideScoreTable (false, true);
    scoreDisplayScript.showTrianglePin (true);
    scoreDisplayScript.showPauseButton (true);
    GetPinsLeft ();
  }

  /// <summary>
  /// Restores the same main view as EndThrow and also starts bowlingSet's timing, leaving the
  /// destination camera where it is.
  /// </summary>
  void ResetCycle ()
  {    
    bowlingSet.StartCountingTime ();
    mainCamera.transform.position = mainCamera_origLoc;
    mainCamera.gameObject.active = true;
    destCamera.gameObject.active = false;
    scoreDisplayScript.hideScoreTable (false, true);
    scoreDisplayScript.showTrianglePin (true);
    scoreDisplayScript.showPauseButton (true);
    GetPinsLeft ();
  }
  /// <summary>
  /// Moves the main camera by half the ball's x shift; a ball moved 0.4 units moves the camera 0.2.
  /// </summary>
  private void shiftMainCamera(float delta)
  {
    Vector3 newCameraLoc = mainCamera.transform.position;
    newCameraLoc.x += 0.5f * delta;
    mainCamera.transform.position = newCameraLoc;
  }

  /// <summary>
  /// Unless paused, in the tutorial or waiting for the lower floor, each frame it requests the
  /// first ball, ends the single-mode delay, creates a ball and drives the cameras. It then steers
  /// a thrown human ball and runs the swipe gesture: press on the ball or launch base, drag,
  /// release to throw.
  /// </summary>
  void Update ()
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
    // Re-read every frame, so a moved control line takes effect at once.
    limitConttrol_z = ControlLimitLine.position.z;
    if (firsttime)
    {
      CanCreateNewBall();
      firsttime = false;
    }
    
    if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.SingleMode
        && startWaitToCreateBall
        && Time.time > (startWaitToCreateBallTime + waitTimeToCreateBall))
    {
      needCreateBall = true;
      startWaitToCreateBall = false;
    }

    createBall ();
    cameraControl ();

    if (isBallExist && hasThrow){
      // The rolling sound stops once the ball passes stopRollingSoundAtZ (-42 by default).
      if (gobj.position.z < stopRollingSoundAtZ) {
        this.audio.Stop();
      }
    }

    if (manager) {
      if (manager.isAllowedTilt () || manager.isAllowedSwipe()) {
        // Steering applies only to an existing, thrown ball of a human player; CPU balls are left
        // alone.
        if (hasThrow && isBallExist
            && !(scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.CPUMode && currentPlayer.playerName == scoreCalc.GetPlayerCPUName())) {
          // Tilt: the device's x acceleration is negated, scaled by the frame time and multiplied
          // by tiltForce to give a sideways force.
          dir.x = -Input.acceleration.x;
          dir *= Time.deltaTime;
          if (manager.isAllowedTilt() == true)
          {
            gobj.rigidbody.AddForce(dir * tiltForce);
          }
          if (manager.isAllowedSwipe() == true)
          {
            // Swipe steering works only before the ball passes the control line. The finger's x
            // movement per frame is clamped to limitXHorForce: a 35 pixel move with the default
            // limit of 20 becomes 20, giving a force of -100 on x with horizontalForce 5.
            if (gobj.position.z > limitConttrol_z) 
            {
              if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)
                || (Input.GetMouseButtonDown (0))) 
              {
                prevWipePoint = Input.mousePosition;
              }
              if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved)
                || (Input.GetMouseButton (0))) 
              {
                Vector2 curPos = Input.mousePosition;
                 int sign = 1;
                if (curPos.x < prevWipePoint.x){
                  sign = -1;
                }
                dir.x = curPos.x - prevWipePoint.x;
                if (Mathf.Abs(dir.x) > limitXHorForce){
                  dir.x = limitXHorForce * sign;
                }
                gobj.rigidbody.AddForce(-dir * horizontalForce);
                prevWipePoint = curPos;
              }
            }
          }
        }

      }
    }
    // A press starts a gesture only when Hit finds the ball or launch base under it. In single
    // mode the press also dismisses the tap-to-play prompt.
    if (!isBegan) {
      if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)
        || (Input.GetMouseButtonDown (0))) {
        if (!Hit (Input.mousePosition)) {
          return;
        }
        firstPoint = Input.mousePosition;
        startTime = Time.time;
        isBegan = true;
        prevPoint = firstPoint;
        if (scoreCalc.GetPlayerMode() == ScoreCalc.PlayerMode.SingleMode){
          scoreDisplayScript.tapToPlayButtonPressed(null);
        }
        return;
      }
    } else {
      if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Moved)
        || (Input.GetMouseButton (0))) {
        Vector2 curPos = Input.mousePosition;
        // check if distance is too short or too flat
        if (Mathf.Abs (curPos.y - firstPoint.y) < noActionDistance
          && ((1/yxAngleRatio) * Mathf.Abs(curPos.y - firstPoint.y) < Mathf.Abs (curPos.x - firstPoint.x))) {
          // When allowed, such a drag repositions the unthrown ball: the ball is made kinematic
          // and moved by -dx / horizontalMoveScale, so 60 pixels right moves it 2 units in -x. The
          // position is clamped to ballLimitXMoveRight..ballLimitXMoveLeft, and the camera follows
          // by half the shift. Other flat drags end this frame's handling.
          if (allowMoveHorizontal && isBallExist && Mathf.Abs(curPos.x - prevPoint.x) > 5) {
            gobj.rigidbody.isKinematic = true;
            Vector3 pos = gobj.transform.position;
            pos.x -= (curPos.x - prevPoint.x) / horizontalMoveScale;
            if (pos.x > ballLimitXMoveLeft) {
              pos.x = ballLimitXMoveLeft;
            } else if (pos.x < ballLimitXMoveRight) {
              pos.x = ballLimitXMoveRight;
            }
            shiftMainCamera(pos.x - gobj.transform.position.x);            
            gobj.transform.position = pos;
          } else {
            return;
          }
        }
        prevPoint = curPos;
        return;
      }
    }
    if (isBegan) {
      // On release, a stroke that covers less than noActionDistance pixels vertically is dropped.
      if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) || (Input.GetMouseButtonUp (0))) {
        lastPoint = Input.mousePosition;
        // check if distance is too short or too flat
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
        firstPoint.x = firstPoint.x - mainCamera.transform.position.x;

        // The angle is measured from the horizontal, with x compressed by x_angle_factor so throws
        // lean toward straight. Example: dy 300 and dx 100 with factor 3 give tan 9, about 83.7
        // degrees; a leftward stroke is mirrored to 180 - 83.7 = 96.3.
        tan = (lastPoint.y - firstPoint.y) / Mathf.Abs ((lastPoint.x - firstPoint.x) / x_angle_factor);
        angle = Mathf.Atan (tan) * Mathf.Rad2Deg;
        if (lastPoint.x < firstPoint.x) {
          angle = 90 + (90 - angle);
        }

        // Strokes within noActionHorizontalAngle of horizontal (below 30 or above 150 degrees by
        // default) are rejected; the rest are clamped to limitMinAngle..limitMaxAngle.
        if (angle < noActionHorizontalAngle || angle > 180 - noActionHorizontalAngle) {
          isBegan = false;
          return;          
        }

        if (angle < limitMinAngle) {
          angle = limitMinAngle;
        }
        if (angle > limitMaxAngle) {
          angle = limitMaxAngle;
        }

        // Speed is stroke length in pixels per second; 400 pixels in 0.5 s gives 800.
        distance = Vector2.Distance (firstPoint, lastPoint);
        endTime = Time.time; // take the time at which the gesture ended	
        totalTime = endTime - startTime; // calculate total time for the gesture
        velocity = distance / totalTime; // velocity needed to add to vector force
        touchVelocity = velocity;

        // too slowly
        if (velocity < noActionVelocity) {                  
          return;
        }

        // Speed is clamped to minVelocity..maxVelocity; with both defaults at 200, every accepted
        // stroke counts as 200. Slower strokes were already dropped with isBegan cleared.
        if (velocity < minVelocity) {
          velocity = minVelocity;
        }
        if (velocity > maxVelocity) {
          velocity = maxVelocity;
        }
        
        // Direction: x = cos(180 - angle), so 90 goes straight and 120 gives x = 0.5. y and z come
        // from vertAngle, about 0.17 and -0.98 for 10 degrees, with ySign choosing the vertical
        // sign, so the ball travels toward negative z.
        float tmpAngle = 180 - angle; 
        vectorForce = new Vector3 (Mathf.Cos (Mathf.Deg2Rad * (tmpAngle)), 
                                   ySign * Mathf.Sin (Mathf.Deg2Rad * vertAngle), -Mathf.Cos (Mathf.Deg2Rad * vertAngle));

        // Example: a follow-mode base of 1200 plus 200 times velocityConst 1 gives 1400.
        totalForce = force + (velocity * velocityConst);
        throwBall ();  
      }
    }
  }

  /// <summary>
  /// Easy picks a whole-degree angle between cpuMinAngle and cpuMaxAngle; the other levels aim at a
  /// pin chosen from the standing pins. The direction is built as for a swipe. The force is a
  /// random integer from cpuMinForce up to but not including cpuMaxForce (500..799 by default) and
  /// is not added to the base force.
  /// </summary>
  private void CreateCPUForce(){
    if (manager.getCPUMode() == Manager.CPUMode.Easy){
      angle = (int)UnityEngine.Random.Range(cpuMinAngle, cpuMaxAngle);
    }else if (manager.getCPUMode() == Manager.CPUMode.Challenging){
      int totalScore = manager.GetScoreCalc().GetPlayerCPU().totalScore;
      bowlingSet.GetPinsExist(cpu_pins_left);
      angle = getAngle(getHitPinChallengingMode());
    }else{
      bowlingSet.GetPinsExist(cpu_pins_left);
      angle = getAngle(getHitPinHardToWinMode());
    }
    float tmpAngle = 180 - angle;
    vectorForce = new Vector3 (Mathf.Cos (Mathf.Deg2Rad * (tmpAngle)), 
       ySign * Mathf.Sin (Mathf.Deg2Rad * vertAngle), -Mathf.Cos (Mathf.Deg2Rad * vertAngle));
    int power = UnityEngine.Random.Range(cpuMinForce, cpuMaxForce);
    totalForce = power;
  }

  void FixedUpdate ()
  {

  }

  /// <summary>
  /// The pins' physics is turned back on before the ball becomes dynamic. Forward spin torque
  /// grows with the throw force. prevBallLoc and startCountReset are reset for each throw.
  /// </summary>
  void throwBall ()
  {
    if (isBallExist) {
      bowlingSet.stopStartPhysics (false);
      gobj.GetComponent<TrailRenderer> ().enabled = true;
      // Raises the spin cap above Unity's default so the torque below can spin the ball faster.
      gobj.rigidbody.maxAngularVelocity = 50f;
      gobj.rigidbody.isKinematic = false;
      gobj.GetComponent<BallScript> ().StartTimer ();
      // Example: a totalForce of 1400 with torqueConst 7 gives a torque of 200 about -x.
      gobj.rigidbody.AddTorque (Vector3.left * totalForce / torqueConst);
      gobj.rigidbody.AddForce (vectorForce * totalForce);
      hasThrow = true;
      scoreDisplayScript.showPauseButton (false);
      if (manager && manager.SoundFxOn () && audio) {      
        audio.Play ();
      }
      startCountReset = Time.time;
      prevBallLoc = 100;
    }
  }

  /// <summary>
  /// Casts a ray up to 100 units from Camera.main through the screen point. A press counts when it
  /// lands on the launch base while a ball exists, or on the current ball, matched by the name
  /// saved in createBall. Returns false while the main camera is off, as during selection screens
  /// or the destination view.
  /// </summary>
  bool Hit (Vector2 pos)
  {
    if (Camera.main == null) {
      return false;
    }
    
    if (mainCamera && mainCamera.gameObject.active) {
     
      Ray ray = Camera.main.ScreenPointToRay (pos);
      RaycastHit hit;
      
      if (Physics.Raycast (ray, out hit, 100)) {
        if (isBallExist && hit.transform.name == lauchBase.transform.name) {
          return true;
        } else if (hit.transform.name == thowObjName) {
          return true;
        }
      }
      return false;
    }
    return false;
  }  
}
