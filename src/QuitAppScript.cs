/*
 * Runs a quit confirmation dialog. Yes closes the application, and No asks the main menu script to
 * close the dialog.
 */
using UnityEngine;

public class QuitAppScript : MonoBehaviour
{
	public GameObject yesButton;
	public GameObject noButton;
	
	public MainMenuScript mainMenuScript;
	
	public UILabel content;
	
	// Use this for initialization
	void Start ()
	{
		
		// The handlers are attached in Start, so clicks that come before Start runs do nothing.
		UIEventListener.Get(yesButton).onClick += yesButtonPressed;
		UIEventListener.Get(noButton).onClick += noButtonPressed;
	}
	
	public void setContent(string str){
		content.text=str;
	}
	
	void yesButtonPressed(GameObject go)
	{
		Debug.Log("yesButtonPressed");
		
		Application.Quit();
	}
	
	void noButtonPressed(GameObject go)
	{
		Debug.Log("noButtonPressed");
		
		mainMenuScript.SetCloseQuitDialog();
	}
}
