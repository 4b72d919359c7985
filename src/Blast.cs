using UnityEngine;

public class Blast : MonoBehaviour {

	public int force =8;
	// Use this for initialization
	void Start () {
		
		// Gives one upward impulse at spawn. It needs a Rigidbody on the same object.
		GetComponent<Rigidbody> ().AddForce (new Vector3(0,force,0),ForceMode.Impulse );
	}
}
