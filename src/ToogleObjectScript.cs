using UnityEngine;

/// <summary>
/// An on/off toggle. It flips itself on NGUI's OnClick, which reaches it before the listener's
/// onClick delegates, and shows checkMark while on.
/// </summary>
public class ToogleObjectScript : MonoBehaviour {
	
	public GameObject checkMark;
	public bool isOn = false;
	
	void Awake () {
		setState(isOn);
	}
	
	public void setState(bool flg) {
		isOn = flg;
		if (checkMark) {
			checkMark.SetActive(flg);
		}
	}
	
	public bool isON() {
		return isOn;
	}
	
	void OnClick () {
		setState(!isOn);
	}
}
