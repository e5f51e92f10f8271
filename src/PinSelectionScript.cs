using UnityEngine;

/// <summary>
/// One ball or pin skin in a selection screen. A click turns the skin on or off in the stored flags
/// ("BallMat0".."BallMat9", "PinMat0".."PinMat9") that the Manager reads; checkMark shows it.
/// </summary>
public class PinSelectionScript : MonoBehaviour {
	
	public bool isBall = false;
	public int skinIndex = 0;
	public GameObject checkMark;
	
	public void Init() {
		ShowState(PlayerPrefs.GetInt(GetKey(), 1) == 1);
	}
	
	// The selection screen is switched on with all its children, so the mark is set again here.
	void OnEnable () {
		Init();
	}
	
	void OnClick () {
		bool on = PlayerPrefs.GetInt(GetKey(), 1) != 1;
		PlayerPrefs.SetInt(GetKey(), on ? 1 : 0);
		ShowState(on);
	}
	
	private string GetKey() {
		return (isBall ? "BallMat" : "PinMat") + skinIndex;
	}
	
	private void ShowState(bool on) {
		if (checkMark) {
			checkMark.SetActive(on);
		}
	}
}
