using UnityEngine;

public class CommonAction : MonoBehaviour {

	public CommonAction() {}

	public void DoAction (string action) {
	}
}
