/*
 * Rolls this object with a swipe, using the same swipe-to-angle and speed maths as a flick but
 * with no vertical push. Release applies the force, plays the audio source and starts camera
 * follow. During a throw, a second camera takes over once the ball passes startDestCameraAtZ or 80
 * frames after the throw. A collision with a listed object, matched by its own name or its
 * parent's name, ends the throw state.
 */
using UnityEngine;

public class FlickRolling : MonoBehaviour {
	public float force = 5;
	public float vertForceConst = 1.0f;
	public float vertAngle = 10.0f;
	public	GameObject activeObject;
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
	public float startDestCameraAtZ = -7.0f;
	public float smooth = 1.0f;
	
	public Camera mainCamera;
	public Camera destCamera;
	
	public GameObject[] hitObjects = new GameObject[4];
	
	private bool isBegan;
	private Time timeCount;
	private int frameCnt;

	private bool hasThrow;
	
	// Use this for initialization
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
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, transform.position - Vector3.forward, Time.deltaTime * smooth);	
		}
		
		// The mainCamera.active test makes this switch happen once; after the switch the main
		// camera is inactive.
		if( hasThrow && mainCamera.active )
		{
			if( activeObject.transform.position.z < startDestCameraAtZ )
			{
				destCamera.active = true;
				mainCamera.active = false;
				
			}
		}
		
		// frameCnt is set at release, so this fires once, 80 frames later; resetting it to 0 and
		// requiring it above 0 keeps it idle otherwise. With no destCamera the early return also
		// skips input handling for that frame.
		if( Time.frameCount - frameCnt > 80 && frameCnt > 0){
			frameCnt = 0;
			if( !destCamera ){
				return;
			}
			destCamera.active = true;
			mainCamera.active = false;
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
				
				tan = (lastPoint.y - firstPoint.y)/ Mathf.Abs(lastPoint.x - firstPoint.x);
				angle = Mathf.Atan(tan) * 180/Mathf.PI;
				
				if( lastPoint.x < firstPoint.x ){
					angle = 90.0f + (90.0f - angle);
				}
				distance = Vector2.Distance(firstPoint, lastPoint);
	            endTime = Time.time;
	            totalTime = endTime - startTime;
	            velocity = distance / totalTime;
				
				if( velocity > maxVelocity ){
					velocity = maxVelocity;
				}
				// The angle is still updated and clamped, but the vertical force below is
				// multiplied by zero, so the push stays in the x–z plane.
				vertAngle = vertAngle + ( velocity * 90.0f / ( maxVelocity * 2.0f ) * 1.0f );
				if( vertAngle > 90.0f ){
					vertAngle = 90.0f;
				}
				
	            // As with the flick, a straight-up swipe gives force along −z and a rightward
	            // swipe gives −x.
	            float redefined_angle = 180.0f - angle;
	            float redefined_force = force * velocity * adjConst;
				
				float useVertForce = 0.0f;
				vectorForce = new Vector3(Mathf.Cos ( redefined_angle * Mathf.PI/180.0f ) * redefined_force, 
				                          Mathf.Sin ( vertAngle * Mathf.PI/180.0f) * useVertForce, 
				                          -Mathf.Sin( redefined_angle * Mathf.PI/180.0f) * redefined_force);
				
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
			if( hitObject && hasThrow )
			{
				// The parent-name check lets child colliders of a listed object count as hits.
				if( (collision.transform.parent != null && hitObject.name == collision.transform.parent.transform.name) || hitObject.name == collision.transform.name ){
					hasThrow = false;
					return;
				}
			}
		}
		
		return;
	}
	
	void OnDrawGizmos() 
	{
		Gizmos.DrawRay(transform.position, vectorForce);
	}
}
