/*
 * Hides pin marker num, counted from 1 to 10, when flg is true, and shows it when flg is false.
 */
using UnityEngine;

public class PinsDisplayScript : MonoBehaviour
{
	
	public GameObject[] pins=new GameObject[10];
	
	public void hidePin(int num,bool flg)
	{
		pins[num-1].active=!flg;
	}
}
