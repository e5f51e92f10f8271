/*
 * Shows the fallen-pin count on a label. countGroup scales up to scaleToSize and, after delayTime,
 * back to scaleDownSize through chained iTween callbacks.
 */
using UnityEngine;

public class PintCountScript : MonoBehaviour {
	
	public GameObject countGroup;
	private TweenScale1 tweenScale1;
	private TweenScale2 tweenScale2;
	public float scaleToTime = 1.0f;
	public Vector3 scaleToSize;
	public Vector3 scaleDownSize;
	private UILabel label;
	
	public  float delayTime = 1.0f;
	// Use this for initialization
	void Start () {
		// The label is cached here, so Show needs Start to have run first.
		label = countGroup.GetComponentInChildren<UILabel>();
	}
	
	public void Show(int pin_fallen)
	{
		label.text = "" + pin_fallen;
		
		// oncompletetarget sends the callback to this object rather than countGroup, where
		// scaleUpToFunc lives.
		iTween.ScaleTo(countGroup, iTween.Hash( "scale", scaleToSize, "time", scaleToTime, "oncompletetarget", gameObject, "oncomplete", "scaleUpToFunc"));
	}
	
	void scaleUpToFunc()
	{
		// The delay holds the enlarged count on screen, 1 s by default, before shrinking.
		iTween.ScaleTo(countGroup, iTween.Hash( "scale", scaleDownSize, "time", scaleToTime, "delay", delayTime, "oncompletetarget", gameObject, "oncomplete", "scaleDownToFunc"));
		
	}
	void scaleDownToFunc()
	{
		
	}
	// Update is called once per frame
	void Update () {
	}
}
