/*
 * Draws an immediate-mode GUI button at a fixed rectangle on every OnGUI pass, with an optional
 * font, and calls the empty DoAction on click.
 */
using UnityEngine;

public class CommonButton : MonoBehaviour {

	public float width = 100;
	public float height = 60;
	public string buttonName = "Button";
	public Vector2 position;

	public Font f;

	public Transform target;

	public void DoAction () {

	}

	void OnGUI (){
		if ( f ){
			GUI.skin.font = f;
		}
		Rect rect = new Rect(position.x, position.y, width, height);
		// GUI.Button runs first, so the button is drawn even when target is null; a click acts
		// only when target is set.
		if ( GUI.Button(rect, buttonName) && target !=  null) {
			DoAction();
		}
	}
}
