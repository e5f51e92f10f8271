using UnityEngine;

/// <summary>
/// Holds only empty Unity lifecycle hooks.
/// </summary>
public class MenuScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
