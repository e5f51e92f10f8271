// Manager keeps its settings in PlayerPrefs, and asks the store whether ads are bought off.
using UnityEngine;
using Xunit;

public class ManagerTests
{
	/// <summary>
	/// Sets every persisted setting on one manager, then builds a second manager over the same
	/// PlayerPrefs and reads each value back from it. A setting that is changed but never written,
	/// or that is read under another key, fails here.
	/// </summary>
	[Fact]
	public void SettingsSurviveANewManagerOverTheSamePrefs ()
	{
		Manager m = Game.NewManager ();
		m.SetMusic (false);
		m.SetSoundFx (false);
		m.SetAllowedTilt (true);
		m.SetAllowedSwipe (false);
		m.SetDestCameraMode (Manager.DestCameraMode.Static);
		m.setCPUMode (Manager.CPUMode.HardToWin);
		m.SetScreenOrienation (ScreenOrientation.Portrait);
		m.GetScoreCalc ().SetPlayerMode (ScoreCalc.PlayerMode.ThreePlayerMode);
		m.GetScoreCalc ().SetPlayer1Name ("Ann");
		m.GetScoreCalc ().SetPlayer3Name ("Cy");
		PlayerPrefs.SetInt ("BallMat2", 0); // as PinSelectionScript turns a skin off
		for (int i = 0; i < 10; i++)
			PlayerPrefs.SetInt ("PinMat" + i, 0);
		m.CheckPinSelection ();             // none left on: the first comes back on
		m.SaveBowlingScore (187);
		// The lower second score must not replace the first, so the highest score for the current
		// level stays 187.
		m.SaveBowlingScore (120);

		Manager n = Game.NewManager (keepPrefs: true);
		Assert.NotSame (m, n);
		Assert.False (n.MusicOn ());
		Assert.False (n.SoundFxOn ());
		Assert.True (n.isAllowedTilt ());
		Assert.False (n.isAllowedSwipe ());
		Assert.Equal (Manager.DestCameraMode.Static, n.GetDestCameraMode ());
		Assert.Equal (Manager.CPUMode.HardToWin, n.getCPUMode ());
		Assert.Equal (ScreenOrientation.Portrait, n.GetScreenOrientation ());
		ScoreCalc calc = n.GetScoreCalc ();
		Assert.Equal (ScoreCalc.PlayerMode.ThreePlayerMode, calc.GetPlayerMode ());
		Assert.Equal (new[] { "Ann", "Player 2", "Cy", "Player 4" }, new[] { calc.GetPlayer1Name (), calc.GetPlayer2Name (), calc.GetPlayer3Name (), calc.GetPlayer4Name () });
		int[] balls = new int[10], pins = new int[10];
		n.GetBallMatIds (balls);
		n.GetPinMatIds (pins);
		// Only index 2 is off, the one set to 0 above. The nine ball skins never written read back
		// as 1.
		Assert.Equal (new[] { 1, 1, 0, 1, 1, 1, 1, 1, 1, 1 }, balls);
		Assert.Equal (new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, pins);
		Assert.Equal (187, n.GetHighestScoreCurrentLevel ());
	}

	[Fact]
	public void OwningRemoveAdsTurnsTheAdsOff ()
	{
		Manager m = Game.NewManager ();
		// StoreService's owned flag outlasts this test, so finally resets it even when the assert
		// fails. The shop test expects remove_ads unowned.
		try {
			StoreService.SetOwnedForTest ("remove_ads", true);
			Assert.False (m.CanShowAds ());
		} finally {
			StoreService.SetOwnedForTest ("remove_ads", false);
		}
	}
}
