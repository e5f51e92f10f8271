/*
 * Draws three tutorial labels in rectangles chosen for iPad or iPhone-sized screens. Awake reads
 * the graphics, resolution and device settings from the Manager object and halves every
 * rectangle's position and size on low-resolution screens. OnGUI then picks the big or small skin
 * to match that scale.
 */
using UnityEngine;

public class BowlingTutorialScript : MonoBehaviour
{
	public GUISkin guiSkin_big;
	public GUISkin guiSkin_small;
	
	public Rect rect_view_angle_iphone4 ;
	public Rect rect_spin_right_iphone4 ;
	public Rect rect_ball_iphone4 ;
	
	public Rect rect_view_angle_ipad ;
	public Rect rect_spin_right_ipad ;
	public Rect rect_ball_ipad ;

	Rect rect_view_angle ;
	Rect rect_spin_right ;
	Rect rect_ball ;

	bool isHighResolution = true;
	Manager manager;
	bool isHighGraphic;

	float s_scale;

	// Use this for initialization
	void Start()
	{
	}

	public void Awake()
	{
		// Without a Manager object or component, the rects keep their default zero size and
		// isHighResolution stays true, so the scale is 1.
		GameObject managerObj = GameObject.Find("Manager");
		if (managerObj) {
			manager = (Manager) managerObj.GetComponent(typeof(Manager));
			if(manager) {
				isHighGraphic = manager.IsHighGraphic();
				isHighResolution = manager.IsHighResolution();
				if(manager.IsIpad()) {
					rect_view_angle = rect_view_angle_ipad;
					rect_spin_right = rect_spin_right_ipad ;
					rect_ball = rect_ball_ipad ;
				}
				else {
					rect_view_angle = rect_view_angle_iphone4;
					rect_spin_right = rect_spin_right_iphone4 ;
					rect_ball = rect_ball_iphone4 ;					
				}
			}
		}

		// At low resolution, a rect at (100, 200) sized 300×50 becomes (50, 100) sized 150×25.
		if (isHighResolution) {
			s_scale = 1f;
		} else {
			s_scale = 0.5f;
		}
		rect_view_angle.width = rect_view_angle.width * s_scale;
		rect_view_angle.height = rect_view_angle.height * s_scale;
		rect_view_angle.x = rect_view_angle.x * s_scale ;
		rect_view_angle.y = rect_view_angle.y * s_scale ;

		rect_spin_right.width = rect_spin_right.width * s_scale;
		rect_spin_right.height = rect_spin_right.height * s_scale;
		rect_spin_right.x = rect_spin_right.x * s_scale ;
		rect_spin_right.y = rect_spin_right.y * s_scale ;
		
		rect_ball.width = rect_ball.width * s_scale;
		rect_ball.height = rect_ball.height * s_scale;
		rect_ball.x = rect_ball.x * s_scale ;
		rect_ball.y = rect_ball.y * s_scale ;
	}
	
	void Update()
	{
	}

	void OnGUI()
	{
		// s_scale is only ever 1 or 0.5, so this exact comparison picks the skin matching Awake's
		// scaling.
		if (s_scale == 1f) {
			GUI.skin = guiSkin_big;
		} else {
			GUI.skin = guiSkin_small;
		}

		string msg = "Touch and move to change viewing angle" ;
		// Each label uses the skin's TutorialLabel style; the \n below splits the last message
		// into two lines.
		GUI.Label(rect_view_angle, msg, GUI.skin.FindStyle("TutorialLabel"));

		msg = "Slide to add or reduce spin" ;
		GUI.Label(rect_spin_right, msg, GUI.skin.FindStyle("TutorialLabel"));

		msg = "Touch to move the ball along the line \nFlick to roll the ball" ;
		GUI.Label(rect_ball, msg, GUI.skin.FindStyle("TutorialLabel"));
	}
}
