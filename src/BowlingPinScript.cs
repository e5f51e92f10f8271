using UnityEngine;

/// <summary>
/// On the pin prefab. CheckPin tells the set once per rack when this pin is down: tipped well
/// away from upright, or moved more than fallDistance from where it stood.
/// </summary>
public class BowlingPinScript : MonoBehaviour {
	
	public BowlingSetScript bowlingSet;
	public float fallDistance = 0.5f;
	
	protected int pinNumber;
	private Vector3 originalPos;
	private bool isDown = false;
	
	public void SetPinNumber(int num) {
		pinNumber = num;
	}
	
	public void ResetVars() {
		isDown = false;
	}
	
	public void SetOriginalPos(Vector3 pos) {
		originalPos = pos;
	}
	
	public void CheckPin() {
		if (isDown) {
			return;
		}
		Vector3 offset = transform.position - originalPos;
		offset.y = 0;
		if (Vector3.Dot(transform.up, Vector3.up) < 0.7f || offset.magnitude > fallDistance) {
			isDown = true;
			Reduce();
		}
	}
	
	protected virtual void Reduce() {
		if (bowlingSet) {
			bowlingSet.Reduce(pinNumber);
		}
	}
}
