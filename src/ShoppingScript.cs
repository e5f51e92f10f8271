/*
 * Runs the shop panel. The two purchase buttons and the restore button each pass straight through
 * to the manager, and Back asks the main menu script to close the shop. setupDetails must supply
 * the manager before any of the three shop buttons is pressed.
 */
using UnityEngine;

public class ShoppingScript : MonoBehaviour {
	
	public GameObject backButton;
	
	public GameObject buyMultiPlayerButton;
	
	public GameObject buyRemoveAdsButton;
	
	public GameObject restorePurchasesButton;
	
	public MainMenuScript mainMenuScript;
	
	private Manager manager;

	// Use this for initialization
	void Start () {
		// buyMultiPlayerButton is already a GameObject, so .gameObject returns that same object.
		UIEventListener.Get(buyMultiPlayerButton.gameObject).onClick += buyMultiPlayerButtonPressed;
		
		UIEventListener.Get(buyRemoveAdsButton.gameObject).onClick += buyRemoveAdsButtonPressed;
		
		UIEventListener.Get(restorePurchasesButton.gameObject).onClick += restorePurchasesButtonPressed;

		UIEventListener.Get(backButton).onClick += backButtonPressed;
	}
	
	public void setupDetails(Manager m){
		manager=m;
	}
	
	void backButtonPressed(GameObject go)
	{
		Debug.Log("backButtonPressed");
		
		// If no main menu script is assigned, Back does nothing.
		if(mainMenuScript){
			mainMenuScript.backFromShopping();
		}
	}
	
	void buyMultiPlayerButtonPressed(GameObject go)
	{
		Debug.Log("buyMultiPlayerButtonPressed ");
		manager.showBuyMultiPlayer();
	}
	
	void buyRemoveAdsButtonPressed(GameObject go)
	{
		Debug.Log("buyRemoveAdsButtonPressed ");
		manager.showBuyRemoveAds();
	}
	
	void restorePurchasesButtonPressed(GameObject go)
	{
		Debug.Log("restorePurchasesButtonPressed ");
		manager.restorePurchases();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
