using UnityEngine;

/// <summary>
/// The strike/spare firework. Switching its object on plays it; after displayTime seconds it
/// switches its object off again so the next one can fire.
/// </summary>
public class fireworkScript : MonoBehaviour {
	
	public GameObject strikeEffect;
	public GameObject spareEffect;
	public float displayTime = 3f;
	
	private bool isSpare = false;
	private float startTime;
	
	public void SetSpare(bool flg) {
		isSpare = flg;
	}
	
	void OnEnable () {
		startTime = Time.time;
		if (strikeEffect) {
			strikeEffect.SetActive(!isSpare);
		}
		if (spareEffect) {
			spareEffect.SetActive(isSpare);
		}
		GameObject managerObj = GameObject.Find("Manager");
		if (audio && audio.clip && managerObj && managerObj.GetComponent<Manager>().SoundFxOn()) {
			audio.Play();
		}
	}
	
	void Update () {
		if (Time.time > startTime + displayTime) {
			gameObject.SetActive(false);
		}
	}
}
