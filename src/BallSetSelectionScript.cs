using UnityEngine;

public class BallSetSelectionScript : MonoBehaviour {
	
	public BaseBowlingScript bowlingScript;

	public AudioClip buttonSound;  

	public PinSelectionScript[] 	balls;
	// Use this for initialization
	void Start () {
		HideAll (true);
	}
	
	public void HideAll( bool flag )
	{		

		// Balls are initialised only when showing; hiding leaves them as they are.
		if( !flag )
		{
			for( int i = 0; i < balls.Length; i++ )
			{
				balls[i].Init();
			}
		}
		
	}	
}
