// Stand-in for the bought car-controller asset that drives the player's car on the ground: it only holds
// the two switches the game's scripts hand back and forth; the ground speed is set on the Rigidbody instead.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool isDrive = true;
	public bool isSteerControl = true;
}
