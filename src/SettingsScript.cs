/*
 * Runs the settings panel for whichever owner is assigned, the main menu or the in-game control
 * script. The panel has four mutually exclusive control buttons (none, swiping, tilt, both) and
 * toggles for music, sound effects and camera follow. Start resets the control buttons and
 * attaches handlers, and setupDetails mirrors the manager's stored settings onto the buttons. Each
 * press writes its choice back to the manager, and Back returns to the owner.
 */
using UnityEngine;

public class SettingsScript : MonoBehaviour
{
	
	public GameObject backButton;
		
	public ToogleObjectScript noneButton;	
	public ToogleObjectScript swipingButton;	
	public ToogleObjectScript bothButton;		
	public ToogleObjectScript tiltButton;		

	public ToogleObjectScript musicButton;		
	public ToogleObjectScript soundFXButton;		
	public ToogleObjectScript cameraFollowButton;
	
	public MainMenuScript mainMenuScript;
	
	public GameControlScript gameControlScript;
	
	/// <summary>
	/// Set by setupDetails. Every handler except Back calls into it, so setupDetails must run
	/// before any of those buttons is pressed.
	/// </summary>
	private Manager manager;	
	
	// Use this for initialization
	void Start ()
	{
		noneButton.setState(false);
		swipingButton.setState(false);
		bothButton.setState(false);
		tiltButton.setState(false);
		
		// Swiping is shown as the default. If setupDetails ran before Start, this replaces the
		// stored choice it displayed, so setupDetails should run after Start.
		swipingButton.setState(true);

		UIEventListener.Get(tiltButton.gameObject).onClick += tiltButtonPressed;
		UIEventListener.Get(swipingButton.gameObject).onClick += swipingButtonPressed;
		UIEventListener.Get(bothButton.gameObject).onClick += bothButtonPressed;
		UIEventListener.Get(noneButton.gameObject).onClick += noneButtonPressed;
		
		UIEventListener.Get(musicButton.gameObject).onClick += musicButtonPressed;
		UIEventListener.Get(soundFXButton.gameObject).onClick += soundFXButtonPressed;
		UIEventListener.Get(cameraFollowButton.gameObject).onClick += cameraFollowButtonPressed;

		UIEventListener.Get(backButton).onClick += backButtonPressed;
	}
	
	public void setupDetails(Manager m){
		manager=m;
		
		
		// Camera follow shows as on only for Follow mode; any other mode shows it as off.
		if(manager.GetDestCameraMode() == Manager.DestCameraMode.Follow){
			cameraFollowButton.setState(true);
		}else{
			cameraFollowButton.setState(false);
		}
		
		musicButton.setState(manager.MusicOn());
		soundFXButton.setState(manager.SoundFxOn());
		
		
		// The press handlers are called with null so that the buttons and the manager's flags go
		// through the same path. Swipe true with tilt true selects both, and swipe true with tilt
		// false selects swiping.
		if(manager.isAllowedSwipe() && manager.isAllowedTilt()){
			bothButtonPressed(null);
		}else if(manager.isAllowedSwipe()){
			swipingButtonPressed(null);
		}else if(manager.isAllowedTilt()){
			tiltButtonPressed(null);
		}else{
			noneButtonPressed(null);
		}
	}
	
	void backButtonPressed(GameObject go)
	{
		Debug.Log("backButtonPressed");
		
		// The main menu owner is checked first. If neither reference is set, Back does nothing.
		if(mainMenuScript){
			mainMenuScript.backFromSettings();
		}else if(gameControlScript){
			gameControlScript.backFromSettings();
		}
	}
	
	void musicButtonPressed(GameObject go)
	{
		Debug.Log("musicButtonPressed " + musicButton.isON());
		manager.SetMusic(musicButton.isON());
		
	}
	
	void soundFXButtonPressed(GameObject go)
	{
		Debug.Log("soundFXButtonPressed " + soundFXButton.isON());
		manager.SetSoundFx(soundFXButton.isON());
	}
	
	void cameraFollowButtonPressed(GameObject go)
	{
		Debug.Log("cameraFollowButtonPressed " + cameraFollowButton.isON());
		
		// The button's state is not used here; the handler flips the manager's own mode between
		// Follow and Static.
		if(manager.GetDestCameraMode() == Manager.DestCameraMode.Follow){
			manager.SetDestCameraMode(Manager.DestCameraMode.Static);
		}else{
			manager.SetDestCameraMode(Manager.DestCameraMode.Follow);
		}
	}
	
	void tiltButtonPressed(GameObject go)
	{
		Debug.Log("tiltButtonPressed" + tiltButton.isON());
		
		// The other three control buttons are cleared before this one is lit, which keeps exactly
		// one control option selected.
		noneButton.setState(false);
		swipingButton.setState(false);
		bothButton.setState(false);
		
		tiltButton.setState(true);
		
		// Tilt only: swiping is switched off in the manager.
		manager.SetAllowedTilt(true);
		manager.SetAllowedSwipe(false);
	}
	
	void swipingButtonPressed(GameObject go)
	{
		Debug.Log("swipingButtonPressed" + swipingButton.isON());
		
		noneButton.setState(false);
		bothButton.setState(false);
		tiltButton.setState(false);
		
		swipingButton.setState(true);
		
		manager.SetAllowedSwipe(true);
		
		manager.SetAllowedTilt(false);
	}
	
	void noneButtonPressed(GameObject go)
	{
		Debug.Log("noneButtonPressed" + noneButton.isON());
		
		swipingButton.setState(false);
		bothButton.setState(false);
		tiltButton.setState(false);
		
		noneButton.setState(true);
		
		// None turns off both swiping and tilt.
		manager.SetAllowedSwipe(false);
		
		manager.SetAllowedTilt(false);
	}
	
	void bothButtonPressed(GameObject go)
	{
		Debug.Log("bothButtonPressed" + bothButton.isON());
		
		noneButton.setState(false);
		swipingButton.setState(false);
		tiltButton.setState(false);
		
		bothButton.setState(true);
		
		// Both turns on swiping and tilt together.
		manager.SetAllowedSwipe(true);
		manager.SetAllowedTilt(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
