/*
 * Quit-confirmation dialog. Start wires the two buttons through UIEventListener. Yes shows the
 * loading label and loads the MainMenu scene. No returns control through
 * gameControl.backFromQuitToMenu. setContent replaces the dialog text.
 */
using UnityEngine;

public class ConfirmationScript : MonoBehaviour {

	public GameObject yesButton;
	public GameObject noButton;
	public GameObject loadingLabel;
	
	public GameControlScript gameControl;

	public UILabel	content;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(yesButton).onClick += yesButtonPressed;	
		UIEventListener.Get(noButton).onClick += noButtonPressed;
	}
	
	public void setContent(string str)
	{
		content.text = str;
	}
	
	void yesButtonPressed(GameObject go) 
	{
		Debug.Log("yesButtonPressed");

		// The label is shown before the scene load starts.
		loadingLabel.active = true;
		
		Application.LoadLevel("MainMenu");
	}
	
	void noButtonPressed(GameObject go) 
	{
		Debug.Log("noButtonPressed");

		gameControl.backFromQuitToMenu();
	}
}
