/*
 * Puts a flyer at (1, 50, 2) facing +x (yaw 90) with speed 10 and steps it, after which it must be
 * at x 11 with z unchanged. An untagged trigger leaves it there, while one tagged "Wall" returns
 * it to x 1 at height 50.
 */
using UnityEngine;
using Xunit;

public class AIFlyingTest : EngineTest {
	[Fact]
	public void FliesAlongItsFacingAndGoesBackAtAWall () {
		GameObject flyer = new GameObject ("Flyer");
		flyer.transform.position = new Vector3 (1, 50, 2);
		flyer.transform.rotation = Quaternion.Euler (0, 90, 0);
		flyer.AddComponent<AIFlying> ().speed = 10;

		Step (5, 0.2f);
		Assert.Equal (11, flyer.transform.position.x, 3);
		Assert.Equal (2, flyer.transform.position.z, 3);

		Collider other = new GameObject ("Cloud").AddComponent<Collider> ();
		flyer.SendMessage ("OnTriggerEnter", other);
		Assert.Equal (11, flyer.transform.position.x, 3);

		other.gameObject.tag = "Wall";
		flyer.SendMessage ("OnTriggerEnter", other);
		Assert.Equal (1, flyer.transform.position.x, 3);
		Assert.Equal (50, flyer.transform.position.y, 3);
	}
}
