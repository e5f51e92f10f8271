using UnityEngine;

/// <summary>
/// General overlay button that scales up on press and after waitTime passes its own name to
/// controller.ButtonPressed.
/// </summary>
public class MusicOptScript : MonoBehaviour {
    public Vector3 origScale;   // Original scale
	public float scaleFactor = 1.2f;
	public float waitTime = 0.5f;   // This is defined for smoother transition
	
    private float startTime;
    private bool isHit;

    public ObjWithButtons controller;    // Controller script which implements ButtonPressed(string name)
    public Camera targetCamera;          // Overlay camera which contains this gameObject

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
				if( Hit(Input.mousePosition) ) {
					// Set gate so we disable alll button presses until hit is finished. We use this also to
					// make this system for general buttons.
					Vector3 localScale = gameObject.transform.localScale;
					
					// The only effect here is a scaling effect.    It would be better if we could smooth it, right now
					// anyway, I feel it to look most effective like that.
					iTween.ScaleTo(gameObject, iTween.Hash("x", localScale.x*scaleFactor, "y", localScale.y*scaleFactor, "time", 0.5, 
															"transition", "easeInExpo"));
					// Starts once the 0.5 s grow has finished; the total animation lasts 1 s.
					iTween.ScaleFrom(gameObject, iTween.Hash("x", origScale.x, "y", origScale.y, "time",0.5, 
                                                              "transition", "easeInExpo","delay", 0.5));
					isHit = true;
					startTime = Time.time;
				}
			}
		}

        // Now for submitting the hit action we use gate again, to allow only one action at a time 
        // This is basically the same as disable functionality, when buttons are pressed.
		if(isHit && Time.time > startTime + waitTime) {
			// We restore the original scale here just in case it won't be restored otherwise, and 
			// then submit action back to controller.
			isHit = false;
			// If waitTime is shorter than the tweens, the scale is snapped back here before the
			// action fires.
			gameObject.transform.localScale = origScale;
            controller.ButtonPressed(gameObject.name);
		}
	}
	
	// Collision check
	public bool Hit(Vector2 pos) {
		// A hidden overlay camera means its buttons are off screen, so presses are ignored.
		if(targetCamera == null || !targetCamera.gameObject.active)
			return false;
		
		Ray cameraRay = targetCamera.ScreenPointToRay(pos);
		RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(cameraRay, out hit, 100.0f) && hit.transform == gameObject.transform)
            return true;
		return false;
	}
}
