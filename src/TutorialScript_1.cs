/*
 * Shows a four-label tutorial overlay sized for the current device. Awake asks the scene object
 * named Manager whether the device is an iPad and whether it is high resolution. From that it
 * picks the label rectangles, the base hint text and this object's position from the matching
 * public fields. It then scales the rectangles to the screen. OnGUI draws the labels each frame
 * with a skin matched to that scale. If no Manager is found, the rectangles, text and position
 * keep their default values.
 */
using UnityEngine;

public class TutorialScript_1 : MonoBehaviour {

	public GUISkin guiSkin_big;
	public GUISkin guiSkin_small;
	public Transform baseArrowImage; //arrow image for the arrow to rotate this is just for visual part
	public Rect rect_left_ipad;
	public Rect rect_right_ipad;
	public Rect rect_base_ipad;
	public Rect rect_left_iphone4;
	public Rect rect_right_iphone4;
	public Rect rect_base_iphone4;
	public Rect rect_hints_ipad;
	public Rect rect_hints_iphone4;
	Vector3 base_arrow;
	public Vector3 base_arrow_iphone4;
	public Vector3 base_arrow_ipad;
	Rect rect_left;
	Rect rect_right;
	Rect rect_base;
	Rect rect_hints;
	Manager manager;
	bool isHighGraphic;
	/// <summary>
	/// Defaults to true, so the scale stays 1 when no Manager is present.
	/// </summary>
	bool isHighResolution = true;
	float s_scale;
	string base_str;

	void Start () {
	
	}
	
	public void Awake()
	{
		GameObject goManager = GameObject.Find("Manager");
		if (goManager)
		{
			manager = goManager.GetComponent<Manager>();
			if (manager)
			{
				isHighGraphic = manager.IsHighGraphic();
				isHighResolution = manager.IsHighResolution();
				if (manager.IsIpad())
				{
					rect_left = rect_left_ipad;
					rect_right = rect_right_ipad;
					rect_base = rect_base_ipad;
					base_str = "Tilt/Touch the device to move the bouncing base";
					base_arrow = base_arrow_ipad;
					rect_hints = rect_hints_ipad;
				}
				else
				{
					rect_left = rect_left_iphone4;
					rect_right = rect_right_iphone4;
					rect_base = rect_base_iphone4;
					base_str = "Tilt the device to move the bouncing base";
					base_arrow = base_arrow_iphone4;
					rect_hints = rect_hints_iphone4;
				}
				
			}
		}
		
		// Places this object, the arrow visual, at the device-specific point chosen above. Without
		// a Manager this is the origin.
		gameObject.transform.position = base_arrow;
		
		// High resolution keeps the layout at full size. Otherwise every rectangle is halved, for
		// example 200x100 at (40,60) becomes 100x50 at (20,30).
		if (isHighResolution) //iphonehd or ipad
		{
			s_scale = 1f;
		}
		else //iphone
		{
			s_scale = 0.5f;
		}
		
		rect_left.width = rect_left.width * s_scale;
		rect_left.height = rect_left.height * s_scale;
		rect_left.x = rect_left.x * s_scale;
		rect_left.y = rect_left.y * s_scale;
		
		rect_right.width = rect_right.width * s_scale;
		rect_right.height = rect_right.height * s_scale;
		rect_right.x = rect_right.x * s_scale;
		rect_right.y = rect_right.y * s_scale;
		
		rect_base.width = rect_base.width * s_scale;
		rect_base.height = rect_base.height * s_scale;
		rect_base.x = rect_base.x * s_scale;
		rect_base.y = rect_base.y * s_scale;
		
		rect_hints.width = rect_hints.width * s_scale;
		rect_hints.height = rect_hints.height * s_scale;
		// The hints label is centred horizontally instead of scaled. For example, on a
		// 960-pixel-wide screen a width of 600 halved to 300 gives x = (960 - 300) / 2 = 330.
		rect_hints.x = (Screen.width - rect_hints.width)/2;
		rect_hints.y = rect_hints.y * s_scale;
	}
	
	void Update () 
	{
	
	}
	
	void OnGUI () {

		// s_scale is only ever 1 or 0.5, so this picks the big skin for high resolution and the
		// small skin otherwise.
		if (s_scale == 1f)
			GUI.skin = guiSkin_big;
		else
			GUI.skin = guiSkin_small;
		
		string left_str = "Increase the bounciness of the ball from +1 to +9";
		// Every label looks up the TutorialLabel style in the active skin, so both skins need a
		// style with that name.
		GUI.Label(rect_left,left_str,GUI.skin.FindStyle("TutorialLabel"));

		string right_str = "Decrease the bounciness of the ball from -1 to -9";
		GUI.Label(rect_right,right_str,GUI.skin.FindStyle("TutorialLabel"));

		// base_str comes from Awake and differs by device. Without a Manager it is never set.
		GUI.Label(rect_base,base_str,GUI.skin.FindStyle("TutorialLabel"));
		
		string hints_str = "Hint: to get bonus point the ball must be launched with a distance more than half of the screen";
		GUI.Label(rect_hints,hints_str,GUI.skin.FindStyle("TutorialLabel"));
	}
}
