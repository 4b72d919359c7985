/*
 * Drives the flying car's DriveMe script through rounds of the Main scene. Play starts a round and
 * caches the player car's components. Each test then presses the rotor button or sets the body's
 * velocity or the stick's JoyObject offset, runs frames with Step, and reads back the flight
 * flags, PlayerPrefs and the transform. Collisions arrive by SendMessage with hand-built Collision
 * objects.
 */
using UnityEngine;
using Xunit;

public class DriveMeTest : EngineTest {
	DriveMe drive;
	Rigidbody body;
	RCCCarControllerV2 controller;
	Collider carCollider;
	GameObject city = new GameObject ("City") { tag = "CITY" };

	/// <summary>
	/// Mode 2 is the timed round and 1 the free one, and calling Play again reloads Main.
	/// </summary>
	void Play (int mode = 2) {
		Round (mode);
		drive = Car.GetComponent<DriveMe> ();
		body = Car.GetComponent<Rigidbody> ();
		controller = Car.GetComponent<RCCCarControllerV2> ();
		carCollider = Car.AddComponent<Collider> ();
	}

	/// <summary>Rotors out, then 45 km/h on the ground, and 3 s on to full flight.</summary>
	void TakeOff () {
		drive.PlaneTakeClick ();
		body.velocity = new Vector3 (0, 0, 12.5f);
		// At 0.1 s each, 32 frames at 12.5 m/s (45 km/h) run 3.2 s, past the 3 s after which
		// DestroyFan is set, so the car ends in full flight.
		Step (32);
	}

	void Hit (GameObject other) {
		// The one contact's thisCollider is the collider Play added, so the message reads as a hit
		// on the car.
		Collision collision = new Collision { gameObject = other, contacts = new[] { new ContactPoint { thisCollider = carCollider } } };
		Car.SendMessage ("OnCollisionEnter", collision);
	}

	[Fact]
	public void StartShowsTheArrowOnlyInTimedModeAndStopsTheEffects () {
		Play (1);
		Assert.False (drive.goArrow.activeSelf);
		Play (2);
		Assert.True (drive.goArrow.activeSelf);
		Assert.False (drive.booster [0].isPlaying || drive.Smoke [0].isPlaying);
		Assert.False (drive.joystick.activeSelf);
	}

	[Fact]
	public void RotorButtonUnfoldsAndFoldsTheRotors () {
		Play ();
		Animation rotors = Car.GetComponent<Animation> ();
		drive.PlaneTakeClick ();
		Assert.Equal (1, PlayerPrefs.GetInt ("plane"));
		Assert.Same (drive.planegreen, drive.planeimg.texture);
		Assert.True (rotors.IsPlaying ("Take 001"));
		Assert.Equal (1, rotors ["Take 001"].speed);
		Assert.True (drive.booster [0].isPlaying);
		// DestroyFan is still false 2.9 s after the click and true by 3.1 s.
		Step (29);
		Assert.False (drive.DestroyFan);
		Step (2);
		Assert.True (drive.DestroyFan);

		// Flight state is set by hand here so the second click can be seen undoing it.
		body.useGravity = false;
		controller.isDrive = controller.isSteerControl = false;
		drive.PlaneTakeClick ();
		Assert.Equal (0, PlayerPrefs.GetInt ("plane"));
		Assert.Same (drive.planered, drive.planeimg.texture);
		Assert.Equal (-1, rotors ["Take 001"].speed);
		Assert.True (body.useGravity);
		Assert.False (drive.booster [0].isPlaying || drive.DestroyFan || drive.IsFlyCar);
		Assert.True (controller.isDrive && controller.isSteerControl);
		Assert.False (drive.joystick.activeSelf);
	}

	[Fact]
	public void TakesOffAtFortyFiveKilometresAnHourWithTheRotorsOut () {
		Play ();
		drive.JoyObject.localPosition = new Vector3 (0.5f, 0, 0);
		body.velocity = new Vector3 (0, 0, 20);
		Step (1);
		Assert.Equal (10, drive.currentsteer);
		Assert.False (drive.IsFlyCar);

		drive.PlaneTakeClick ();
		// 12 m/s is 43.2 km/h, under the take-off speed, while 12.5 m/s is exactly 45 km/h and
		// lifts off.
		body.velocity = new Vector3 (0, 0, 12);
		Step (1);
		Assert.False (drive.IsFlyCar);
		body.velocity = new Vector3 (0, 0, 12.5f);
		Step (1);
		Assert.True (drive.IsFlyCar);
		Assert.False (body.useGravity);
		Assert.False (controller.isDrive || controller.isSteerControl);
		Assert.True (drive.joystick.activeSelf);
	}

