using UnityEngine;

/// <summary>
/// On the ball prefab. Once its timer is started, the ball ends after lifeTime seconds: it tells
/// the space lane and the bowling script, switches off its effect and destroys itself.
/// </summary>
public class BallScript : MonoBehaviour {
	
	public BaseBowlingScript bowlingScript;
	public float lifeTime = 4f;
	// Public so that Instantiate copies it from the prefab.
	public BowlingScript_space spaceBowlingScript;
	
	private GameObject effect;
	private bool isTimerOn = false;
	private float startTime;
	private bool isEnded = false;
	
	public void SetBowlingScript(BowlingScript_space s) {
		spaceBowlingScript = s;
	}
	
	public void SetEffect(GameObject e) {
		effect = e;
	}
	
	public void StartTimer() {
		startTime = Time.time;
		isTimerOn = true;
	}
	
	public void StopTimer() {
		isTimerOn = false;
	}
	
	void Update () {
		if (!isTimerOn || isEnded) {
			return;
		}
		if (Time.time > startTime + lifeTime) {
			isEnded = true;
			if (spaceBowlingScript) {
				spaceBowlingScript.OnEndBallLifeTime();
			}
			if (bowlingScript) {
				bowlingScript.BallDestroyed();
			}
			if (effect) {
				effect.SetActive(false);
			}
			Destroy(gameObject);
		}
	}
}
