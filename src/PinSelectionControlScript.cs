/*
 * Pin-appearance selector built on ObjWithButtons. Awake caches the Manager component from the
 * GameObject named "Manager", if found. A pin button press copies that pin's materials onto
 * pin_selected. The name-based overload compares names without acting.
 */
using UnityEngine;

public class PinSelectionControlScript : ObjWithButtons
{
	public Transform pin_1, pin_2, pin_3, pin_4, pin_5, pin_6, pin_7, pin_8, pin_9, pin_10;
	
	public Transform pin_selected;

	Manager manager;
	
	// Use this for initialization
	void Awake () {
		GameObject a_gameObj = GameObject.Find("Manager");
		if ( a_gameObj )
		{
			manager = a_gameObj.GetComponent<Manager>();
		}
		
	}

	// Use this for initialization
	void Start () {

		if (manager){
		}

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public override void ButtonPressed(Transform pin)
	{

		// Replaces the whole materials array, so pin_selected takes on the pressed pin's look.
		pin_selected.renderer.materials = pin.renderer.materials;
		
	}
	
	public override void ButtonPressed(string name)
	{
		if (name == "pin_1"){

		}
		else if (name == "pin_2"){

		}

	}
}
