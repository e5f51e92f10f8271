/*
 * On a press, checks whether a ray from the main camera through the pointer hits this object
 * within 100 units; a hit just returns early.
 */
using UnityEngine;

public class SpinTouchedScript : MonoBehaviour {
	
	public BowlingScript player;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetMouseButtonDown(0)){
			if (Hit(Input.mousePosition)){
				return;
			}
		}
		
	}
	
	bool Hit(Vector2 pos){
		// With no main camera there is nothing to cast from, so this counts as a miss.
		if (Camera.main == null){
			return false;
		}
		
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100) && (hit.transform == gameObject.transform)){
			return true;
		}
		return false;
	}
}
