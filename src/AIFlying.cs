using UnityEngine;

/// <summary>
/// Moves forward along its local axis at speed units per second. It jumps back to its start point
/// when it enters a Wall-tagged trigger.
/// </summary>
public class AIFlying : MonoBehaviour {

	public float speed = 10f;

	Vector3 myFirstPosition;
	// Use this for initialization
	void Start () {
		myFirstPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.forward * Time.deltaTime * speed);
	}

	void OnTriggerEnter(Collider Other)
	{
		if (Other.gameObject.tag == "Wall") {
			transform.position = myFirstPosition;
		}
	}
}
