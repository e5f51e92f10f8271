/*
 * Loops a single star through shoot and rest phases using two flags and two timestamps. While it
 * shoots, the star appears at a random point inside the box spanned by p1 and p2 and tweens
 * linearly to a second random point. It is then hidden for another random wait before the cycle
 * restarts.
 */
using UnityEngine;

public class ShootingStarsScript : MonoBehaviour {
	public Transform star;
	public int time_min = 3;
	public int time_max = 10;
	float start_tm;
	float start_next_cycle_tm;
	Vector3 random_pos = new Vector3(0,0,0);
	Vector3 random_to_pos = new Vector3(0,0,0);
	public Vector3 p1;
	public Vector3 p2;
	public float force = 100;
	bool hasShoot;
	bool next_cycle;
	int interval;
	int next_cycle_interval;
	
	void Start () {
	}
	
	void Update () {
		if (!hasShoot && !next_cycle)
		{
			// Unity's integer Random.Range excludes the maximum, so with the defaults of 3 and 10
			// the flight lasts 3 to 9 whole seconds.
			interval = Random.Range(time_min,time_max);
			start_tm = Time.time;
			hasShoot = true;
			random_pos.x = Random.Range(p1.x,p2.x);
			random_pos.y = Random.Range(p1.y,p2.y);
			random_pos.z = Random.Range(p1.z,p2.z);
			
			star.gameObject.active = true;
			star.position = random_pos;
			
			
			random_to_pos.x = Random.Range(p1.x,p2.x);
			random_to_pos.y = Random.Range(p1.y,p2.y);
			random_to_pos.z = Random.Range(p1.z,p2.z);
			
			// The tween takes exactly interval seconds, so the star reaches its target just as the
			// hide check below fires.
			iTween.MoveTo(star.gameObject,iTween.Hash("position",random_to_pos,"time",interval, "easeType", "linear"));
		}
		
		// Ends the flight once interval seconds have passed since start_tm, then starts the rest
		// phase.
		if (hasShoot && Time.time > start_tm + interval)
		{
			star.gameObject.active = false;
			next_cycle = true;
			hasShoot = false;
			next_cycle_interval = Random.Range(time_min,time_max);
			start_next_cycle_tm = Time.time;
		}
		
		// Clearing next_cycle after the rest wait lets the first block start a new shot on the
		// next frame.
		if (!hasShoot && next_cycle && Time.time > start_next_cycle_tm + next_cycle_interval )
		{
			hasShoot = false;
			next_cycle = false;
		}
	}
}
