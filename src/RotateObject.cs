/*
 * Spins this object, while running, by the per-axis rates times angle degrees per second. An
 * on-screen button in the top-right corner switches between stopped and running, and the object
 * starts stopped.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
	
	public float rotateX;
	public float ratateY;
	public float rotateZ;
	
	public float angle;
	
	public Font f;
	
	private bool isStoped=true;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(gameObject && !isStoped){
			// For example, ratateY 1 and angle 90 turn the object 90 degrees per second about Y,
			// whatever the frame rate.
			gameObject.transform.Rotate(new Vector3(rotateX,ratateY,rotateZ)*angle*Time.deltaTime);
		}
	}
	
	public void StopRotate()
	{
		isStoped=true;
	}
	
	public void StartRotate()
	{
		isStoped=false;
	}
	
	void OnGUI() 
    {
        if(!isStoped)
        {
        	if (GUI.Button(new Rect(Screen.width-200, 5, 180, 60),"StopRotate"))
        	{
        		StopRotate();
			}
        }else
        {
			if (GUI.Button(new Rect(Screen.width-200, 5, 180, 60),"StartRotate"))
			{
				StartRotate();
			}
		}
	}
}
