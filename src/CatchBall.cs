/*
 * Moves activeObject by dragging the pointer. A press, touch or mouse, starts a drag and records
 * the pointer position. Each later frame shifts the object by the pointer's movement since the
 * previous frame, divided by screen_map. Only a mouse-button release ends the drag.
 */
using UnityEngine;

public class CatchBall : MonoBehaviour {
	public float screen_map = 100;
	public Transform activeObject;
	public bool reserveX;
	public Vector2 firstPoint;
	public Vector2 lastPoint;
	private bool isBegan;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!isBegan){
			// Reads as (touch 0 just began) OR (mouse button pressed), since && binds tighter than
			// ||.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)){
				firstPoint = Input.mousePosition;
				isBegan = true;
			}
		}
		else if ( isBegan && Input.GetMouseButtonUp(0)){
			isBegan = false;
		}
		else if ( isBegan ){
			lastPoint = Input.mousePosition;
			if ( firstPoint == lastPoint ){
				return;
			}
			int reserve = 1;
			if ( reserveX ) {
				reserve = -1;
			}
			// With screen_map 100, a 50-pixel move to the right lowers x by 0.5, or raises it by
			// 0.5 when reserveX flips the sign. A 20-pixel move up raises y by 0.2.
			Vector3 newPos = new Vector3(
					(activeObject.transform.position.x - reserve * ((lastPoint.x - firstPoint.x)/screen_map)),
					(activeObject.transform.position.y   +	((lastPoint.y - firstPoint.y)/screen_map)),
					activeObject.transform.position.z);

			activeObject.transform.position = newPos;

			// Resetting the start point makes each frame apply only its own increment, not the
			// total drag again.
			firstPoint = lastPoint;
		}
	}
}
