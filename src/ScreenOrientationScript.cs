/*
 * Shows one of two buttons for the landscape orientation held by the Manager and asks the Manager
 * to switch when it is pressed. On wake, the left button is shown only when the Manager reports
 * LandscapeLeft; any other value shows the right button. Without a Manager object the buttons keep
 * their scene state.
 */
using UnityEngine;

public class ScreenOrientationScript : ObjWithButtons {

    public Transform landscapeLeftButton;         // LandscapeLeft button at menu screen
    public Transform landscapeRightButton;        // LandscapeRight button at menu screen
    private Manager manager;                
	
	void Start () {

	}
	
	void Awake() {
		GameObject obj = GameObject.Find("Manager");
        if(obj) {
            manager = obj.GetComponent<Manager>();
            if(manager && manager.GetScreenOrientation() == ScreenOrientation.LandscapeLeft){
                landscapeLeftButton.gameObject.active = true;
                landscapeRightButton.gameObject.active = false;
            } else {
                landscapeLeftButton.gameObject.active = false;
                landscapeRightButton.gameObject.active = true;
            }
        }
    }

    /// <summary>
    /// The Manager is looked up again if it is missing. Pressing the visible button switches to the
    /// other orientation: "LandscapeLeft" shows the right button and sets LandscapeRight, and the
    /// reverse. If no Manager is found, only the buttons change.
    /// </summary>
    public override void ButtonPressed(string name) {
    	if(!manager) {
			GameObject obj = GameObject.Find("Manager");
        	if(obj)	manager = obj.GetComponent<Manager>();
		}
        if (name == "LandscapeLeft") {
            landscapeLeftButton.gameObject.active = false;
            landscapeRightButton.gameObject.active = true;
            if(manager)
				manager.SetScreenOrienation(ScreenOrientation.LandscapeRight);
        }
        else if (name == "LandscapeRight") {
            landscapeLeftButton.gameObject.active = true;
            landscapeRightButton.gameObject.active = false;
			if(manager)
				manager.SetScreenOrienation(ScreenOrientation.LandscapeLeft);
        }
    }

	// Update is called once per frame
	void Update () {

	}
}
