/*
 * Flies the ship along four preset paths in turn. Each MoveToPath call selects the next path and
 * the next material, then starts an iTween path move. That move calls MoveToPath again on
 * completion, so the loop repeats for as long as the object exists.
 */
using UnityEngine;

public class SpaceShipScript : MonoBehaviour {

	public Material[] spaceShipMaterials;
	int idx;
	int materialIdx;

	public int travel_time = 15;
	public int delay_time = 10;
	string path_name;
	
	public Vector3[] path_1 = new Vector3[5];
	public Vector3[] path_2 = new Vector3[5];
	public Vector3[] path_3 = new Vector3[5];
	public Vector3[] path_4 = new Vector3[5];
	
	int MAX_PATH = 4;
	
	// Use this for initialization
	void Start () {
		MoveToPath();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void MoveToPath()
	{
		// idx starts at 0, so the first call uses path_1; after path_4 it wraps back to 1.
		idx ++;
		if( idx > MAX_PATH )
		{
			idx = 1;
		}
		
		// Incremented before use, so with three materials the order is 1, 2, 0, 1, …; with one
		// material it stays 0.
		materialIdx ++;
		if( materialIdx >= spaceShipMaterials.Length )
		{
			materialIdx = 0;
		}
		
		GetComponent<Renderer>().sharedMaterial = spaceShipMaterials[materialIdx];
		
		if( idx == 1 )
		{
			// Each leg waits delay_time (10 s) and then travels linearly for travel_time (15 s),
			// turning along the path over 1 s. MAX_PATH must equal the number of branches here.
			iTween.MoveTo( 	gameObject, iTween.Hash( "path", path_1, 
												"time", travel_time, 
												"easetype", iTween.EaseType.linear, 
												"oncomplete", "MoveToPath",
												"looktime", 1,
												"orienttopath", true, 
												"delay", delay_time));
		}
		else if( idx == 2 )
		{
			iTween.MoveTo( 	gameObject, iTween.Hash( "path", path_2, 
												"time", travel_time, 
												"easetype", iTween.EaseType.linear, 
												"oncomplete", "MoveToPath",
												"looktime", 1,
												"orienttopath", true, 
												"delay", delay_time));
		}
		else if( idx == 3 )
		{
			iTween.MoveTo( 	gameObject, iTween.Hash( "path", path_3, 
												"time", travel_time, 
												"easetype", iTween.EaseType.linear, 
												"oncomplete", "MoveToPath",
												"looktime", 1,
												"orienttopath", true, 
												"delay", delay_time));
		}
		else if( idx == 4 )
		{
			iTween.MoveTo( 	gameObject, iTween.Hash( "path", path_4, 
												"time", travel_time, 
												"easetype", iTween.EaseType.linear, 
												"oncomplete", "MoveToPath",
												"looktime", 1,
												"orienttopath", true, 
												"delay", delay_time));
		}
	}
}
