/*
 * Drives a bowling score sheet. Frames 1 to 9 have two roll cells each and frame 10 has three,
 * with a running total per frame and a grand total. Awake finds the object named Manager and
 * caches its ScoreCalc. Start then shows the panel for the current player mode and blanks every
 * cell, so it relies on Awake having found both. Other code writes individual cells by field name
 * through SetCellValue.
 */
using UnityEngine;

public class ScoreTableScript : MonoBehaviour
{
	
	public GameObject singleMode;
	public GameObject twoPlayerMode;
	public GameObject threePlayerMode;
	public GameObject fourPlayerMode;
	public GameObject vsCPUMode;
	
	public UILabel cell_1_1;
	public UILabel cell_1_2;
	public UILabel cell_2_1;
	public UILabel cell_2_2;
	public UILabel cell_3_1;
	public UILabel cell_3_2;
	public UILabel cell_4_1;
	public UILabel cell_4_2;
	public UILabel cell_5_1;
	public UILabel cell_5_2;
	public UILabel cell_6_1;
	public UILabel cell_6_2;
	public UILabel cell_7_1;
	public UILabel cell_7_2;
	public UILabel cell_8_1;
	public UILabel cell_8_2;
	public UILabel cell_9_1;
	public UILabel cell_9_2;
	public UILabel cell_10_1;
	public UILabel cell_10_2;
	public UILabel cell_10_3;
	
	public UILabel total_1;
	public UILabel total_2;
	public UILabel total_3;
	public UILabel total_4;
	public UILabel total_5;
	public UILabel total_6;
	public UILabel total_7;
	public UILabel total_8;
	public UILabel total_9;
	public UILabel total_10;
	public UILabel total_all;
		
	public UILabel player;
	
	/// <summary>
	/// Both this and scoreCalc are set only in Awake. If no object named Manager exists, they stay
	/// null and SetPlayerMode throws when Start calls it.
	/// </summary>
	private Manager manager;
	
	private ScoreCalc scoreCalc;

	void Awake ()
	{
		GameObject mgObject=GameObject.Find("Manager");
		
		if(mgObject)
		{
		 	manager=mgObject.GetComponent<Manager>();
			// The Manager object must carry a Manager component, because its ScoreCalc is read
			// straight away.
			scoreCalc=manager.GetScoreCalc();
		}
	}

	public void setPlayerName(string name)
	{
		// Sets the label that names whose sheet this is.
		player.text=name;
	}

	// Use this for initialization
	void Start ()
	{
		// Both calls need Awake's references. The mode panel is chosen first, and then every cell
		// is blanked.
		SetPlayerMode();
		ClearAllCells();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Names must match the field names exactly, for example cell_10_3 for the third roll of frame
	/// 10, or total_all. Comparison is case-sensitive, and any name that does not match is silently
	/// ignored.
	/// </summary>
	public void SetCellValue(string name,string str)
	{
		if(name=="cell_1_1"){
			cell_1_1.text=str;
		}else
		if(name=="cell_1_2"){
			cell_1_2.text=str;
		}else
		if(name=="cell_2_1"){
			cell_2_1.text=str;
		}else
		if(name=="cell_2_2"){
			cell_2_2.text=str;
		}else
		if(name=="cell_3_1"){
			cell_3_1.text=str;
		}else
		if(name=="cell_3_2"){
			cell_3_2.text=str;
		}else
		if(name=="cell_4_1"){
			cell_4_1.text=str;
		}else
		if(name=="cell_4_2"){
			cell_4_2.text=str;
		}else
		if(name=="cell_5_1"){
			cell_5_1.text=str;
		}else
		if(name=="cell_5_2"){
			cell_5_2.text=str;
		}else
		if(name=="cell_6_1"){
			cell_6_1.text=str;
		}else
		if(name=="cell_6_2"){
			cell_6_2.text=str;
		}else
		if(name=="cell_7_1"){
			cell_7_1.text=str;
		}else
		if(name=="cell_7_2"){
			cell_7_2.text=str;
		}else
		if(name=="cell_8_1"){
			cell_8_1.text=str;
		}else
		if(name=="cell_8_2"){
			cell_8_2.text=str;
		}else
		if(name=="cell_9_1"){
			cell_9_1.text=str;
		}else
		if(name=="cell_9_2"){
			cell_9_2.text=str;
		}else
		if(name=="cell_10_1"){
			cell_10_1.text=str;
		}else
		if(name=="cell_10_2"){
			cell_10_2.text=str;
		}else
		if(name=="cell_10_3"){
			cell_10_3.text=str;
		}else
		if(name=="total_1"){
			total_1.text=str;
		}else
		if(name=="total_2"){
			total_2.text=str;
		}else
		if(name=="total_3"){
			total_3.text=str;
		}else
		if(name=="total_4"){
			total_4.text=str;
		}else
		if(name=="total_5"){
			total_5.text=str;
		}else
		if(name=="total_6"){
			total_6.text=str;
		}else
		if(name=="total_7"){
			total_7.text=str;
		}else
		if(name=="total_8"){
			total_8.text=str;
		}else
		if(name=="total_9"){
			total_9.text=str;
		}else
		if(name=="total_10"){
			total_10.text=str;
		}else
		if(name=="total_all"){
			total_all.text=str;
		}
	}
	
	/// <summary>
	/// Every mode panel is turned off first, so that only the one matching ScoreCalc's mode ends up
	/// active. A mode not listed here leaves all five hidden.
	/// </summary>
	public void SetPlayerMode()
	{
		singleMode.active=false;
		twoPlayerMode.active=false;
		threePlayerMode.active=false;
		fourPlayerMode.active=false;
		vsCPUMode.active=false;
		
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.SingleMode){
			singleMode.active=true;
		}else
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.CPUMode){
			vsCPUMode.active=true;
		}else
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.TwoPlayerMode){
			twoPlayerMode.active=true;
		}else
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.ThreePlayerMode){
			threePlayerMode.active=true;
		}else
		if(scoreCalc.GetPlayerMode()==ScoreCalc.PlayerMode.FourPlayerMode){
			fourPlayerMode.active=true;
		}
	}
	
	public void ClearAllCells()
	{
		// Each label gets three spaces, so a cleared cell holds whitespace text.
		string strEmpty="   ";
		cell_1_1.text=strEmpty;
		cell_1_2.text=strEmpty;
		cell_2_1.text=strEmpty;
		cell_2_2.text=strEmpty;
		cell_3_1.text=strEmpty;
		cell_3_2.text=strEmpty;
		cell_4_1.text=strEmpty;
		cell_4_2.text=strEmpty;
		cell_5_1.text=strEmpty;
		cell_5_2.text=strEmpty;
		cell_6_1.text=strEmpty;
		cell_6_2.text=strEmpty;
		cell_7_1.text=strEmpty;
		cell_7_2.text=strEmpty;
		cell_8_1.text=strEmpty;
		cell_8_2.text=strEmpty;
		cell_9_1.text=strEmpty;
		cell_9_2.text=strEmpty;
		cell_10_1.text=strEmpty;
		cell_10_2.text=strEmpty;
		cell_10_3.text=strEmpty;
		// The per-frame totals and total_all are cleared as well, so the whole sheet starts blank.
		total_1.text=strEmpty;
		total_2.text=strEmpty;
		total_3.text=strEmpty;
		total_4.text=strEmpty;
		total_5.text=strEmpty;
		total_6.text=strEmpty;
		total_7.text=strEmpty;
		total_8.text=strEmpty;
		total_9.text=strEmpty;
		total_10.text=strEmpty;
		total_all.text=strEmpty;
	}
}
