// The menus and the settings that last: MainScreen, InfoScreen, MainMenu with its game
// mode, settings and shop panels, SelectLocation, and a restart over the same PlayerPrefs file.
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Looks the Manager up by name on every read, so a test can compare the instances found before
	/// and after scene loads.
	/// </summary>
	static Manager M { get { return GameObject.Find ("Manager").GetComponent<Manager> (); } }

	// Starts or loads the scene and plays its first frame, so its Start hooks up the buttons
	// before the first click, as a player only clicks what is on screen.
	static void Open (string scene, bool keepPrefs = false)
	{
		Game.Start (scene, keepPrefs);
		EngineHost.Wait (0.02f);
	}

	/// <summary>
	/// Unlike Open, loads the scene inside the running game, so the same Manager and PlayerPrefs
	/// carry over. The short wait again lets Start run before any click.
	/// </summary>
	static void Load (string scene)
	{
		EngineHost.Load (scene);
		EngineHost.Wait (0.02f);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden panel or button reads as not shown.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find (name) != null; }

	/// <summary>
	/// Find returns null for an inactive object, so calling Panel on a hidden panel throws instead
	/// of returning its component.
	/// </summary>
	static T Panel<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>
	/// Reads isON in the order the toggles are passed, so an expected array must list them in the
	/// same order.
	/// </summary>
	static bool[] On (params ToogleObjectScript[] toggles)
	{
		bool[] on = new bool[toggles.Length];
		for (int i = 0; i < toggles.Length; i++)
			on [i] = toggles [i].isON ();
		return on;
	}

	/// <summary>
	/// Walks between scenes by touch and checks after each load that the Manager found is the one
	/// from the first scene. A second Manager per scene would fail the Same checks.
	/// </summary>
	[Fact]
	public void MainScreenBringsTheManagerOnceAndItsObjectsLoadTheirScenes ()
	{
		Game.Start ("MainScreen");
		Manager first = M;
		Assert.True (EngineHost.Touch ("InfoButton"));
		// Each touch is followed by a wait long enough for the touched object to load its scene
		// before the level name is read.
		EngineHost.Wait (1.1f);
		Assert.Equal ("InfoScreen", Application.loadedLevelName);
		EngineHost.Touch ("MenuButton");
		EngineHost.Wait (1.1f);
		Assert.Equal ("MainScreen", Application.loadedLevelName);
		Assert.Same (first, M);
		EngineHost.Touch ("SelectLocation");
		EngineHost.Wait (1.1f);
		Assert.Equal ("SelectLocation", Application.loadedLevelName);
		EngineHost.Touch ("Home");
		EngineHost.Wait (0.6f);
		EngineHost.Touch ("MainMenu");
		EngineHost.Wait (1.1f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Same (first, M);
		// Every test ends here: an exception recorded during any frame fails the test, even when
		// all visible checks passed.
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void InfoScreenSwitchesSettingsAndClearsScoresOnlyOnYes ()
	{
		// The prefs are set up before the score is written, so Start with keepPrefs true keeps the
		// 150 instead of beginning empty.
		Game.UsePrefs ();
		PlayerPrefs.SetInt ("HighestScore", 150); // as an earlier run left it
		Game.Start ("MainScreen", keepPrefs: true);
		EngineHost.Touch ("InfoButton");
		EngineHost.Wait (1.1f);
		Manager m = M;
		AudioSource music = m.GetComponent<AudioSource> ();
		// The music must be playing first, or the stop and restart checks below would prove
		// nothing.
		Assert.True (music.isPlaying);

		// The touched button hides and its opposite appears, and the Manager's AudioSource stops
		// along with the setting.
		EngineHost.Touch ("MusicOn");
		EngineHost.Wait (0.6f);
		Assert.True (Shown ("MusicOff") && !Shown ("MusicOn"));
		Assert.False (m.MusicOn ());
		Assert.False (music.isPlaying);
		EngineHost.Touch ("MusicOff");
		EngineHost.Wait (0.6f);
		Assert.True (Shown ("MusicOn") && m.MusicOn () && music.isPlaying);
		EngineHost.Touch ("SoundOn");
		EngineHost.Wait (0.6f);
		Assert.True (Shown ("SoundOff") && !Shown ("SoundOn") && !m.SoundFxOn ());
		// As with music and sound, the visible button names the current state. Touching
		// LandscapeLeft leaves LandscapeRight shown and the orientation set to LandscapeRight.
		EngineHost.Touch ("LandscapeLeft");
		EngineHost.Wait (0.6f);
		Assert.True (Shown ("LandscapeRight") && !Shown ("LandscapeLeft"));
		Assert.Equal (ScreenOrientation.LandscapeRight, m.GetScreenOrientation ());

		// The reset asks for confirmation through an OnGUI dialog, found by its "[Yes]" text. No
		// must close the dialog and keep the 150 score.
		EngineHost.Touch ("ResetButton");
		EngineHost.Wait (1.1f);
		Assert.Contains ("[Yes]", EngineHost.GuiTexts);
		Assert.True (EngineHost.Gui ("No"));
		EngineHost.Wait (0.02f);
		Assert.DoesNotContain ("[Yes]", EngineHost.GuiTexts);
		Assert.Equal (150, m.GetHighestScoreCurrentLevel ());
		EngineHost.Touch ("ResetButton");
		EngineHost.Wait (1.1f);
		Assert.True (EngineHost.Gui ("Yes"));
		EngineHost.Wait (0.02f);
		Assert.DoesNotContain ("[Yes]", EngineHost.GuiTexts);
		Assert.Equal (0, m.GetHighestScoreCurrentLevel ());
		// Yes must delete the key rather than write 0 under it.
		Assert.False (PlayerPrefs.HasKey ("HighestScore"));

		EngineHost.Touch ("MenuButton");
		EngineHost.Wait (1.1f);
		Assert.Equal ("MainScreen", Application.loadedLevelName);
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void MainMenuOpensItsPanelsFromTheManagerRollsTheDemoBallAndQuitsOnYes ()
	{
		Open ("MainMenu");
		Assert.True (EngineHost.Click ("PlayButton"));
		// Single player is the mode marked before any choice is made.
		Assert.True (Panel<GameModeScript> ("GameMode").markSingle.activeSelf);
		EngineHost.Click ("backButton");
		Assert.False (Shown ("GameMode"));
		EngineHost.Click ("SettingsButton");
		SettingsScript s = Panel<SettingsScript> ("Settings");
		// The defaults are swiping only, with music, sound effects and camera follow on.
		Assert.Equal (new[] { false, true, false, false, true, true, true }, On (s.noneButton, s.swipingButton, s.bothButton, s.tiltButton, s.musicButton, s.soundFXButton, s.cameraFollowButton));
		EngineHost.Click ("backButton");
		Assert.False (Shown ("Settings"));
		EngineHost.Click ("ShopButton");
		Assert.True (Shown ("Shop"));
		EngineHost.Click ("backButton");
		Assert.False (Shown ("Shop"));

		// The demo: thrown 3 s after the rack, re-racked and a new ball 5 s later, thrown again.
		Assert.Equal (0f, GameObject.Find ("Ball(Clone)").transform.position.z);
		EngineHost.Wait (3.5f);
		Assert.True (GameObject.Find ("Ball(Clone)").transform.position.z < -5);
		// Keeps the first rack's pin_1, so that after the re-rack the new pin can be told apart by
		// identity.
		GameObject firstRack = GameObject.Find ("pin_1");
		EngineHost.Wait (5f);
		Transform ball = GameObject.Find ("Ball(Clone)").transform, pin = GameObject.Find ("pin_1").transform;
		Assert.NotSame (firstRack, pin.gameObject);
		Assert.True (firstRack.transform.position.z < -11.5f, "the first rack is knocked down");
		// The new rack stands at z −11. The old pin past −11.5 and the new one past −12 after the
		// next throw show that each throw knocked its rack down.
		Assert.Equal (new Vector3 (0, 0, -11), pin.position);
		Assert.Equal (0f, ball.position.z);
		EngineHost.Wait (4.5f);
		Assert.True (pin.position.z < -12, "the second rack is knocked down");

		// Escape opens the quit dialog. noButton must close it without quitting, and a second
		// Escape followed by yesButton must quit.
		EngineHost.Key (KeyCode.Escape);
		Assert.True (Shown ("QuitDialog"));
		EngineHost.Click ("noButton");
		Assert.False (Shown ("QuitDialog"));
		Assert.False (EngineHost.Quitting);
		EngineHost.Key (KeyCode.Escape);
		EngineHost.Click ("yesButton");
		Assert.True (EngineHost.Quitting);
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void GameModePanelSetsModeLevelAndNamesThatTheLanePlaysWith ()
	{
		Open ("MainMenu");
		Manager m = M;
		EngineHost.Click ("PlayButton");
		GameModeScript mode = Panel<GameModeScript> ("GameMode");
		EngineHost.Click ("vsCPUButton");
		// Choosing vsCPU shows the level options and hides both the prompt and the name inputs.
		// Easy is the level on at first.
		Assert.True (mode.CPUoptions.activeSelf && !mode.prompt.activeSelf && !Shown ("player1Input"));
		Assert.Equal (new[] { true, false, false }, On (mode.CPUeasyButton, mode.CPUchallengingButton, mode.CPUhardToWinButton));
		EngineHost.Click ("CPUhardToWinButton");
		EngineHost.Click ("CPUhardToWinButton"); // a second click on the level that is on keeps it on
		Assert.Equal (new[] { false, false, true }, On (mode.CPUeasyButton, mode.CPUchallengingButton, mode.CPUhardToWinButton));
		Assert.Equal (Manager.CPUMode.HardToWin, m.getCPUMode ());

		// Choosing a player count hides the CPU options, shows the prompt and one input per
		// player. Going from four down to two hides inputs 3 and 4.
		EngineHost.Click ("fourPlayerButton");
		Assert.True (Shown ("player4Input") && !mode.CPUoptions.activeSelf && mode.prompt.activeSelf);
		EngineHost.Click ("twoPlayerButton");
		Assert.True (Shown ("player2Input") && !Shown ("player3Input") && !Shown ("player4Input"));
		// "Ann|" is submitted and "Ann" is expected in the game. The empty second name is expected
		// to come out as "P2".
		EngineHost.Submit ("player1Input", "Ann|");
		EngineHost.Submit ("player2Input", "");
		GameObject loading = mode.loadingLabel;
		EngineHost.Click ("nextButton");
		// nextButton shows the loading label and moves on to SelectLocation.
		Assert.True (loading.activeSelf);
		Assert.Equal ("SelectLocation", Application.loadedLevelName);

		EngineHost.Touch ("BowlingFun");
		EngineHost.Wait (1.5f);
		Assert.Equal ("BowlingFun", Application.loadedLevelName);
		ScoreCalc calc = m.GetScoreCalc ();
		Assert.Equal (ScoreCalc.PlayerMode.TwoPlayerMode, calc.GetPlayerMode ());
		Assert.Equal (new[] { "Ann", "P2" }, new[] { calc.GetPlayer1 ().playerName, calc.GetPlayer2 ().playerName });
		// The lane's turn label starts with the first player's name.
		Assert.Equal ("Ann", EngineHost.Label ("playerNameTurn"));
		// The other two lanes are also reached from SelectLocation.
		foreach (string lane in new[] { "Bowling", "BowlingSpace" }) {
			Load ("SelectLocation");
			EngineHost.Touch (lane);
			EngineHost.Wait (1.1f);
			Assert.Equal (lane, Application.loadedLevelName);
		}
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void SettingsPanelChoicesAreWhatTheLaneDoes ()
	{
		Open ("MainMenu");
		Manager m = M;
		EngineHost.Click ("SettingsButton");
		SettingsScript s = Panel<SettingsScript> ("Settings");
		// The four control toggles act as one choice: each click leaves exactly one of them on,
		// and the Manager's swipe and tilt flags follow it.
		EngineHost.Click ("bothButton");
		Assert.Equal (new[] { false, false, true, false }, On (s.noneButton, s.swipingButton, s.bothButton, s.tiltButton));
		Assert.True (m.isAllowedSwipe () && m.isAllowedTilt ());
		EngineHost.Click ("tiltButton");
		Assert.Equal (new[] { false, false, false, true }, On (s.noneButton, s.swipingButton, s.bothButton, s.tiltButton));
		Assert.True (!m.isAllowedSwipe () && m.isAllowedTilt ());
		Assert.True (m.GetComponent<AudioSource> ().isPlaying, "the music starts with the game");
		EngineHost.Click ("musicButton");
		Assert.False (m.GetComponent<AudioSource> ().isPlaying, "the music stops with its toggle");
		EngineHost.Click ("soundFXButton");
		// Turning camera follow off sets the Manager's camera mode to Static.
		EngineHost.Click ("cameraFollowButton");
		Assert.False (m.MusicOn () || m.SoundFxOn ());
		Assert.Equal (Manager.DestCameraMode.Static, m.GetDestCameraMode ());
		EngineHost.Click ("backButton");

		Load ("BowlingFun");
		EngineHost.Wait (1.5f);
		BowlingScript_fun lane = Panel<BowlingScript_fun> ("BowlingFun");
		// Game.Throw must report a throw. Half a second later the lane's AudioSource is still
		// silent because sound effects are off, and the music stays off after the scene load.
		Assert.True (Game.Throw ());
		EngineHost.Wait (0.5f);
		Assert.False (lane.GetComponent<AudioSource> ().isPlaying, "no rolling sound with sound off");
		Assert.False (m.GetComponent<AudioSource> ().isPlaying);
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void ShopGoesToTheStoreWhichAnswersUnpaid ()
	{
		Open ("MainMenu");
		EngineHost.Click ("ShopButton");
		// Each store button must exist and take the click.
		foreach (string b in new[] { "buyMultiPlayerButton", "buyRemoveAdsButton", "restorePurchasesButton" })
			Assert.True (EngineHost.Click (b));
		// The store in these tests answers unpaid, so nothing is owned and ads are still allowed.
		Assert.False (StoreService.IsOwned ("multiplayer") || StoreService.IsOwned ("remove_ads"));
		Assert.True (M.CanShowAds ());
		EngineHost.Click ("backButton");
		Assert.False (Shown ("Shop"));
		Assert.Empty (EngineHost.Exceptions);
	}

	[Fact]
	public void ARestartOverTheSamePrefsShowsWhatTheFirstRunChose ()
	{
		Open ("MainMenu");
		EngineHost.Click ("PlayButton");
		EngineHost.Click ("vsCPUButton");
		EngineHost.Click ("CPUchallengingButton");
		EngineHost.Click ("threePlayerButton");
		EngineHost.Submit ("player1Input", "Ann");
		EngineHost.Submit ("player2Input", "Bo");
		EngineHost.Submit ("player3Input", "Cy");
		EngineHost.Click ("backButton");
		EngineHost.Click ("SettingsButton");
		foreach (string b in new[] { "noneButton", "musicButton", "soundFXButton", "cameraFollowButton", "backButton" })
			EngineHost.Click (b);
		Load ("InfoScreen");
		EngineHost.Touch ("LandscapeLeft");
		EngineHost.Wait (0.6f);
		Load ("BowlingFun");
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("selectBallButton");
		EngineHost.Click ("ball_skin_3");
		Assert.Empty (EngineHost.Exceptions);

		Open ("MainMenu", keepPrefs: true);
		// The CPU level chosen before the player count still reads back as Challenging.
		Assert.Equal (Manager.CPUMode.Challenging, M.getCPUMode ());
		EngineHost.Click ("PlayButton");
		Assert.True (Panel<GameModeScript> ("GameMode").markThreePlayer.activeSelf);
		// The names come back as the input labels, and the fourth input stays hidden for three
		// players.
		Assert.Equal (new[] { "Ann", "Bo", "Cy" }, new[] { EngineHost.Label ("player1Input"), EngineHost.Label ("player2Input"), EngineHost.Label ("player3Input") });
		Assert.False (Shown ("player4Input"));
		EngineHost.Click ("backButton");
		EngineHost.Click ("SettingsButton");
		SettingsScript s = Panel<SettingsScript> ("Settings");
		// After the restart only the none toggle is on, matching the buttons clicked in the first
		// run.
		Assert.Equal (new[] { true, false, false, false, false, false, false }, On (s.noneButton, s.swipingButton, s.bothButton, s.tiltButton, s.musicButton, s.soundFXButton, s.cameraFollowButton));
		Load ("InfoScreen");
		// InfoScreen shows the buttons for music off, sound off and the right landscape
		// orientation.
		Assert.True (Shown ("MusicOff") && Shown ("SoundOff") && Shown ("LandscapeRight"));
		Load ("BowlingFun");
		EngineHost.Click ("pauseButton");
		EngineHost.Click ("selectBallButton");
		// The ball skin checkmarks are read from each PinSelectionScript after the restart.
		Assert.False (GameObject.Find ("ball_skin_3").GetComponent<PinSelectionScript> ().checkMark.activeSelf);
		Assert.True (GameObject.Find ("ball_skin_2").GetComponent<PinSelectionScript> ().checkMark.activeSelf);
		Assert.Empty (EngineHost.Exceptions);
	}
}
