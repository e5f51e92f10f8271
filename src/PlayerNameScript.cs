using UnityEngine;

public class PlayerNameScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void SetPlayerName(string name)
	{
		// Needs a TextMesh on the same object.
		gameObject.GetComponent<TextMesh>().text = name;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
