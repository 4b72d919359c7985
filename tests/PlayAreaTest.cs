/*
 * Tests the Main round's PlayArea: the clock, the check points, the stars, stored progress, and
 * the time-up, crash and pause screens with their canvases and buttons. Each test starts a round
 * with Round and moves it on with ReachCheckPoint or long Step frames. It then reads the canvases,
 * PlayerPrefs, the controller's steering flag and the arrow's Flag. Ads are checked as the lines
 * Printed catches.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayAreaTest : EngineTest {
	static LookAtArrow Arrow { get { return GameObject.Find ("Arow_1").GetComponent<LookAtArrow> (); } }
	static RCCCarControllerV2 Controller { get { return Car.GetComponent<RCCCarControllerV2> (); } }
	/// <summary>
	/// Counts the star images that have a sprite set, from 0 to 3.
	/// </summary>
	static int Stars (PlayArea area) { return new[] { area.Star1, area.star2, area.star3 }.Count (s => s.sprite); }

	[Fact]
	public void TimedRoundIsWonThroughItsCheckPoints () {
		// The scale is set below 1 first to show that starting a round puts it back to 1.
		Time.timeScale = 0.5f;
		PlayArea area = null;
		Assert.Contains ("Ad: banner hidden", Printed (() => area = Round (2)));
		Assert.Equal (1, Time.timeScale);
		Assert.All (GameObject.FindGameObjectsWithTag ("Mesh"), m => Assert.Contains (m.GetComponent<MeshFilter> ().mesh, area.coinMesh));
		// Level 1 has 300 s, and Round's two 0.1 s frames leave 299.8 s, which shows as 04 : 59.
		Assert.Equal ("04 : 59", area.timeText.text);
		// Only the first two of the three points are active, and only the first is tagged
		// CheckPoint.
		Assert.Equal (new[] { true, true, false }, area.levelPoint.Select (p => p.gameObject.activeSelf));
		Assert.Equal ("CheckPoint", area.levelPoint [0].tag);
		Assert.Equal ("Untagged", area.levelPoint [1].tag);

		ReachCheckPoint ();
		Assert.Equal (new[] { false, true, true }, area.levelPoint.Select (p => p.gameObject.activeSelf));
		Assert.Equal ("CheckPoint", area.levelPoint [1].tag);
		ReachCheckPoint ();
		// The third check point wins the round, showing the completion canvas and an interstitial.
		Assert.Contains ("Ad: interstitial", Printed (ReachCheckPoint));
		Assert.True (area.CompleteCan.enabled);
		Assert.False (Controller.isSteerControl);
		Assert.False (Arrow.Flag);
		Assert.Equal (3, Stars (area));
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.True (area.PlayAreaCan.enabled);
		Step (11);
		Assert.False (area.PlayAreaCan.enabled);
	}

	[Fact]
	public void StarsFollowTheTimeLeftAndProgressOnlyMovesForward () {
		PlayArea area = Round (2);
		// Spending 280 s leaves 19.8 s and two stars, while 285 s below leaves 14.8 s and one
		// star.
		Step (1, 280);
		for (int i = 0; i < 3; i++)
			ReachCheckPoint ();
		Assert.Equal (2, Stars (area));

		PlayerPrefs.SetInt ("unlockLevel", 4);
		area = Round (2);
		Step (1, 285);
		// A point tagged Parking keeps its tag when it becomes the current point, where the others
		// get CheckPoint.
		area.levelPoint [1].gameObject.tag = "Parking";
		area.EnableDisable ();
		Assert.Equal ("Parking", area.levelPoint [1].tag);
		area.EnableDisable ();
		area.EnableDisable ();
		Assert.Equal (1, Stars (area));
		// With progress already at 4, winning level 1 moves neither unlockLevel nor Level.
		Assert.Equal (4, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		area.RestartLevelCompletClick ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void TimeRunningOutShowsTheTimeUpScreenOnce () {
		PlayArea area = Round (2, 20);
		// Level 20 has 500 s, so one 500 s frame runs it out.
		Assert.Equal ("08 : 19", area.timeText.text);
		Assert.Contains ("Ad: interstitial", Printed (() => Step (1, 500)));
		Assert.True (area.TimesUpCan.enabled);
		Assert.False (Arrow.Flag);
		Assert.False (Controller.isSteerControl);
		// Later frames print no further ad, so the time-up screen fires only once.
		Assert.DoesNotContain ("Ad", Printed (() => Step (12)));
		Assert.False (area.PlayAreaCan.enabled);
		Assert.False (area.CompleteCan.enabled);
	}

	[Fact]
	public void FreeRoundCountsUpWithNoLimit () {
		PlayArea area = Round (1);
		Assert.NotNull (GameObject.Find ("FreeModeLevel"));
		Assert.All (GameObject.FindGameObjectsWithTag ("Mesh"), m => Assert.NotNull (m.GetComponent<MeshFilter> ().mesh));
		Step (1, 125.5f);
		// Free mode counts up, so 0.2 s plus 125.5 s shows 02 : 05.
		Assert.Equal ("02 : 05", area.timeText.text);
		Step (1, 1000);
		Assert.False (area.TimesUpCan.enabled);
	}

	[Fact]
	public void ArrowPointsAtTheActiveCheckPointUntilTheCrash () {
		PlayArea area = Round (2);
		Transform arrow = Arrow.transform;
		arrow.parent.position = new Vector3 (-50, 0, 0);
		Step (1);
		Assert.Equal (45, arrow.eulerAngles.y, 2);
		ReachCheckPoint ();
		Step (1);
		Assert.Equal (26.57f, arrow.eulerAngles.y, 2);

		// After the crash the arrow stops turning, even when the next check point is reached.
		area.gameCrashClick ();
		ReachCheckPoint ();
		Step (1);
		Assert.Equal (26.57f, arrow.eulerAngles.y, 2);
	}

	[Fact]
	public void CrashScreenComesTwoSecondsAfterTheCrash () {
		PlayArea area = Round (2);
		Assert.Contains ("Ad: interstitial", Printed (area.gameCrashClick));
		Assert.False (Controller.isSteerControl);
		Assert.False (Arrow.Flag);
		Step (19);
		Assert.False (area.CrashCan.enabled);
		// The crash canvas is still off at 1.9 s and on at 2.1 s.
		Step (2);
		Assert.True (area.CrashCan.enabled);
		Assert.False (area.PlayAreaCan.enabled);
		Assert.True (area.CrashAnimation.IsPlaying ("CrashAnim"));
	}

	[Fact]
	public void PauseStopsTimeAfterItsAnimationAndResumeRestartsIt () {
		PlayArea area = Round (2);
		Assert.Contains ("Ad: banner", Printed (area.PauseClick));
		Assert.True (area.PauseCan.enabled);
		Assert.False (Controller.isSteerControl);
		// Time stops only after 1.2 s of pause animation, and the clock then stays frozen.
		Step (12);
		Assert.Equal (0, Time.timeScale);
		Assert.False (area.PlayAreaCan.enabled);
		string clock = area.timeText.text;
		Step (20, 1);
		Assert.Equal (clock, area.timeText.text);

		area.ResumeClick ();
		Assert.Equal (1, Time.timeScale);
		Assert.True (area.PlayAreaCan.enabled);
		Assert.True (Controller.isSteerControl);

		area.PauseClick ();
		// Resuming 0.5 s into the pause animation cancels the stop, so time keeps running.
		Step (5);
		area.ResumeClick ();
		Step (20);
		Assert.Equal (1, Time.timeScale);
		Assert.True (area.PlayAreaCan.enabled);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesAndCallTheAdScript () {
		PlayArea area = Round (2, 3);
		BGSound sound = GameObject.Find ("Sound").GetComponent<BGSound> ();
		PlayerPrefs.SetInt ("Flying_Game_Sound", 1);
		Assert.Contains ("Ad: more games page", Printed (area.BT_More_Games_Click));
		Assert.True (sound.BTSound.isPlaying);
		Assert.Contains ("Ad: rate-us page", Printed (area.BT_RateUs_Click));
		Assert.Equal (10, PlayerPrefs.GetInt ("RateUs"));
		area.planeClick ();
		Assert.Equal (1, PlayerPrefs.GetInt ("plane"));

		area.RestartLevelCompletClick ();
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.Equal ("Loading", Application.loadedLevelName);
		Round (2).NextClick ();
		Assert.Equal ("Loading", Application.loadedLevelName);
		Round (2).RestartClick ();
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.Contains ("Ad: interstitial", Printed (Round (2).HomeClick));
		Assert.Equal ("Splash", Application.loadedLevelName);
	}
}
