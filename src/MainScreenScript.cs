/*
 * Starts the main menu scene. It loads Global_scene additively when no object named Manager
 * exists, picks a quality level from the device, and loads scenes by name on InfoButton or on
 * ObjectTouched.
 */
using UnityEngine;

public class MainScreenScript : ObjWithButtons {
	
	private Manager manager;
	
	private void Awake(){
		
		GameObject manObj=GameObject.Find("Manager");
		if (!manObj)
		{
			Application.LoadLevelAdditive("Global_scene");
			
		}else{
			manager=manObj.GetComponent<Manager>();
		}
		
		// Beautiful is chosen for an iPhone 4, a first-generation iPad, or an unknown device whose
		// screen has a 1024-pixel side; every other device gets Simple.
		if (iPhoneSettings.generation==iPhoneGeneration.iPhone4 ||
			iPhoneSettings.generation==iPhoneGeneration.iPad1Gen ||
			(iPhoneSettings.generation==iPhoneGeneration.Unknown && 
			 (Screen.currentResolution.width==1024 || Screen.currentResolution.height==1024)))
			
		{ 
			QualitySettings.currentLevel=QualityLevel.Beautiful;
		}else{
			QualitySettings.currentLevel=QualityLevel.Simple;
		}
		
		
	}
	
	void Start ()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}
	
	override public void ButtonPressed(string name){
		if (name=="InfoButton"){
			Application.LoadLevel("InfoScreen");
		}
	}	
	
	public void ObjectTouched (string name){
		Application.LoadLevel(name);
	}
	
	void Update ()
	{
		
	}
	
}
