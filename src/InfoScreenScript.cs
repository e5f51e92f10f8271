/*
 * Runs the info screen: MenuButton returns to MainScreen, and ResetButton opens an IMGUI
 * confirmation window whose Yes button calls manager.ResetData. Awake sizes that window from the
 * Manager's resolution check, halving it on low resolution. OnGUI draws the window only while
 * resetDataPressed is set.
 */
using UnityEngine;

public class InfoScreenScript : ObjWithButtons {
	
	public MusicControlScript musicControl;
	
	private Manager manager;
	
	public GUISkin guiSkin_big;
	public GUISkin guiSkin_small;
	
	private bool resetDataPressed;
	private GUILayer guiLayer;
	
	public Rect confirmResetDataRect=new Rect(100,100,400,500);
	
	private float s_scale=1.0f;
	private bool isHighResolution=true;
	
	private void Awake(){
		
		GameObject manObj=GameObject.Find("Manager");
		if (manObj){
			manager=manObj.GetComponent<Manager>();
			
			if (manager){
				isHighResolution=manager.IsHighResolution();
			}
			
		}
		
		// Without a Manager, isHighResolution keeps its default of true and full scale is used.
		if (isHighResolution){
			s_scale=1.0f;
		}else{
			s_scale=.5f;
		} 
		
		confirmResetDataRect.width=confirmResetDataRect.width * s_scale;
		confirmResetDataRect.height=confirmResetDataRect.height * s_scale;
		
		// Width and height are scaled and the window is centred horizontally. At half scale the
		// default 400x500 becomes 200x250; on a 320-pixel-wide screen x is (320-200)/2 = 60, and y
		// goes from 100 to 50.
		confirmResetDataRect.x=(Screen.width - confirmResetDataRect.width) / 2.0f;
		confirmResetDataRect.y=confirmResetDataRect.y * s_scale; 
	}
	
	void Start ()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}
	
	override public void ButtonPressed(string name){
		if (name=="MenuButton"){
			Application.LoadLevel("MainScreen");
			
			
		}else if (name=="ResetButton"){
			
			resetDataPressed=true;
		}
	}
	
	
	
	void doConfirmResetData(int windowID){
		
		GUILayout.BeginVertical();
		
		
		GUILayout.Space(20 * s_scale);		

		GUILayout.Label("Your level and score will ",GUI.skin.FindStyle("BrownLabel"));
		GUILayout.Label("         be deleted! ",GUI.skin.FindStyle("BrownLabel"));
		
		GUILayout.Space(10 * s_scale);
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Yes",GUI.skin.FindStyle("GlossyButtonBrown"))){
			
			
			manager.ResetData();
			
			resetDataPressed=false;
		}
		GUILayout.Space(s_scale * 40);
		if (GUILayout.Button("No",GUI.skin.FindStyle("GlossyButtonBrown"))){
			resetDataPressed=false;
			
		}
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
		
		GUI.DragWindow(); //Just in case so we can drag the window around
		
	}
	
	
	void OnGUI(){
		
		if (resetDataPressed){
			if (s_scale==1.0f){
				GUI.skin=guiSkin_big;
			}else{
				GUI.skin=guiSkin_small;
			}
			
			// GUI.Window returns the possibly dragged rect, and storing it back keeps the window
			// where the user moved it.
			confirmResetDataRect = GUI.Window(2,confirmResetDataRect, doConfirmResetData,string.Empty,GUI.skin.GetStyle("BrownWindow"));
			
			
		}
		
		
	}

	
	void Update ()
	{
	
	}
}
