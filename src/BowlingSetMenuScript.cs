/*
 * Keeps ten pins named pin_1 to pin_10 as children. Start stores their starting positions, and
 * CreateNewFrame destroys any that remain and instantiates pinPrefab_1 copies at those stored
 * positions under the same names.
 */
using UnityEngine;

public class BowlingSetMenuScript : MonoBehaviour {

	private void Awake(){
		Debug.Log("BowlingSetMenu created");
	}
	
	public Transform pinPrefab_1;
	private Transform	pinPrefab;
	
	private bool isNewFrame=false;
	private float startTime=0.0f;
	private float startNewSetTime=0.0f;
	private Vector3[] Locs;
	private int prefab_number=0;
	
	public int Count=10;

	void Start () {
		
		startTime=Time.time;
		Locs=new Vector3[10];
		for (int i=0;i<10;i++){
			string name="pin_"+(i+1);
			// Requires all ten named children to exist at Start; if one is missing, Find returns
			// null and this line throws.
			Locs[i] = transform.Find(name).transform.position;
		}
	}
	
	public void CreateNewFrame(){
		for(int i=0;i<10;i++){
			string name="pin_"+(i+1);
			Transform target=transform.Find(name);
			if (target){
				Destroy(target.gameObject);
			}
		}
		
		CreatePins();
	}
	
	void CreatePins(){
		for(int i=0;i<10;i++){
			string name="pin_"+(i+1);
			Transform pin=(Transform) Instantiate(pinPrefab_1,Locs[i],Quaternion.identity);
			pin.parent=gameObject.transform;
			pin.name=name;
		}
	}
	
	void Update ()
	{
	}
}
