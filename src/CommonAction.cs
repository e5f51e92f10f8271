/*
 * Component whose DoAction accepts an action string and does nothing with it.
 */
using UnityEngine;

public class CommonAction : MonoBehaviour {

	public void DoAction (string action) {
	}
}
