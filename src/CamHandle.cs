/*
 * Picks a random player car, places it, and runs a chase camera that follows it. Start activates
 * one of c2, c3 or c4 and, depending on the Mode preference, moves it to a level start point or to
 * a random one of the first 20 in levelCarPosition. FixedUpdate sets the yaw the camera aims for
 * and widens the field of view with speed. LateUpdate reads that yaw and eases the camera behind
 * and above the car.
 */
using UnityEngine;

public class CamHandle : MonoBehaviour {

	public Transform c2, c3, c4;
	public Transform car;
	private Vector3 rotationVector;
	public float distance = 6.4f, height = 1.4f;
	private float rotationDamping = 2f, heightDamping = 2f, zoomRatio = 0.5f, DefaultFOV = 60f;

	public Vector3 [] levelCarPosition;
	public Vector3 [] levelCarRotation;

	public Vector3 [] freeCarPosition;
	public Vector3 [] freeCarRotation;

	GameObject playerObject;
	DriveMe driveMe;

	void Start () {
		int rand = Random.Range (0, 3);
		if (rand == 3)
			rand = 2;
		if (rand == 0) {
			c2.gameObject.SetActive (true);
			car = c2.transform;
		} else if (rand == 1) {
			c3.gameObject.SetActive (true);
			car = c3.transform;
		} else if (rand == 2) {
			c4.gameObject.SetActive (true);
			car = c4.transform;
		}

		setPosition ();

		playerObject = GameObject.FindWithTag ("Player");

		if (playerObject) {
			driveMe = playerObject.GetComponent<DriveMe>();
		}
	}
	void setPosition()
	{
		// Mode 2 uses the 1-based Level preference as the index, so Level 1 reads entry 0; mode 1
		// needs at least 20 entries, and any other mode leaves the car where it is.
		int modeSelected = PlayerPrefs.GetInt ("Mode");
		if (modeSelected == 2) {
			int tempLevelSelected = PlayerPrefs.GetInt ("Level");
			car.transform.position = levelCarPosition [tempLevelSelected - 1];
			car.transform.rotation = Quaternion.Euler (levelCarRotation[tempLevelSelected - 1]);

		} else if (modeSelected == 1) {
			int rand = Random.Range (0, 20);
			if (rand == 20)
				rand = 19;
			car.transform.position = levelCarPosition [rand];
			car.transform.rotation = Quaternion.Euler (levelCarRotation[rand]);
		} 
	}



	// Update is called once per frame
	void LateUpdate () {
		if (!car)
			return;
		float wantedRotationAngle = rotationVector.y;
		float wantedHeight = car.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Both lerps close damping × deltaTime of the gap each frame: with damping 2 and a 0.02 s
		// frame, that is 4%.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		transform.position = car.position;
		// Places the camera distance metres behind the car along the eased yaw only, ignoring the
		// car's pitch and roll.
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		transform.LookAt (car);

	}

	void FixedUpdate() {
		if (!car)
			return;
		Vector3 localVelocity = car.InverseTransformDirection(car.GetComponent<Rigidbody>().velocity);

		// driveMe comes from the Player-tagged object found in Start. On the ground, when reversing
		// faster than 0.1 locally, the yaw gets a 140° offset.
		if (driveMe.IsFlyCar == false) {
			if (localVelocity.z < -0.1) {
				rotationVector.y = car.eulerAngles.y + 140f;
			} else {
				rotationVector.y = car.eulerAngles.y;
			}
		}else {
			rotationVector.y = car.eulerAngles.y;
		}

		float tempSpeed = car.GetComponent<Rigidbody>().velocity.magnitude;
		// Camera Zoom
		GetComponent<Camera>().fieldOfView = DefaultFOV + tempSpeed * zoomRatio;
	}
}
