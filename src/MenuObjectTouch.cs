using UnityEngine;

/// <summary>
/// Scales a menu object up and back when it is tapped or clicked, then reports its name to the menu
/// after waitTime.
/// </summary>
public class MenuObjectTouch : MonoBehaviour {

	public MainScreenScript menu;
	public Vector3 origScale;
	public float scaleFactor = 1.2f;
	public float waitTime;
	
	private float startTime;
	private bool isHit;

	// Use this for initialization
	void Start () {
		origScale = gameObject.transform.localScale;
		isHit = false;
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isHit) { 	// We use this gate to allow only one transition at a time
			if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
				|| Input.GetMouseButtonDown(0) ) {
				// Input.mousePosition is used for touches too; Unity mirrors the first touch into
				// it, so one ray test covers both inputs.
				if( Hit(Input.mousePosition) ) {
					// Set gate so we disable alll button presses until hit is finished. We use this also to
					// make this system for general buttons.
					Vector3 localScale = gameObject.transform.localScale;
					iTween.ScaleTo(gameObject, iTween.Hash("x", localScale.x*scaleFactor, "y", localScale.y*scaleFactor, "time", 0.5, 
															"transition", "easeInExpo"));
					// Delayed by 0.5 s so it starts when the grow tween ends, easing back to
					// origScale.
					iTween.ScaleFrom(gameObject, iTween.Hash("x", origScale.x, "y", origScale.y, "time",0.5, "transition", "easeInExpo",
																"delay", 0.5));
					isHit = true;
					startTime = Time.time;
				}
			}
		}
		
		// Now for submitting the hit action we use gate again, to allow only one action at a time 
		// This is basically the same as disable functionality, when buttons are pressed.
		if(isHit && Time.time > startTime + waitTime) {
			// Cleared before the callback so that a new press is accepted on the next frame even
			// if ObjectTouched changes the scene.
			isHit = false;
			menu.ObjectTouched(gameObject.name);
		}
	}
	
	private bool Hit(Vector2 pos) {
		if(Camera.main == null)
			return false;
		
		Ray cameraRay = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit = new RaycastHit();
		// Only a hit on this exact transform counts; a collider on a child or on a nearer object
		// blocks the press.
		if(Physics.Raycast(cameraRay, out hit, 100.0f) && hit.transform == gameObject.transform) 
			return true;
		return false;
	}
}
