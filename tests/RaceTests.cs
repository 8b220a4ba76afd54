/*
 * Tests load the race scene, press named buttons, advance time with Engine.Run, and then check
 * what is printed on screen, the save data and the captured log. They cover the season set and
 * skybox, camera states, the graded launch, gear shifts and their effect on top speed, nitro, the
 * clock, pause and the target panel. Each test relies on SceneTest to reset the engine and the
 * save folder and to start in season 1 in the gameplay state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest {

	/// <summary>
	/// Reads the player boat's transform on every access, so positions reflect the scene after the
	/// latest Engine.Run.
	/// </summary>
	static Transform Boat { get { return PlayerBoatHandler.Instance.transform; } }

	[Fact]
	public void CurrentSeasonGetsItsSetAndSkyboxAndTheGamePageIsReported () {
		// Overrides the season 1 that SceneTest sets, and must do so before Scene.Load.
		GlobalVariables.CurrentSeason = 2;
		Scene s = Scene.Load ("race");
		Assert.True (s.Find ("Season2Set").activeSelf);
		Assert.False (s.Find ("Season1Set").activeSelf);
		Assert.False (s.Find ("Season3Set").activeSelf);
		Assert.Equal ("Season2Sky", RenderSettings.skybox.name);
		Assert.Contains ("Analytics: reached Game_Page", Log);
	}

	[Fact]
	public void CameraTakesTheAngleAndFiltersOfEachStateAndFollowsTheBoat () {
		Scene s = Scene.Load ("race");
		CameraController camera = CameraController.Instance;
		// Before the launch the camera sits 12 units behind the boat. Once racing it follows 10
		// behind. Both checks use three-decimal precision.
		Assert.Equal (Boat.position.z - 12, camera.transform.position.z, 3);
		Assert.False (camera.GetComponent<CameraFilterPack_Blur_Bloom> ().enabled);
		Launch (s);
		Engine.Run (1);
		Assert.True (camera.GetComponent<CameraFilterPack_Blur_Bloom> ().enabled);
		Assert.True (Boat.position.z > 10);
		Assert.Equal (Boat.position.z - 10, camera.transform.position.z, 3);
		camera.SetCameraAngle (CAMERA_State.LevelComplete);
		Assert.False (camera.GetComponent<CameraFilterPack_Blur_Bloom> ().enabled);
		Assert.True (camera.GetComponent<CameraFilterPack_TV_80> ().enabled);
		camera.SetCameraAngle (CAMERA_State.LevelFail);
		Assert.True (camera.GetComponent<CameraFilterPack_TV_Old_Movie> ().enabled);
	}

	[Fact]
	public void LaunchIsGradedTwoSecondsAfterThePressAndStartsTheRace () {
		Scene s = Scene.Load ("race");
		Assert.Contains ("Help1", Screen (s));
		s.Press ("Accelerate");
		Assert.Contains ("Countdown: 1", Screen (s));
		Assert.DoesNotContain ("Help1", Screen (s));
		// Mirrors Launch, but splits the last 0.6 s so the state can be checked just before
		// grading.
		Engine.Run (1.43f);
		s.Release ("Accelerate");
		Engine.Run (0.5f);
		// At 1.93 s after the press the launch has not been graded yet. The next 0.1 s crosses the
		// two-second mark.
		Assert.False (GamePlayController.Instance.isAcclOff);
		Engine.Run (0.1f);
		string[] screen = Screen (s);
		Assert.Contains ("PERFECT", Log);
		Assert.Contains ("GearText: 1", screen);
		Assert.Contains ("TimeText: 01:28", screen);
		Assert.Contains ("SpeedText: " + Mathf.Round (PlayerBoatHandler.Instance.Boatspeed), screen);
		Assert.True (PlayerBoatHandler.Instance.Boatspeed > 0);
		Assert.DoesNotContain ("Accelerate [on]", screen);
		Assert.Contains ("Help2", screen);
		Assert.Equal ("Race", s.Find ("Boy").GetComponent<Animator> ().stateName);
		Engine.Run (1);
		Assert.True (Boat.position.z > 0);
		Assert.True (AIBoatHandler.Instance.transform.position.z > 0);
	}

	[Fact]
	public void GearButtonShiftsAfterTheLaunchUpToFourthGear () {
		Scene s = Scene.Load ("race");
		// Press returns false here because the gear button does not respond before the launch.
		Assert.False (s.Press ("Gear"));
		Launch (s);
		Engine.Run (3);
		Assert.True (s.Press ("Gear"));
		Assert.Equal (1, GamePlayController.Instance.gearNumber);
		// The first shift, three seconds after the launch, moves gearNumber from 0 to 1 and is
		// graded Early.
		Assert.Contains ("ShiftStatus = Early", Screen (s));
		Assert.DoesNotContain ("Help2", Screen (s));
		// Four more presses would reach gear 5, but gearNumber stays at 4.
		for (int i = 0; i < 4; i++) {
			s.Press ("Gear");
		}
		Assert.Equal (4, GamePlayController.Instance.gearNumber);
	}

	/// <summary>
	/// Returns how far CheckStatus moved speedValueMax, which is the reward or penalty for shifting
	/// at pointer value val in that gear.
	/// </summary>
	static float MaxChange (float val, int gear) {
		float before = PlayerBoatHandler.Instance.speedValueMax;
		GamePlayController.Instance.CheckStatus (val, gear);
		return PlayerBoatHandler.Instance.speedValueMax - before;
	}

	[Theory]
	[InlineData (0, 0.46f, 0.54f, 9, -4, -6)]
	[InlineData (1, 0.47f, 0.56f, 8, -6, -4)]
	[InlineData (2, 0.53f, 0.6f, 7, -3, -4)]
	[InlineData (3, 0.62f, 0.7f, 6, -3, -3)]
	[InlineData (4, 0.7f, 0.78f, 6, -2, -4)]
	public void CheckStatusGradesEachGearByItsWindow (int gear, float low, float high, int perfect, int late, int early) {
		Scene.Load ("race");
		Assert.Equal (perfect, MaxChange (high, gear), 3);
		Assert.Equal (100, GameManager.Instance.CoinsCollected);
		Assert.Equal (1, Data.perfectShiftCount);
		Assert.Equal (late, MaxChange (high + 0.001f, gear), 3);
		Assert.Equal (early, MaxChange (low - 0.001f, gear), 3);
		Assert.Equal (100, GameManager.Instance.CoinsCollected);
		Assert.Equal (1, Data.perfectShiftCount);
	}

	[Fact]
	public void AfterTheWinAShiftInTheWindowBringsNeitherRewardNorPenalty () {
		Scene.Load ("race");
		// In the win state, a shift at 0.5 in gear 0, inside its window, changes nothing.
		GameStates.currentState = GAME_STATE.LEVEL_WIN;
		Assert.Equal (0, MaxChange (0.5f, 0), 3);
		Assert.Equal (0, GameManager.Instance.CoinsCollected);
		Assert.Equal (0, Data.perfectShiftCount);
	}

	[Theory]
	[InlineData (49, true)]
	[InlineData (48, false)]
	public void FiftiethSavedPerfectShiftReportsTheShiftingExpert (int saved, bool reported) {
		Scene.Load ("race");
		// With 49 saved, one perfect shift makes 50 and reports 100. With 48 it makes 49, and
		// TryGetValue leaves progress at its default 0.
		Data.perfectShiftCount = saved;
		GamePlayController.Instance.CheckStatus (0.5f, 0);
		GooglePlayGamesHandler.Instance.Progress.TryGetValue (GPGSIds.achievement_the_shifting_expert, out double progress);
		Assert.Equal (reported ? 100 : 0, progress);
	}

	[Fact]
	public void NitroAddsTheFillTimesTenForFiveSeconds () {
		Scene s = Scene.Load ("race");
		Launch (s);
		Engine.Run (10);
		Image fill = s.Find ("BoostFill").GetComponent<Image> ();
		// The boost is the meter fill times ten. By ten seconds into the race the meter is more
		// than half full, so the boost exceeds 5.
		float boost = fill.fillAmount * 10, before = PlayerBoatHandler.Instance.changeVal;
		Assert.True (boost > 5);
		s.Press ("Nitro");
		Assert.Equal (before + boost, PlayerBoatHandler.Instance.changeVal, 3);
		Assert.Contains ("NitroEffect", Screen (s));
		Assert.False (Data.HelpPref);
		Assert.True (s.Press ("Nitro"));  // again on the empty meter: adds nothing, and the first boost still ends
		// The boost still applies at 4.9 s and is gone by 5.1 s.
		Engine.Run (4.9f);
		Assert.Equal (before + boost, PlayerBoatHandler.Instance.changeVal, 3);
		Engine.Run (0.2f);
		Assert.Equal (before, PlayerBoatHandler.Instance.changeVal, 3);
		Assert.DoesNotContain ("NitroEffect", Screen (s));
		Assert.Equal (0, fill.fillAmount);
	}

	[Theory]
	[InlineData (15.2f, "TimeText: 01:15")]
	[InlineData (95.5f, "TimeText: 00:05")]
	public void TimeTextCountsFromTheFirstPress (float seconds, string shown) {
		Scene s = Scene.Load ("race");
		s.Press ("Accelerate");
		Engine.Run (seconds);
		Assert.Contains (shown, Screen (s));
	}

	[Fact]
	public void PauseStopsTheClockAndTheBoatUntilResume () {
		Scene s = Scene.Load ("race");
		Launch (s);
		s.Press ("Pause");
		// One frame lets the pause take effect before the clock text and boat position are
		// captured.
		Engine.Run (Engine.FrameTime);
		Assert.Contains ("Resume [on]", Screen (s));
		string time = Screen (s).First (l => l.StartsWith ("TimeText"));
		float z = Boat.position.z;
		Engine.Run (2);
		Assert.Contains (time, Screen (s));
		Assert.Equal (z, Boat.position.z);
		s.Press ("Resume");
		Engine.Run (1);
		Assert.DoesNotContain (time, Screen (s));
		Assert.True (Boat.position.z > z);
		Assert.DoesNotContain ("Resume [on]", Screen (s));
	}

	[Fact]
	public void TargetPanelOpensOneAndAHalfSecondsIn () {
		Scene s = Scene.Load ("race");
		// The panel is absent at 1.4 s and shown at 1.6 s.
		Engine.Run (1.4f);
		Assert.DoesNotContain ("TargetPanel", Screen (s));
		Engine.Run (0.2f);
		Assert.Contains ("TargetPanel", Screen (s));
	}
}
