using UnityEngine;

/// <summary>
/// The MainMenu scene's hub: its buttons open the game mode, settings and shop panels, Escape
/// opens the quit dialog, and it keeps the demo ball rolling.
/// </summary>
public class MainMenuScript : MonoBehaviour {
	
	public GameObject gameModeButton;
	public GameObject settingsButton;
	public GameObject shopButton;
	
	public GameModeScript gameModePanel;
	public SettingsScript settingsPanel;
	public ShoppingScript shopPanel;
	public QuitAppScript quitDialog;
	
	public BowlingMenuPlayerScript menuPlayer;
	// Seconds from a new rack to the demo throw, and from the throw to the next rack.
	public float throwInterval = 3f;
	public float resetInterval = 5f;
	
	private Manager manager;
	private bool hasThrown = false;
	private float nextTime;
	
	void Start () {
		UIEventListener.Get(gameModeButton).onClick += gameModeButtonPressed;
		UIEventListener.Get(settingsButton).onClick += settingsButtonPressed;
		UIEventListener.Get(shopButton).onClick += shopButtonPressed;
		
		// The panels' own Start has run already (they are created before this object).
		gameModePanel.gameObject.SetActive(false);
		settingsPanel.gameObject.SetActive(false);
		shopPanel.gameObject.SetActive(false);
		quitDialog.gameObject.SetActive(false);
		
		nextTime = Time.time + throwInterval;
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			quitDialog.gameObject.SetActive(true);
		}
		
		if (menuPlayer && Time.time > nextTime) {
			if (!hasThrown) {
				menuPlayer.ThowBall();
				nextTime = Time.time + resetInterval;
			} else {
				menuPlayer.ResetAll();
				nextTime = Time.time + throwInterval;
			}
			hasThrown = !hasThrown;
		}
	}
	
	private Manager GetManager() {
		if (!manager) {
			GameObject obj = GameObject.Find("Manager");
			if (obj) {
				manager = obj.GetComponent<Manager>();
			}
		}
		return manager;
	}
	
	void gameModeButtonPressed(GameObject go) {
		Debug.Log("gameModeButtonPressed");
		gameModePanel.gameObject.SetActive(true);
		if (GetManager()) {
			gameModePanel.setupDetails(manager);
		}
	}
	
	void settingsButtonPressed(GameObject go) {
		Debug.Log("settingsButtonPressed");
		settingsPanel.gameObject.SetActive(true);
		if (GetManager()) {
			settingsPanel.setupDetails(manager);
		}
	}
	
	void shopButtonPressed(GameObject go) {
		Debug.Log("shopButtonPressed");
		shopPanel.gameObject.SetActive(true);
		if (GetManager()) {
			shopPanel.setupDetails(manager);
		}
	}
	
	public void backFromGameMode() {
		gameModePanel.gameObject.SetActive(false);
	}
	
	public void backFromSettings() {
		settingsPanel.gameObject.SetActive(false);
	}
	
	public void backFromShopping() {
		shopPanel.gameObject.SetActive(false);
	}
	
	public void SetCloseQuitDialog() {
		quitDialog.gameObject.SetActive(false);
	}
}
