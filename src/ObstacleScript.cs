using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
	
	public float angleSpeed=30;

	/// <summary>
	/// Pivot point in world space that the obstacle orbits.
	/// </summary>
	private Vector3 pivot=new Vector3(0.0f,12.0f,0.0f);
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Scaling by deltaTime makes angleSpeed degrees per second, whatever the frame rate.
		transform.RotateAround (pivot, Vector3.forward, angleSpeed*Time.deltaTime);
	}
}
