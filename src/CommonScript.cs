/*
 * Sets the active flag of a transform, every descendant and itself to one value.
 */
using UnityEngine;

public class CommonScript : MonoBehaviour {

	public static void showGroupObject(bool shown, Transform aGroup){
		// Each child's subtree is handled before the child, and aGroup itself comes last.
		foreach ( Transform t in aGroup){
			showGroupObject(shown, t);
			t.gameObject.active = shown;
		}
		aGroup.gameObject.active = shown;
	}
}
