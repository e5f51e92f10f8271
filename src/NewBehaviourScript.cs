using UnityEngine;

/// <summary>
/// Holds only empty Unity lifecycle hooks.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
