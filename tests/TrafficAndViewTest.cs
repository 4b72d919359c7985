/*
 * Tests the traffic and view scripts on their own: AI cars built around a three-waypoint path,
 * blast pieces and bombs, the chase camera in a Main round, button scaling to a parent, and the
 * path gizmo. AICar builds a car with a body, four wheel colliders, a path and a start transform.
 * The tests then place the car, run frames and read the wheel torques, steering, currentObj and
 * positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AICarDrivingTest : EngineTest {
	static AICarDriving AICar (string name = "car_1") {
		// The waypoints are placed in world space after parenting, so the group's own offset does
		// not move them.
		Transform group = new GameObject ("Path").transform;
		group.position = new Vector3 (-10, 0, 0);
		foreach (Vector3 point in new[] { new Vector3 (10, 0, 10), new Vector3 (10, 0, 40), new Vector3 (-10, 0, 40) }) {
			Transform waypoint = new GameObject ("Waypoint").transform;
			waypoint.parent = group;
			waypoint.position = point;
		}
		GameObject car = new GameObject (name);
		car.AddComponent<Rigidbody> ();
		AICarDriving ai = car.AddComponent<AICarDriving> ();
		ai.WC = Enumerable.Range (0, 4).Select (i => car.AddComponent<WheelCollider> ()).ToArray ();
		ai.PathGroup = group;
		// With distance at 5, a car 3 units from its waypoint moves on to the next one.
		ai.distance = 5;
		ai.TopSpeed = 50;
		ai.myoldPostionRotation = new GameObject ("Start").transform;
		ai.myoldPostionRotation.position = new Vector3 (0, 0, -20);
		return ai;
	}

	[Fact]
	public void SteersToEachChildOfThePathInTurnAndDrivesBelowTopSpeed () {
		AICarDriving ai = AICar ();
		ai.transform.position = new Vector3 (0, 3, 0);
		Step (1);
		// From (0, 3, 0) the first waypoint lies 45° to the right, which gives a steer angle of
		// 35.36, with motor 20 and no brake.
		Assert.Equal (35.36f, ai.WC [1].steerAngle, 2);
		Assert.All (ai.WC, w => Assert.Equal (20, w.motorTorque));
		Assert.All (ai.WC, w => Assert.Equal (0, w.brakeTorque));

		ai.transform.position = new Vector3 (10, 0, 7);
		Step (1);
		Assert.Equal (1, ai.currentObj);
		ai.transform.position = new Vector3 (-10, 0, 38);
		ai.currentObj = 2;
		Step (1);
		// Two units from the last waypoint, currentObj wraps back to 0.
		Assert.Equal (0, ai.currentObj);

		// 50 / 3.6 m/s is the 50 km/h top speed, where the car brakes lightly instead of driving.
		ai.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 50 / 3.6f);
		Step (1);
		Assert.All (ai.WC, w => Assert.Equal (-1, w.motorTorque));
		Assert.All (ai.WC, w => Assert.Equal (20, w.brakeTorque));
		ai.brakeCar ();
		Assert.All (ai.WC, w => Assert.Equal (0, w.motorTorque));
		Assert.All (ai.WC, w => Assert.Equal (90000, w.brakeTorque));
	}

	[Fact]
	public void ACarStuckForTenSecondsGoesBackToItsStart () {
		// Three cars start together: one with Reset off, one on its last waypoint, and one that is
		// moved after the first frame.
		AICarDriving stuck = AICar (), held = AICar (), moving = AICar ();
		held.Reset = false;
		stuck.currentObj = 2;
		Step (1);
		moving.transform.position = new Vector3 (0, 0, 1);
		Step (95);
		// 9.6 s without moving is not enough, but 10.2 s sends the stuck car back to its start at
		// z -20 and resets currentObj, while the held car stays put.
		Assert.Equal (0, stuck.transform.position.z);
		Step (6);
		Assert.Equal (-20, stuck.transform.position.z);
		Assert.Equal (0, stuck.currentObj);
		Assert.Equal (0, held.transform.position.z);
		Assert.Equal (1, moving.transform.position.z);
		Step (101);
		Assert.Equal (-20, moving.transform.position.z);
	}

	[Fact]
	public void ThirdHitFromThePlayerBlowsItUp () {
		AICarDriving ai = AICar ();
		Step (1);
		Collision fromWall = new Collision { gameObject = new GameObject ("Wall") };
		Collision fromPlayer = new Collision { gameObject = new GameObject ("Limo_1") { tag = "Player" } };
		for (int i = 0; i < 2; i++) {
			ai.gameObject.SendMessage ("OnCollisionEnter", fromPlayer);
			// Hits from objects not tagged Player do not count toward the three.
			ai.gameObject.SendMessage ("OnCollisionEnter", fromWall);
		}
		Assert.True (ai.gameObject);
		ai.gameObject.SendMessage ("OnCollisionEnter", fromPlayer);
		Assert.False (ai.gameObject);
		Assert.True (GameObject.Find ("car_1Blast"));
		Assert.True (GameObject.Find ("Bomb_Blast"));
	}
}

public class BlastTest : EngineTest {
	[Fact]
	public void BlastPieceIsThrownUpAndTheBombGoesAfterTwoSeconds () {
		GameObject piece = new GameObject ("Piece");
		piece.AddComponent<Rigidbody> ().mass = 2;
		piece.AddComponent<Blast> ();
		GameObject bomb = new GameObject ("Bomb");
		bomb.AddComponent<DestroyBom> ();
		Step (1);
		// The blast throws the piece of mass 2 upward at 4 m/s in the first frame.
		Assert.Equal (4, piece.GetComponent<Rigidbody> ().velocity.y);
		Step (19);
		Assert.True (bomb);
		Step (2);
		Assert.False (bomb);
	}
}

public class CamHandleTest : EngineTest {
	[Fact]
	public void ChasesTheCarPlacedForTheLevel () {
		Round (2, 3);
		Camera camera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		CamHandle chase = camera.GetComponent<CamHandle> ();
		Assert.Single (new[] { chase.c2, chase.c3, chase.c4 }, c => c.gameObject.activeSelf);
		Transform car = Car.transform;
		Assert.Same (chase.car, car);
		Assert.Equal (200, car.position.x);
		Assert.Equal (36, car.eulerAngles.y, 3);

		car.position = new Vector3 (200, 10, 0);
		Step (60);
		// After 6 s the camera sits 6.4 units behind the car along its 36° facing and 1.4 above
		// it.
		Vector3 behind = car.position - Quaternion.Euler (0, 36, 0) * Vector3.forward * 6.4f;
		Assert.Equal (behind.x, camera.transform.position.x, 2);
		Assert.Equal (11.4f, camera.transform.position.y, 2);
		Assert.Equal (36, camera.transform.eulerAngles.y, 2);

		car.GetComponent<Rigidbody> ().velocity = Quaternion.Euler (0, 36, 0) * Vector3.forward * -10;
		Step (60);
		// Reversing at 10 m/s swings the camera to yaw 176 and widens the field of view to 65.
		Assert.Equal (176, camera.transform.eulerAngles.y, 2);
		Assert.Equal (65, camera.fieldOfView, 3);
		car.GetComponent<DriveMe> ().IsFlyCar = true;
		Step (60);
		// Once the car flies, the camera goes back behind its facing at yaw 36.
		Assert.Equal (36, camera.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void FreeModePlacesTheCarAtOneOfTheFirstTwentySpots () {
		Round (1);
		CamHandle chase = GameObject.Find ("Main Camera").GetComponent<CamHandle> ();
		Assert.Contains (Car.transform.position.x, chase.levelCarPosition.Select (p => p.x));
	}
}

public class BTScaleTest : EngineTest {
	[Fact]
	public void ScalesByTheSmallerRatioToTheReferenceSize () {
		RectTransform parent = new GameObject ("Panel").AddComponent<RectTransform> ();
		RectTransform button = new GameObject ("Button").AddComponent<RectTransform> ();
		BTScale scale = button.gameObject.AddComponent<BTScale> ();
		scale.parentsize = parent;
		scale.realwidth = 100;
		scale.realheight = 50;
		parent.sizeDelta = new Vector2 (2064, 900);
		Step (1);
		// A 2064 by 900 parent scales the 100 by 50 button by 1.5, while a 1032 by 1200 parent
		// leaves it unscaled.
		Assert.Equal ((150f, 75f), (button.sizeDelta.x, button.sizeDelta.y));
		parent.sizeDelta = new Vector2 (1032, 1200);
		Step (1);
		Assert.Equal ((100f, 50f), (button.sizeDelta.x, button.sizeDelta.y));
	}
}

public class DrawGizmoTest : EngineTest {
	[Fact]
	public void DrawsThePathThroughTheChildrenOnly () {
		GameObject path = new GameObject ("Path");
		path.AddComponent<DrawGizmo> ();
		for (int i = 1; i <= 3; i++) {
			Transform point = new GameObject ("Point").transform;
			point.parent = path.transform;
			point.localPosition = new Vector3 (i, 0, 0);
		}
		string[] drawn = Printed (() => path.SendMessage ("OnDrawGizmos", null)).Trim ().Split ('\n');
		// Segments run from each child to the next with a sphere at each segment's end, and the
		// parent's own position is not drawn.
		Assert.Equal (new[] {
			"Gizmos line (1.00, 0.00, 0.00) (2.00, 0.00, 0.00)",
			"Gizmos sphere (2.00, 0.00, 0.00) 0.1",
			"Gizmos line (2.00, 0.00, 0.00) (3.00, 0.00, 0.00)",
			"Gizmos sphere (3.00, 0.00, 0.00) 0.1" }, drawn);
	}
}
