using UnityEngine;

/// <summary>
/// A spin slider. A drag that starts on it sets value from how far the mouse moved up, over
/// dragRange pixels for the full maxValue, and reports each change to the lane.
/// </summary>
public class SliderScript : MonoBehaviour {
	
	public BowlingScript bowlingScript;
	public Camera targetCamera;
	public float maxValue = 1f;
	public float dragRange = 200f;
	public float value = 0f;
	
	private bool isDragging = false;
	private Vector3 startPos;
	
	public void SetSliderValue(float v) {
		value = v;
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0) && targetCamera) {
			RaycastHit hit;
			if (Physics.Raycast(targetCamera.ScreenPointToRay(Input.mousePosition), out hit, 1000f) && hit.transform == transform) {
				isDragging = true;
				startPos = Input.mousePosition;
			}
		}
		
		if (!isDragging) {
			return;
		}
		if (!Input.GetMouseButton(0)) {
			isDragging = false;
			return;
		}
		
		float v = Mathf.Clamp01((Input.mousePosition.y - startPos.y) / dragRange) * maxValue;
		if (v != value) {
			value = v;
			if (bowlingScript) {
				bowlingScript.SetSpinValue(gameObject.name, value);
			}
		}
	}
}
