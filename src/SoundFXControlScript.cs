/*
 * Shows an on or off sound-effects button according to the Manager's setting and flips it when
 * pressed. Unlike the music control, it has no saved-preference fallback and starts or stops no
 * playback itself.
 */
using UnityEngine;

public class SoundFXControlScript : ObjWithButtons {
    public Transform soundFXOnButton;
    public Transform soundFXOffButton;
	private Manager manager;

	void Start () {

	}

	void Awake() {
        // Get Parameters
        GameObject obj = GameObject.Find("Manager");
        if (obj) {
            manager = obj.GetComponent<Manager>();
            if (manager && manager.SoundFxOn()) {
                soundFXOnButton.gameObject.active = true;
                soundFXOffButton.gameObject.active = false;
            }
            else {
                soundFXOnButton.gameObject.active = false;
                soundFXOffButton.gameObject.active = true;
            }
        }
    }
	
    /// <summary>
    /// "SoundOn" names the visible on button, so pressing it turns effects off and shows the off
    /// button, and the reverse. The Manager is looked up again if it is missing.
    /// </summary>
    public override void ButtonPressed(string name) {
    	if(!manager) {
			GameObject obj = GameObject.Find("Manager");
	        if (obj) manager = obj.GetComponent<Manager>();
        }
        if (name == "SoundOn") {
            soundFXOnButton.gameObject.active = false;
            soundFXOffButton.gameObject.active = true;
            if (manager) {
                manager.SetSoundFx(false);
            }
        }
        else if (name == "SoundOff") {
            soundFXOnButton.gameObject.active = true;
            soundFXOffButton.gameObject.active = false;
            if (manager) {
                manager.SetSoundFx(true);
            }
        }
    }

	// Update is called once per frame
	void Update () {

	}
}
