/*
 * Base class of virtual hooks for a bowling game flow, each a no-op default for subclasses to
 * override. Callers get safe defaults: the state checks return false, CanShowContinueButton
 * returns true and GetManager returns null.
 */
using UnityEngine;

public class BaseBowlingScript : ObjWithButtons {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public virtual void CanCreateNewBall(){}
	public virtual void RefreshResult(){}
	public virtual void ScoreDisplayReady(){}
	public virtual void BallDestroyed(){}
	public virtual void FillScoreUI(){}
	public virtual void FillPinsTriangle(){}
	public virtual void UpdateDestCamForceMode(){}
	/// <summary>
	/// Reports whether play has ended. The base default of false keeps callers waiting for a
	/// subclass answer.
	/// </summary>
	public virtual bool IsAllEnd(){return false;}
	public virtual void PrepareNextPlayer(){}
	public virtual void EndThrow(){}
	public virtual void ShowEndGameScreen(){}
	public virtual bool isStrike(){return false;}
	public virtual bool isSpare(){return false;}
	public virtual bool isGutter(){return false;}
	public virtual bool IsPause(){return false;}
	public virtual void Pause(bool flg){}
	public virtual void BallSelectedOpen(){}
	public virtual void BallSelectedClose(){}
	public virtual void PinSelectedOpen(){}
	public virtual void PinSelectedClose(){}
	/// <summary>
	/// Defaults to true, so the continue button shows unless a subclass decides otherwise.
	/// </summary>
	public virtual bool CanShowContinueButton(){return true;}
	public virtual Manager GetManager(){return null;}
}
