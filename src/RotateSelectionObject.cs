using UnityEngine;

public class RotateSelectionObject : MonoBehaviour {

	public float rotateX;
	public float ratateY;
	public float rotateZ;
	public float angle;
	private bool isStoped;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if( gameObject && !isStoped)
		{
			// The axis vector is scaled by angle and by frame time, so the speed is in degrees per
			// second and does not depend on frame rate.
			gameObject.transform.Rotate(new Vector3(rotateX, ratateY, rotateZ)  * angle * Time.deltaTime);
		}

	}

	public void StopRotate()
	{
		isStoped = true;
	}
	public void StartRotate()
	{
		isStoped = false;
	}
}
