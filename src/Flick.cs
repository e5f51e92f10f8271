/*
 * Throws this object with a swipe. A press records the pointer position and time. The release
 * turns swipe direction and speed into a force on the rigidbody, plays the audio source and starts
 * camera follow. A collision with an object whose name matches a hitObjects entry ends the throw
 * state. When that object is named "Dashboard", the ball is also frozen and the cameras are
 * swapped.
 */
using UnityEngine;

public class Flick : MonoBehaviour {
	public float force = 5;
	public float vertForceConst = 1.0f;
	public float vertAngle = 10.0f;

	public	GameObject activeObject;
	public  float objectLength;
	public  float objectWidth;
	
	public GameObject ramp;
	public AudioClip audioHitBall;
	public Vector3 hitLocation;
	public float maxVelocity = 200f;
	public float adjConst = 1.0f;
	
	public Vector2 firstPoint;
	public Vector2 lastPoint;
	public Vector3 vectorForce;
	public float tan;
	public float angle;
	public float distance;
	public float startTime;
	public float endTime;
	public float totalTime;
	public float velocity;
	public bool start_kinematic;
	
	public bool allowCamFollow = true;
	public float smooth = 1.0f;
	
	public Camera mainCamera;
	public Camera destCamera;
	
	public GameObject[] hitObjects = new GameObject[4];
	
	private bool isBegan;
	private Time timeCount;
	private int frameCnt;

	private bool hasThrow;
	
	void Awake () {
		// Measured from the inspector-assigned activeObject, because Awake runs before Start
		// replaces it with this object.
		objectLength = activeObject.renderer.bounds.max.z - activeObject.renderer.bounds.min.z;
		objectWidth = activeObject.renderer.bounds.max.x - activeObject.renderer.bounds.min.x;
	}
	
	void Start () 
	{
		activeObject = gameObject;
		if ( start_kinematic ){
			activeObject.rigidbody.isKinematic = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if( hasThrow && allowCamFollow )
		{
			// Moves the camera a fraction Time.deltaTime * smooth of the way each frame toward one
			// unit behind the ball on z.
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, transform.position - Vector3.forward, Time.deltaTime * smooth);	
		}

		if (!isBegan) {
			if ( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)) {
			firstPoint = Input.mousePosition;
			startTime = Time.time;
			isBegan = true;
			}
		}
		else if ( isBegan){
			if( (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))){
				lastPoint = Input.mousePosition;
				isBegan = false;
				if ( firstPoint == lastPoint ){
					return;
				}
				if( lastPoint.x == firstPoint.x ){
					angle = 90.0f;
				}
				
				// Using |dx| keeps atan in -90..90 degrees; the next step mirrors leftward swipes.
				// The result is the swipe direction counterclockwise from screen right: up-right
				// at 45° stays 45, and up-left becomes 135.
				tan = (lastPoint.y - firstPoint.y)/ Mathf.Abs(lastPoint.x - firstPoint.x);
				angle = Mathf.Atan(tan) * 180/Mathf.PI;
				
				if( lastPoint.x < firstPoint.x ){
					angle = 90.0f + (90.0f - angle);
				}
				distance = Vector2.Distance(firstPoint, lastPoint);
	            endTime = Time.time;
	            totalTime = endTime - startTime;
	            // Screen pixels per second, capped at maxVelocity.
	            velocity = distance / totalTime;
				
				if( velocity > maxVelocity ){
					velocity = maxVelocity;
				}
				// At the cap this adds 45 degrees; with maxVelocity 200 and velocity 100 it adds
				// 22.5. The result is stored in the field, so it builds on the earlier value up to
				// the 90-degree clamp.
				vertAngle = vertAngle + ( velocity * 90.0f /(maxVelocity * 2.0f) * 1.0f);

				if( vertAngle > 90.0f ){
					vertAngle = 90.0f;
				}
	            // cos(180 − a) = −cos a and −sin(180 − a) = −sin a. A straight-up swipe (90)
	            // therefore gives x 0 and z −useForce, and a rightward swipe pushes toward −x.
	            float redefined_angle = 180.0f - angle;
				
	            float useForce = force * velocity * adjConst;
				
				float vertForce = vertForceConst * useForce;
	            vectorForce = new Vector3(Mathf.Cos ( redefined_angle * Mathf.PI/180.0f ) * useForce, 
				                          Mathf.Sin ( vertAngle * Mathf.PI/180.0f) * vertForce, 
				                          -Mathf.Sin( redefined_angle * Mathf.PI/180.0f) * useForce);
				
				// Kinematic is turned off before AddForce so the force acts on the body.
				activeObject.rigidbody.isKinematic = false;
				activeObject.rigidbody.AddForce(vectorForce);
                audio.Play();
				frameCnt = Time.frameCount;
				hasThrow = true;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		foreach( GameObject hitObject in hitObjects )
		{
			// Matching is by name and only while a throw is in progress; the first match clears
			// hasThrow, which stops camera follow.
			if( hitObject && hitObject.name == collision.transform.name && hasThrow )
			{
				if( collision.transform.name == "Dashboard" ){
					transform.rigidbody.isKinematic = true;					

					mainCamera.active = false;
					destCamera.active = true;					
				}
                
				hasThrow = false;
				return;
			}
		}
		
		return;
	}
	
	void OnDrawGizmos() 
	{
		Gizmos.DrawRay(transform.position, vectorForce);
	}
}
