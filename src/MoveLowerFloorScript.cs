/*
 * Waits waitBeforeMove seconds after the first Update, then moves this object linearly to toLoc
 * over moveTime with iTween. Once that time has passed, it calls player.SetMoveLowerFloor(true)
 * and stops acting.
 */
using UnityEngine;

public class MoveLowerFloorScript : MonoBehaviour
{
	public BowlingScript_space player;

	bool hasMove;

	public Vector3 toLoc;

	public float waitBeforeMove = 1.0f ;
	bool startMove;
	float startMoveTime;
	public float moveTime = 2.0f ;
	bool waitMoveFinish;
	float startWaitMoveFinishTime;
		
	void Start()
	{
	}

	void Update()
	{
		if (hasMove) {
			return;
		}

		if (!startMove) {
			startMove = true;
			startMoveTime = Time.time;
		}

		if (startMove) {
			if (!waitMoveFinish) {
				if (Time.time > startMoveTime + waitBeforeMove) {
					waitMoveFinish = true;
					iTween.MoveTo (gameObject, 
					               iTween.Hash (
						"position", toLoc, 
						"time", moveTime, 
						"easeType", "linear")
					);
					// startMove is re-armed on the next frame, but waitMoveFinish blocks a second
					// tween.
					startMove = false;
					startWaitMoveFinishTime = Time.time;
				}
			}
		}

		if (waitMoveFinish) {
			if (Time.time > startWaitMoveFinishTime + moveTime) {
				player.SetMoveLowerFloor (true);
				hasMove = true;
			}
		}
	}
}
