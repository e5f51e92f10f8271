/*
 * Switches the scene to firework mode. Start turns on the firework lights and turns off the normal
 * lights. It also enables the setup and reward objects when assigned. Five seconds after Start,
 * Update activates the firework object.
 */
using UnityEngine;

public class FireworkModeScript : MonoBehaviour {

	public GameObject firework_lights;
	public GameObject normal_lights;
	public GameObject firework_setups;
	
	public GameObject firework;
	public GameObject firework_reward;

	float timeToStartFirework;
	
	bool startFirework;
	bool canStartFirework;

	
	bool startWaitStartFirework = true;
	float waitTimeToStartFirework = 5.0f;

	// Use this for initialization
	void Start () {
		
		firework_lights.SetActive(true);
		normal_lights.SetActive(false);

		if( firework_setups != null ){
			firework_setups.SetActive(true); 
		}
		
		timeToStartFirework = Time.time;
		
		if( firework_reward ){
			firework_reward.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// The wait flag clears on first expiry, so this test passes only once.
		if( startWaitStartFirework && Time.time > timeToStartFirework + waitTimeToStartFirework )
		{
			startWaitStartFirework = false;
			canStartFirework = true;
		}

		if( !startFirework && canStartFirework )
		{
			// Latching startFirework means SetActive(true) is issued on a single frame only.
			startFirework = true;
			
			firework.SetActive(true);

		}
	}
}
