/*
 * Holds the player's settings and records in fields. Awake reads each one once from PlayerPrefs,
 * and every setter writes its key again, so getters never touch storage. Awake also builds the one
 * ScoreCalc from the stored player mode and names, and GetScoreCalc returns null until Awake has
 * run. Skin flags are the one exception: they are not cached and are read from PlayerPrefs on each
 * call. Score, achievement and purchase calls are passed on to LeaderboardService and
 * StoreService.
 */
using UnityEngine;

/// <summary>
/// Lives on the "Manager" object of Global_scene and is kept across loads. Owns the one ScoreCalc
/// and every setting; each setting is stored in PlayerPrefs and read back on Awake.
/// </summary>
public class Manager : MonoBehaviour {
	
	public enum DestCameraMode {Follow, Static};
	public enum CPUMode {Easy, Challenging, HardToWin};
	
	/// <summary>
	/// Played through this object's AudioSource, on top of the music, when sound effects are on.
	/// </summary>
	public AudioClip strikeSound;
	
	private const string PRODUCT_MULTIPLAYER = "multiplayer";
	private const string PRODUCT_REMOVE_ADS = "remove_ads";
	private const string BOARD_HIGHEST_SCORE = "highest_score";
	private const string ACHIEVEMENT_STRIKES = "most_strikes";
	
	private ScoreCalc scoreCalc;
	private bool musicOn;
	private bool soundFxOn;
	private bool allowedTilt;
	private bool allowedSwipe;
	private DestCameraMode destCameraMode;
	private CPUMode cpuMode;
	private ScreenOrientation screenOrientation;
	private int highestScore;
	private int mostStrikes;
	/// <summary>
	/// Not stored in PlayerPrefs, so it is false again on every launch.
	/// </summary>
	private bool showInterstitial = false;
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		
		// Music is stored as the string "true" or "false" and every other flag as 1 or 0; SetMusic
		// and the setters below write the same forms.
		musicOn = PlayerPrefs.GetString("Music", "true") == "true";
		soundFxOn = PlayerPrefs.GetInt("SoundFx", 1) == 1;
		allowedTilt = PlayerPrefs.GetInt("AllowTilt", 0) == 1;
		allowedSwipe = PlayerPrefs.GetInt("AllowSwipe", 1) == 1;
		// Enums are stored as their int values; with no key the defaults are Follow, Easy and
		// LandscapeLeft.
		destCameraMode = (DestCameraMode) PlayerPrefs.GetInt("DestCameraMode", (int) DestCameraMode.Follow);
		cpuMode = (CPUMode) PlayerPrefs.GetInt("CPUMode", (int) CPUMode.Easy);
		screenOrientation = (ScreenOrientation) PlayerPrefs.GetInt("ScreenOrientation", (int) ScreenOrientation.LandscapeLeft);
		highestScore = PlayerPrefs.GetInt("HighestScore", 0);
		mostStrikes = PlayerPrefs.GetInt("MostStrikes", 0);
		
		// All four names are read before any is set, since each set saves all four names.
		string name1 = PlayerPrefs.GetString("Player1Name", "Player 1");
		string name2 = PlayerPrefs.GetString("Player2Name", "Player 2");
		string name3 = PlayerPrefs.GetString("Player3Name", "Player 3");
		string name4 = PlayerPrefs.GetString("Player4Name", "Player 4");
		ScoreCalc.PlayerMode mode = (ScoreCalc.PlayerMode) PlayerPrefs.GetInt("PlayerMode", (int) ScoreCalc.PlayerMode.SingleMode);
		
		scoreCalc = new ScoreCalc();
		scoreCalc.SetManager(this);
		scoreCalc.SetPlayerMode(mode);
		scoreCalc.SetPlayer1Name(name1);
		scoreCalc.SetPlayer2Name(name2);
		scoreCalc.SetPlayer3Name(name3);
		scoreCalc.SetPlayer4Name(name4);
		
