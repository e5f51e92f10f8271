using UnityEngine;

/// <summary>
/// The ball skins of the space lane: a material and an optional effect object per skin.
/// </summary>
public class BallMatsScript : MonoBehaviour {
	
	public Material[] mats;
	public GameObject[] effects;
	
	public Material GetMat(int idx) {
		return mats[idx];
	}
	
	public GameObject GetEffect(int idx) {
		if (effects == null || idx < 0 || idx >= effects.Length) {
			return null;
		}
		return effects[idx];
	}
	
	public int size() {
		return mats.Length;
	}
}
