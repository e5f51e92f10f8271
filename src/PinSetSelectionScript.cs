/*
 * Start calls HideAll(true), which does nothing. HideAll(false) calls Init on every entry of pins
 * in order.
 */
using UnityEngine;

public class PinSetSelectionScript : MonoBehaviour {
	
	public BaseBowlingScript bowlingScript;

	public AudioClip buttonSound;  

	public PinSelectionScript[] 	pins;
	private UISprite				pinsSelectionLabel;
	private UIButton				backButton;
	// Use this for initialization
	void Start () {
		HideAll (true);
	}
	
	public void HideAll( bool flag )
	{		

		if( !flag )
		{
			// Every entry must be non-null, since Init is called on each.
			for( int i = 0; i < pins.GetLength(0); i++ )
			{
				pins[i].Init();
			}
		}
		
	}	
}