		// Music starts at launch only when the stored setting is on.
		if (musicOn) {
			PlayMusic();
		}
	}
	
	public ScoreCalc GetScoreCalc() {
		return scoreCalc;
	}
	
	public void SavePlayerMode() {
		PlayerPrefs.SetInt("PlayerMode", (int) scoreCalc.GetPlayerMode());
	}
	
	public void SavePlayerNames() {
		PlayerPrefs.SetString("Player1Name", scoreCalc.GetPlayer1Name());
		PlayerPrefs.SetString("Player2Name", scoreCalc.GetPlayer2Name());
		PlayerPrefs.SetString("Player3Name", scoreCalc.GetPlayer3Name());
		PlayerPrefs.SetString("Player4Name", scoreCalc.GetPlayer4Name());
	}
	
	// ---- Sound ----
	
	public bool MusicOn() {
		return musicOn;
	}
	
	public void SetMusic(bool flg) {
		musicOn = flg;
		PlayerPrefs.SetString("Music", flg ? "true" : "false");
		if (flg) {
			PlayMusic();
		} else {
			StopMusic();
		}
	}
	
	public void PlayMusic() {
		// audio is this object's AudioSource. A track that is already playing is left alone rather
		// than restarted, so SetMusic(true) twice plays it once.
		if (audio && !audio.isPlaying) {
			audio.Play();
		}
	}
	
	public void StopMusic() {
		if (audio) {
			audio.Stop();
		}
	}
	
	public bool SoundFxOn() {
		return soundFxOn;
	}
	
	public void SetSoundFx(bool flg) {
		soundFxOn = flg;
		PlayerPrefs.SetInt("SoundFx", flg ? 1 : 0);
	}
	
	/// <summary>
	/// All three are needed: the setting on, an AudioSource and a clip. PlayOneShot leaves the
	/// music clip in place.
	/// </summary>
	public void playStrikeSound() {
		if (soundFxOn && audio && strikeSound) {
			audio.PlayOneShot(strikeSound);
		}
	}
	
	// ---- Controls and camera ----
	
	public bool isAllowedTilt() {
		return allowedTilt;
	}
	
	public void SetAllowedTilt(bool flg) {
		allowedTilt = flg;
		PlayerPrefs.SetInt("AllowTilt", flg ? 1 : 0);
	}
	
	public bool isAllowedSwipe() {
		return allowedSwipe;
	}
	
	public void SetAllowedSwipe(bool flg) {
		allowedSwipe = flg;
		PlayerPrefs.SetInt("AllowSwipe", flg ? 1 : 0);
	}
	
	public DestCameraMode GetDestCameraMode() {
		return destCameraMode;
	}
	
	public void SetDestCameraMode(DestCameraMode mode) {
		destCameraMode = mode;
		PlayerPrefs.SetInt("DestCameraMode", (int) mode);
	}
	
	public CPUMode getCPUMode() {
		return cpuMode;
	}
	
	public void setCPUMode(CPUMode mode) {
		cpuMode = mode;
		PlayerPrefs.SetInt("CPUMode", (int) mode);
	}
	
	public ScreenOrientation GetScreenOrientation() {
		return screenOrientation;
	}
	
	public void SetScreenOrienation(ScreenOrientation orientation) {
		screenOrientation = orientation;
		PlayerPrefs.SetInt("ScreenOrientation", (int) orientation);
	}
	
	// ---- Device ----
	
	public bool IsIpad() {
		// True on that device generation, or on any screen at least 768 pixels wide.
		return iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || Screen.width >= 768;
	}
	
	public bool IsHighResolution() {
		return Screen.width >= 640;
	}
	
	public bool IsHighGraphic() {
		return QualitySettings.currentLevel == QualityLevel.Beautiful;
	}
	
	// ---- Skins: ten on/off flags each, stored as 1/0 under "BallMat0".."BallMat9" and
	// "PinMat0".."PinMat9" (PinSelectionScript writes the same keys) ----
	
	public void GetBallMatIds(int[] ids) {
		GetMatIds("BallMat", ids);
	}
	
	public void GetPinMatIds(int[] ids) {
		GetMatIds("PinMat", ids);
	}
	
	public void CheckBallSelection() {
		CheckSelection("BallMat");
	}
	
	public void CheckPinSelection() {
		CheckSelection("PinMat");
	}
	
	private void GetMatIds(string prefix, int[] ids) {
		// Reads at most ten flags, fewer if ids is shorter. A missing key counts as on, and any
		// stored value other than 1 reads as 0.
		for (int i = 0; i < 10 && i < ids.Length; i++) {
			ids[i] = PlayerPrefs.GetInt(prefix + i, 1) == 1 ? 1 : 0;
		}
	}
	
	// At least one skin stays on: if none is, the first is turned on.
	private void CheckSelection(string prefix) {
		// Missing keys count as on, so this writes only when all ten keys are stored as off; it
		// then sets prefix+"0" to 1.
		for (int i = 0; i < 10; i++) {
			if (PlayerPrefs.GetInt(prefix + i, 1) == 1) {
				return;
			}
		}
		PlayerPrefs.SetInt(prefix + 0, 1);
	}
	
	// ---- Scores ----
	
	public void GetBowlingHigestScore(out int score, out int strikes) {
		score = highestScore;
		strikes = mostStrikes;
	}
	
	public int GetHighestScoreCurrentLevel() {
		return highestScore;
	}
	
	public void SaveBowlingScore(int score) {
		// Only a strictly higher score is kept; an equal score writes nothing.
		if (score > highestScore) {
			highestScore = score;
			PlayerPrefs.SetInt("HighestScore", highestScore);
		}
	}
	
	public void SubmitScore(int score) {
		LeaderboardService.ReportScore(BOARD_HIGHEST_SCORE, score);
	}
	
	public void SubmitAchievement(int strikes) {
		// The achievement is reported on every call, but the local record changes only on a new
		// maximum.
		LeaderboardService.ReportAchievement(ACHIEVEMENT_STRIKES, strikes);
		if (strikes > mostStrikes) {
			mostStrikes = strikes;
			PlayerPrefs.SetInt("MostStrikes", mostStrikes);
		}
	}
	
	/// <summary>
	/// Clears only the two records; settings and skin flags stay.
	/// </summary>
	public void ResetData() {
		highestScore = 0;
		mostStrikes = 0;
		PlayerPrefs.DeleteKey("HighestScore");
		PlayerPrefs.DeleteKey("MostStrikes");
	}
	
	// ---- Purchases and ads ----
	
	public void showBuyMultiPlayer() {
		StoreService.Purchase(PRODUCT_MULTIPLAYER);
	}
	
	public void showBuyRemoveAds() {
		StoreService.Purchase(PRODUCT_REMOVE_ADS);
	}
	
	public void restorePurchases() {
		StoreService.Restore();
	}
	
	public bool CanShowAds() {
		// Ads stay allowed until the remove_ads product is owned.
		return !StoreService.IsOwned(PRODUCT_REMOVE_ADS);
	}
	
	public bool CanShowInterstitial() {
		return showInterstitial;
	}
	
	public void SetShowInterstitial(bool flg) {
		showInterstitial = flg;
	}
}
