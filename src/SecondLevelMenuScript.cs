using UnityEngine;

public class SecondLevelMenuScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI() 
    {
        if (GUI.Button(new Rect(Screen.width-100, 5, 100, 50), "Load screen")) 
        {
            Application.LoadLevel(0);
        }
    }
}
