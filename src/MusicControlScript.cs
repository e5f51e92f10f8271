/*
 * Shows one of two buttons to reflect whether music is on, and flips the setting when the visible
 * button is pressed. On wake it reads the state from the object named "Manager" and starts the
 * music if it is on. If there is no Manager but a saved "BasketBallMaxLevel" key exists, it reads
 * the saved "Music" preference instead. ButtonPressed is the ObjWithButtons callback that receives
 * the touched button's name.
 */
using UnityEngine;

public class MusicControlScript : ObjWithButtons {
    public Transform musicOnButton;
    public Transform musicOffButton;
	private Manager manager;
	
	void Start () {

	}

	/// <summary>
	/// If neither a Manager nor the saved key is found, both buttons keep the state they have in
	/// the scene.
	/// </summary>
	void Awake() {
        // Get Parameters
        GameObject obj = GameObject.Find("Manager");
        if (obj) {
            manager = obj.GetComponent<Manager>();
            if (manager && manager.MusicOn()) {
                musicOnButton.gameObject.active = true;
                musicOffButton.gameObject.active = false;
                manager.PlayMusic();
            }
            else {
                musicOnButton.gameObject.active = false;
                musicOffButton.gameObject.active = true;
            }
        }
        else if(PlayerPrefs.HasKey("BasketBallMaxLevel")) {
            // We are in the menu screen, so we check the saved music state.
            string state = PlayerPrefs.GetString("Music");
            Debug.Log("In MusicControl : " + state);
            // Only the exact string "true" shows the on button; any other value, including a
            // missing key, shows the off button.
            if( state == "true") {
                musicOnButton.gameObject.active = true;
                musicOffButton.gameObject.active = false;
            }
            else {
                musicOnButton.gameObject.active = false;
                musicOffButton.gameObject.active = true;
            }
        }
    }

    /// <summary>
    /// Changes only which button is visible; it does not touch the Manager or playback.
    /// </summary>
    public void SetMusicState(bool flg) {
        if (flg) {
            musicOnButton.gameObject.active = true;
            musicOffButton.gameObject.active = false;
        }
        else {
            musicOnButton.gameObject.active = false;
            musicOffButton.gameObject.active = true;
        }
    }


    /// <summary>
    /// The Manager is looked up again if Awake found none. The visible button names the current
    /// state, so pressing "MusicOn" turns music off and shows the off button, and the reverse; any
    /// other name does nothing.
    /// </summary>
    public override void ButtonPressed(string name) {
    	if(!manager) {
			GameObject obj = GameObject.Find("Manager");
        	if (obj) manager = obj.GetComponent<Manager>();
		}
        if (name == "MusicOn") {
            musicOnButton.gameObject.active = false;
            musicOffButton.gameObject.active = true;
            if (manager) {
                manager.SetMusic(false);
                manager.StopMusic();
            }
        }
        else if (name == "MusicOff") {
            musicOnButton.gameObject.active = true;
            musicOffButton.gameObject.active = false;
            if (manager) {
                manager.SetMusic(true);
                manager.PlayMusic();
            }
        }
    }

	// Update is called once per frame
	void Update () {

	}
}
