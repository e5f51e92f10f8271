using UnityEngine;

/// <summary>
/// On the fun lane's pin prefab: as BowlingPinScript, telling the fun lane's set when it is down.
/// </summary>
public class BowlingPinScript_fun : BowlingPinScript {
	
	public new BowlingSetFunScript bowlingSet;
	
	protected override void Reduce() {
		if (bowlingSet) {
			bowlingSet.Reduce(pinNumber);
		}
	}
}
