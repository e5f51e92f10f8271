/*
 * Shows a name on a label. countGroup scales up to scaleToSize and, after delayTime, back to
 * scaleDownSize through chained iTween callbacks.
 */
using UnityEngine;

public class StrikeNamesScript : MonoBehaviour {

	public GameObject countGroup;
	private TweenScale1 tweenScale1;
	private TweenScale2 tweenScale2;
	public float scaleToTime = 1.0f;
	public Vector3 scaleToSize;
	public Vector3 scaleDownSize;
	private UILabel label;
	
	public  float delayTime = 2.5f;
	// Use this for initialization
	void Start () {
		// The label is cached here, so Show needs Start to have run first.
		label = countGroup.GetComponentInChildren<UILabel>();
	}
	
	public void Show(string name)
	{
		label.text = name;
		
		// The callback goes to this object, where scaleUpToFunc is defined, not to countGroup.
		iTween.ScaleTo(countGroup, iTween.Hash( "scale", scaleToSize, "time", scaleToTime, "oncompletetarget", gameObject, "oncomplete", "scaleUpToFunc"));
	}
	
	void scaleUpToFunc()
	{
		// The 2.5 s default delay holds the enlarged name on screen before it shrinks.
		iTween.ScaleTo(countGroup, iTween.Hash( "scale", scaleDownSize, "time", scaleToTime, "delay", delayTime, "oncompletetarget", gameObject, "oncomplete", "scaleDownToFunc"));
		
	}
	void scaleDownToFunc()
	{
		
	}
	// Update is called once per frame
	void Update () {
	}
}
