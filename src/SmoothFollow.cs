/*
 * After SetToFollow(true), smoothly moves this object's z toward the target's z each frame,
 * leaving x and y unchanged. Movement stops once z reaches dest.z.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float smoothTime = 0.3f;
	public Vector3 dest;
	
	private Vector3 velocity;
	private bool toFollow;
	private Vector3 loc;

	// Use this for initialization
	void Start () {
		
	}
	
	public void SetToFollow(bool flg)
	{
		toFollow = flg;
	}

	// Update is called once per frame
	void Update () {
		
		if( !toFollow )
		{
			return;
		}
		
		if( transform.position.z >= dest.z )
		{
			return;
		}
		
		loc = transform.position;
		// velocity.z carries SmoothDamp's speed between frames, which keeps the motion continuous.
		loc.z = Mathf.SmoothDamp (transform.position.z, target.position.z, ref velocity.z, smoothTime);
		transform.position = loc;
	}
}
