/*
 * After a 2.5 s wait from Start, spawns random prefabs from createThis around this object at
 * randomized intervals for fireworkDuration seconds. Then, once, it hides fireworkExtra and asks
 * bowlingScript for the end-game screen. setupRewards reads player 1's total score through the
 * manager. It sets how long the show lasts and how many prefab types can be picked. Sound plays
 * only when a manager exists and reports sound effects on.
 */
using UnityEngine;

public class FireworkGeneratorScript : MonoBehaviour {
    
    public BaseBowlingScript bowlingScript;
    
    public AudioClip firework_sound;

	public Transform[] createThis;
	
	public GameObject fireworkExtra;
	
	float rndNr;
	public float xWidth;
	public float yWidth;
	public float yRotMax = 180.0f;
	public float zWidth;
	
	public float xRotMax;
	public float zRotMax;
	
	public bool allUseSameRotation;
	bool allRotationDecided;
	
	public bool detachToWorld = true;
	
	float x_cur;
	float y_cur;
	float z_cur;
	
	float xRotCur;
	float yRotCur;
	float zRotCur;
	
	float timeCounter = 0;
	int effectCounter = 0;
	
	int thisManyTimes = 25;
	float overThisTime = 12.0f;
	float fire_interval;
	float trigger;
	
	int firework_type;
	
	//Rewards
	private int score = 200;
	
	// Global Manager.
	Manager manager;
	bool showEndGame;
	
	float timeToStartFirework;
	
	bool startWaitStartFirework = true;
	float waitTimeToStartFirework = 2.5f;


	bool canStartFirework;
	
	float fireworkDuration;
	float startTimeCount;
	
	
	// Use this for initialization
	void Start () {
		
		fireworkDuration = overThisTime;
		// Must be set before setupRewards, which subtracts from it. With 5 prefabs and a score of
		// 100 it becomes 4, so picks come from indices 0..3.
		firework_type = createThis.GetLength(0);
		
		// Its score bands cover every int, so the overThisTime default set above is always
		// replaced here.
		setupRewards();
		
		// 12 / 25 = 0.48 s. This uses overThisTime rather than the score-based duration, so the
		// spacing is the same for every score.
		fire_interval = overThisTime / thisManyTimes;
		
		Debug.Log("fireworkDuration: "+fireworkDuration);
		
		timeToStartFirework = Time.time;
		
		if( fireworkExtra ){
			fireworkExtra.SetActive(true);
		}
	}

	/// <summary>
	/// Calls bowlingScript.GetManager unguarded, so bowlingScript must be assigned. Without a
	/// manager the score stays 200, which gives 9 s and one fewer prefab type.
	/// </summary>
	void setupRewards(){

		manager = bowlingScript.GetManager();
		if( manager ){
			score = manager.GetScoreCalc().GetPlayer1().totalScore;
		}
		
		if( score <= 50 ){
			fireworkDuration = 5.0f;
			
			firework_type -= 2;
		}
		else if( score > 50 && score <= 80 ){
			fireworkDuration = 6.0f;
			
			firework_type -= 2;
		}
		else if( score > 80 && score <= 120 ){
			fireworkDuration = 7.0f;

			firework_type -= 1;
		}
		else if( score > 120 && score <= 160 ){
			fireworkDuration = 8.0f;
			
			firework_type -= 1;
		}
		else if( score > 160 && score <= 200 ){
			fireworkDuration = 9.0f;
			
			firework_type -= 1;
		}
		else if( score > 200 && score <= 250 ){
			fireworkDuration = 11.0f;
		}
		else if( score > 250){
			fireworkDuration = 13.0f;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if( startWaitStartFirework && Time.time > timeToStartFirework + waitTimeToStartFirework )
		{
			startWaitStartFirework = false;
			canStartFirework = true;

			// Base time for both the spawn window and the end-of-show check below.
			startTimeCount = Time.time;
		}
		
		if( !canStartFirework )
		{
			return;
		}
		
		timeCounter += Time.deltaTime;
		
		// trigger starts at 0, so the first firework fires on the first frame after the wait.
		if( timeCounter > trigger && Time.time < startTimeCount + fireworkDuration )
		{

			// The int range leaves out its maximum, so the result is an index in 0..firework_type-1.
			rndNr = Random.Range(0, firework_type);
			
			// Uniform offset within ±half the width on each axis. For example, xWidth 4 gives
			// -2..+2 around the object.
			x_cur = transform.position.x + Random.Range(0.0f, xWidth) - (xWidth * 0.5f);
			y_cur = transform.position.y + Random.Range(0.0f, yWidth) - (yWidth * 0.5f);
			z_cur = transform.position.z + Random.Range(0.0f, zWidth) - (zWidth * 0.5f);
			
			// When allUseSameRotation is set, the random rotation is chosen once and reused for
			// every later firework.
			if( !allUseSameRotation || !allRotationDecided )
			{
				xRotCur = transform.rotation.x + Random.Range(0.0f, xRotMax * 2.0f) - xRotMax;
				yRotCur = transform.rotation.y + Random.Range(0.0f, yRotMax * 2.0f) - yRotMax;
				zRotCur = transform.rotation.z + Random.Range(0.0f, zRotMax * 2.0f) - zRotMax;
			
				allRotationDecided = true;
			}
						
			Transform createdObject = (Transform) Instantiate(createThis[(int) rndNr], 
				new Vector3(x_cur, y_cur,z_cur), 
				transform.rotation );
						
			createdObject.transform.Rotate(xRotCur, yRotCur, zRotCur);
            
            if( manager && manager.SoundFxOn() ){
                audio.PlayOneShot(firework_sound);
            }

			if( !detachToWorld )
			{
				createdObject.transform.parent = transform;
			}
			
			// Subtracting keeps the leftover time, so late frames don't push later fireworks back.
			// The next gap is random in 0.5–1.5 × fire_interval, which is 0.24–0.72 s.
			timeCounter -= trigger;
			trigger = Random.Range(fire_interval * 0.5f, fire_interval * 1.5f);
						
			effectCounter++;
		}

		// Runs once after the duration ends; the end screen is shown only when bowlingScript is set.
		if( Time.time > startTimeCount + fireworkDuration && !showEndGame ){

			if (bowlingScript != null) {

				if( fireworkExtra ){
					fireworkExtra.SetActive(false);
				}

				bowlingScript.ShowEndGameScreen();
			}
			
			showEndGame = true;
		}
		
	}
}
