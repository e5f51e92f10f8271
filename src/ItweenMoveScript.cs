/*
 * Moves this object endlessly along the iTween path named path_name, facing along it. Each run
 * takes travel_time seconds after delay_time; on completion, ResetLoc teleports the object to
 * orig_pos and starts the next run.
 */
using UnityEngine;

public class ItweenMoveScript : MonoBehaviour
{
	int idx = 1;
	public int delay_time;

	public Material[] materials;
	int materialIdx;
	public int travel_time = 5;
	public string path_name;

	public Vector3 orig_pos = new Vector3(-10, 10, 10);
	
	void Start()
	{
		MoveToPath ();
	}

	void Update()
	{
	}

	void ResetLoc()
	{
		gameObject.transform.position = orig_pos;
		MoveToPath ();
	}

	public void MoveToPath()
	{
		Debug.Log ("MoveToPath : " + idx);
		idx++;
		// idx and materialIdx each wrap back to their start once they pass their range.
		if (idx > iTweenPath.paths.Count) {
			idx = 1;
		}

		materialIdx++;
		if(materialIdx >= materials.Length) {
			materialIdx = 0;
		}

		iTween.MoveTo(gameObject, iTween.Hash(
			"path", iTweenPath.GetPath (path_name),
			"time", travel_time,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "ResetLoc",
			"looktime", 1 ,
			"orienttopath",true,
			"delay",delay_time
			));
	}
}
