/*
 * Spawns a ball from the activeObject prefab at startObject's pose and launches it on request.
 * Start records and hides the start marker, then creates the first ball. ThowBall releases that
 * ball with vectorForce, and ResetAll spawns a fresh ball and has bowlingSet rebuild the pins.
 */
using UnityEngine;

public class BowlingMenuPlayerScript : MonoBehaviour {

	public Transform activeObject;
	public Transform startObject;
	public Vector3 origLocation;
	public AudioClip audioHitBall; 
	public float ballLifeTime=4.0f;
	
	public bool start_kinematic=false;
	public BowlingSetMenuScript bowlingSet;
	
	public Vector3 vectorForce;
	
	private Transform gobj;
	
	private void Awake(){
		Screen.orientation = ScreenOrientation.Portrait;	
		Debug.Log("BowlingMenuPlayer created");
	}
	
	public void ResetAll(){
		createBall();
		
		bowlingSet.CreateNewFrame();
	} 
	

	void Start ()
	{
		if (start_kinematic){
			activeObject.rigidbody.isKinematic=true;
		}
		
		if (startObject)
		{
			origLocation=startObject.transform.position;
			startObject.active=false;
		}
		
		createBall();
		
	}
	
	void createBall(){
			
		// Both references are required for the prefab and the spawn pose; without either no ball
		// is created, and ThowBall then does nothing.
		if (!activeObject || !startObject)
			return;
			
		gobj=(Transform)Instantiate(activeObject,startObject.transform.position,startObject.rotation);	
		gobj.GetComponent<BallScript>().lifeTime=ballLifeTime;
		gobj.GetComponent<BallScript>().StopTimer();
	}
	
	void Update ()
	{
	}
	
	public void ThowBall(){
		if (gobj){
			gobj.rigidbody.isKinematic=false;
			gobj.GetComponent<BallScript>().StartTimer();
			gobj.rigidbody.AddForce(vectorForce);
		}
	}
}
