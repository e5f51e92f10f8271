/*
 * Plays a one-shot collision sound from this object's AudioSource. Objects tagged Obstacle get
 * their own clip and everything else gets the hit clip, and neither plays unless the Manager
 * object's component reports sound effects as on.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	public AudioClip hitSound;	
	public AudioClip hitObstacleSound;	

	private Manager manager;

	void Awake ()
	{
		GameObject mgObject=GameObject.Find("Manager");
		
		if(mgObject)
		{
		 	manager=mgObject.GetComponent<Manager>();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnCollisionEnter(Collision collision) 
    { 
    	// The lookup is retried here in case the Manager object did not exist yet during Awake;
    	// while no manager is found, collisions stay silent.
    	if(!manager)
    	{
    		GameObject mgObject=GameObject.Find("Manager");
		
			if(mgObject)
			{
			 	manager=mgObject.GetComponent<Manager>();
			}
    	}
    	   
        if(collision.gameObject.tag=="Obstacle")
        {
        	if(manager && manager.SoundFxOn())
        		audio.PlayOneShot(hitObstacleSound);
        }
        else
        {
        	if(manager && manager.SoundFxOn())
        		audio.PlayOneShot(hitSound);
        }
    }
}
