using UnityEngine;

public class RemoveJoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// A breakForce of 0 lets any force break the joint on the next physics step, which frees the
	/// object.
	/// </summary>
	public void DeleteJoint()
	{
		ConfigurableJoint connectObj=gameObject.GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint;
		
		if(connectObj)
		{	
	   		connectObj.breakForce=0.0f;
	   	}
	}
	
    void OnCollisionEnter(Collision collision)
    {
    	// Matched by object name, so a renamed ball no longer breaks the joint.
    	if(collision.transform.name=="attachedBall")   
    	{
    		DeleteJoint();
    	}
    }
}
