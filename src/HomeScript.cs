/*
 * Acts as a single button that returns to the MainScreen scene. A tap or click whose raycast from
 * Camera.main reaches this object plays an iTween pulse, and after waitTime seconds (half a second
 * by default) the scene loads.
 */
using UnityEngine;

public class HomeScript : MonoBehaviour {
	
	public Vector3 origScale;
	public float scaleFactor=1.2f;
	public float waitTime=.5f;
	private float startTime;
	private bool isHit;
	
	void Start () {
		origScale=gameObject.transform.localScale;
		isHit=false;
		// Time.time, which the waitTime check reads, only advances while timeScale is above zero.
		Time.timeScale=1;
	}
	
	void Update ()
	{
		
		if (!isHit){
			if (( Input.touchCount>0 && Input.GetTouch(0).phase==TouchPhase.Began) || Input.GetMouseButtonDown(0))
			{
				
				if (Hit(Input.mousePosition)){
					
					Vector3 scale=gameObject.transform.localScale;
					
					iTween.ScaleTo(gameObject,iTween.Hash("x",scale.x * scaleFactor,"y",scale.y * scaleFactor,"time",.5,"transition", "easeInExpo" ));
				
					iTween.ScaleFrom(gameObject,iTween.Hash("x",origScale.x ,"y",origScale.y ,"time",.5 ,"transition", "easeInExpo","delay",.5));
				
					isHit=true;
					startTime=Time.time;
				}
			}
		}
		
		if (isHit && Time.time > startTime + waitTime){
			isHit=false;
			Application.LoadLevel("MainScreen");
		}
		
	} 
	
	bool Hit(Vector2 pos){
		if (Camera.main==null)
			return false;
		
		Ray ray;
		ray=Camera.main.ScreenPointToRay(pos);
		
		RaycastHit hit;
		
		// Only the first collider within 100 units counts, so an object in front of this one takes
		// the tap.
		if (Physics.Raycast(ray,out hit, 100))
		{
			if (hit.transform==gameObject.transform)
				return true;
		} 
		
		return false;
	}
}
