using UnityEngine;

/// <summary>
/// Base class that the button scripts call back into; the defaults do nothing and GetManager
/// returns null.
/// </summary>
public class ObjWithButtons : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
    // Every button tested here, with MusicOptScript acts with this function a common interface
	public virtual void ButtonPressed(string name) {

	}
    // Called with the transform of a pin that was hit
    public virtual void ButtonPressed(Transform pin) {

    }

    public virtual Manager GetManager() {
        return null;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
