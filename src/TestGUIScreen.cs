/*
 * Draws a draggable end-of-game statistics window with immediate-mode GUI on every OnGUI pass.
 * Total score and strikes appear under a STATISTICS heading and again under Highest So Far, both
 * read from the same two fields. Two buttons either reload the current scene or load the scene
 * named MainScreen.
 */
using UnityEngine;

public class TestGUIScreen : MonoBehaviour {
	
	public GUISkin thisGuiSkin;
	
	private int totalScore;
	private int totalStrike;
	
	public Rect endGameMenuRect = new Rect(0, 0, 600, 900);
	
	/// <summary>
	/// Multiplies spacing and most column widths. At 1, a label column is 200 pixels wide and a
	/// value column is 100.
	/// </summary>
	private float s_scale=1f;
	
	private bool needCreateBall=true; 
	
    // Use this for initialization
    void Start () 
    {
    
    }
	
    void OnGUI() 
    {
    	
    	GUI.skin = thisGuiSkin;
    	
    	// GUI.Window returns the rectangle after any drag, so storing it back keeps the window
    	// where the player left it. The id 2 identifies this window among the others drawn in the
    	// same pass.
    	endGameMenuRect = GUI.Window(2,endGameMenuRect,doEndGameMenu,string.Empty,GUI.skin.GetStyle("BrownWindow"));  
            
       	
    }
    
    private void doEndGameMenu(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.Label("STATISTICS",GUI.skin.FindStyle("BrownLabelHeader"));
		GUILayout.Space(10*s_scale);
		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Total score : ",GUI.skin.FindStyle("BrownLabel"),GUILayout.Width(200*s_scale));
			GUILayout.Space(10*s_scale);
			GUILayout.Label("" + totalScore,GUI.skin.FindStyle("BrownText"),GUILayout.Width(100*s_scale));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10*s_scale);
		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Total strike :",GUI.skin.FindStyle("BrownLabel"),GUILayout.Width(200*s_scale));
			GUILayout.Space(10*s_scale);
			GUILayout.Label("" + totalStrike,GUI.skin.FindStyle("BrownText"),GUILayout.Width(100*s_scale));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(30*s_scale);
		
		GUILayout.Label("Highest So Far",GUI.skin.FindStyle("BrownLabelHeader"));
		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Total score : ",GUI.skin.FindStyle("BrownLabel"),GUILayout.Width(200));
			GUILayout.Space(10*s_scale);
			GUILayout.Label("" + totalScore,GUI.skin.FindStyle("BrownText"),GUILayout.Width(100));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10*s_scale);
		
		GUILayout.BeginHorizontal();
			GUILayout.Label("Total strike :",GUI.skin.FindStyle("BrownLabel"),GUILayout.Width(200*s_scale));
			GUILayout.Space(10*s_scale);
			GUILayout.Label("" + totalStrike,GUI.skin.FindStyle("BrownText"),GUILayout.Width(100*s_scale));
		GUILayout.EndHorizontal();
		
		GUILayout.Space(50*s_scale);
		
		// GUILayout.Button returns true only on the event where the click completes, so each click
		// reloads the scene once.
		if (GUILayout.Button("New Game",GUI.skin.FindStyle("GlossyButtonBrown")))
		{
			int curLevel=Application.loadedLevel;
			Application.LoadLevel(curLevel);
		}
		
		GUILayout.Space(10*s_scale);
		
		if (GUILayout.Button("Menu",GUI.skin.FindStyle("GlossyButtonBrown")))
		{
			Application.LoadLevel("MainScreen");
		}
		
		GUILayout.EndVertical();
		 
		// This is called with no rectangle, so the whole window area acts as the drag handle.
		GUI.DragWindow();
	}
    
    // Update is called once per frame
    void Update () 
    {
    	
    }
}
