/*
 * Turns a tap or click on this object into a notification to controller. A raycast from
 * targetCamera confirms the hit, and iTween plays a grow-and-restore pulse. After waitTime seconds
 * the original scale is restored and ButtonPressed is called with both the object's name and its
 * transform.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
	
	public ObjWithButtons controller;
	public Camera targetCamera;
	
	public Vector3 origScale;
	public float scaleFactor=1.2f;
	public float waitTime=1.0f;
	private float startTime;
	private bool isHit;
	
	void Start () {
		origScale=gameObject.transform.localScale;
		isHit=false;
		Time.timeScale=1;
	}
	
	void Update ()
	{
		
		// isHit blocks further taps until the pending press is delivered, so one press gives one
		// notification.
		if (!isHit){
			if (( Input.touchCount>0 && Input.GetTouch(0).phase==TouchPhase.Began) || Input.GetMouseButtonDown(0))
			{
				
				Debug.Log("CheckHit");
				
				if (Hit(Input.mousePosition)){
					
					Vector3 scale=gameObject.transform.localScale;
					// With the default scaleFactor of 1.2, a scale of 2 grows toward 2.4 over half
					// a second.
					iTween.ScaleTo(gameObject,iTween.Hash("x",scale.x * scaleFactor,"y",scale.y * scaleFactor,"time",.5,"transition", "easeInExpo" ));
				
					iTween.ScaleFrom(gameObject,iTween.Hash("x",origScale.x ,"y",origScale.y ,"time",.5 ,"transition", "easeInExpo","delay",.5));
				
					
					isHit=true;
					startTime=Time.time;
				}
			}
		}
		
		if (isHit && Time.time > startTime + waitTime){
			
			isHit=false;
			gameObject.transform.localScale=origScale;
			
			
			
			controller.ButtonPressed(gameObject.name);
			controller.ButtonPressed(gameObject.transform);
		}
		
	} 
	
	public bool Hit(Vector2 pos){
		if (targetCamera==null)
			return false;
		
		Ray ray;
		ray=targetCamera.ScreenPointToRay(pos);
		
		RaycastHit hit;
		
		if (Physics.Raycast(ray,out hit, 100))
		{
			if (hit.transform==gameObject.transform)
				return true;
		} 
		
		return false;
	}
}