	[Fact]
	public void FlightMovesAlongTheFacingTurnsWithTheStickAndLevelsOut () {
		Play ();
		TakeOff ();
		Vector3 start = Car.transform.position;
		Car.transform.rotation = Quaternion.Euler (0, 90, 0);
		Step (1, 1);
		Assert.True (Car.transform.position.x - start.x > 3);
		Assert.Equal (start.z, Car.transform.position.z, 3);
		Step (300);
		start = Car.transform.position;
		Step (1, 1);
		// After 30 s more, flight speed has settled at 25 units per second.
		Assert.Equal (25, Car.transform.position.x - start.x, 0);

		drive.JoyObject.localPosition = new Vector3 (10, 3, 0);
		Step (1);
		// A stick offset of (10, 3) turns yaw from 90 to 95 and tips roll to 355 and pitch to 359
		// within one frame.
		Assert.Equal (new Vector3 (359, 95, 355).ToString (), Car.transform.eulerAngles.ToString ());

		drive.JoyObject.localPosition = new Vector3 ();
		Step (1, 0.5f);
		Assert.InRange (Car.transform.eulerAngles.z, 357.4f, 357.6f);
		Car.transform.position = new Vector3 (0, 250, 0);
		Step (1);
		// Height is capped, so a car placed at 250 is put back to 200 in the next frame.
		Assert.Equal (200, Car.transform.position.y);
	}

	[Fact]
	public void TouchingTheCityInFullFlightLands () {
		Play ();
		drive.PlaneTakeClick ();
		body.velocity = new Vector3 (0, 0, 12.5f);
		Step (2);
		// Only 0.2 s after the click the car is not in full flight yet, so a city hit leaves it
		// flying.
		Hit (city);
		Assert.True (drive.IsFlyCar);
		Step (30);
		Hit (new GameObject ("Road") { tag = "Road" });
		Assert.False (drive.IsFlyCar);
		Assert.Equal (0, PlayerPrefs.GetInt ("plane"));
		Assert.Same (drive.planered, drive.planeimg.texture);
		Assert.True (controller.isDrive && controller.isSteerControl);

		TakeOff ();
		// Entering the city as a trigger lands the car too, but plane stays 1, so the rotors stay
		// out.
		Car.SendMessage ("OnTriggerEnter", city.AddComponent<Collider> ());
		Assert.False (drive.IsFlyCar);
		Assert.Equal (1, PlayerPrefs.GetInt ("plane"));
		Assert.True (controller.isDrive && controller.isSteerControl);
		Assert.False (drive.joystick.activeSelf);
	}

	[Fact]
	public void FourthFastCityHitBlowsUpTheCar () {
		Play ();
		GameObject car = Car;
		body.velocity = new Vector3 (0, 0, 5);
		Step (1);
		// 5 m/s is 18 km/h, too slow to count, while 8.4 m/s is about 30 km/h and pops a tyre.
		Hit (city);
		Assert.False (GameObject.Find ("TirePop"));
		body.velocity = new Vector3 (0, 0, 8.4f);
		Step (1);
		Hit (city);
		Assert.True (GameObject.Find ("TirePop"));
		Step (51);
		Assert.False (GameObject.Find ("TirePop"));
		// The second fast hit shows nothing, the third starts the smoke and the fourth blasts and
		// hides the car.
		Hit (city);
		Assert.False (drive.Smoke [0].isPlaying);
		Hit (city);
		Assert.True (drive.Smoke [0].isPlaying);
		Hit (city);
		Assert.True (GameObject.Find (car.name + "Blast"));
		Assert.True (GameObject.Find ("Bomb_Blast"));
		Assert.False (car.activeSelf);
		Assert.False (drive.joystick.activeSelf);
		Assert.False (GameObject.Find ("Arow_1").GetComponent<LookAtArrow> ().Flag);
	}

	[Fact]
	public void CheckPointAdvancesTheRoundAndRestartLoadsMain () {
		PlayArea area = Round (2);
		ReachCheckPoint ();
		Assert.Equal (1, area.currentObj);
		Car.GetComponent<DriveMe> ().RestartClick ();
		Assert.Equal ("Main", Application.loadedLevelName);
	}
}
