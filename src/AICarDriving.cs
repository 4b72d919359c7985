/*
 * Drives a non-player car around a loop of waypoints, and handles its recovery and its
 * destruction. Start collects PathGroup's child transforms as the path and starts the
 * AccidentCheck coroutine. While IsRunnable is true, each frame GetSteer aims the steered wheels
 * at the current waypoint and then RunCar applies drive or brake torque against TopSpeed.
 * AccidentCheck sends a car that has stopped moving back to myoldPostionRotation, and the third
 * hit from a Player-tagged object blows the car up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AICarDriving : MonoBehaviour {

	public float
		maxTorque = 20f,
		brakeTroue = 20f,
		maxSpeed = 25f,
		Speed,
		currentspeed,
		turnspeed = 20f,
		distance,
		TopSpeed;

	public Vector3 centerOfMass;

	public Rigidbody myCarRB;

	float
		decelerationTorque = 20f;

	public WheelCollider[] WC;

	List<Transform> Path;
	public Transform PathGroup;

	public int currentObj;
	public float maxSteer = 50f;
	public bool IsRunnable;

	Vector3 MyLastPosition;
	int firstWaypoint;

	private float resetTime = 10f;
	public bool Reset = true;

	public Transform myoldPostionRotation;
	int collisionCount;



	// Use this for initialization
	void Start () {
		GetPath (); 
		IsRunnable = true;
		MyLastPosition = transform.position;
		StartCoroutine ("AccidentCheck");
		firstWaypoint = 0;
	}
	 	
	// Update is called once per frame
	void Update () {
		if (IsRunnable) {
			GetSteer ();
			RunCar ();
		}
	}

	void GetPath(){
		// The result includes PathGroup itself, which is skipped so only its children form the path.
		Transform[] pathTransforms = PathGroup.GetComponentsInChildren<Transform> ();
		Path = new List<Transform>();
		for (int i = 0; i < pathTransforms.Length; i++) {
			if(pathTransforms[i] != PathGroup)
				Path.Add (pathTransforms[i]);

		}
	}

	void GetSteer(){
		// The waypoint is taken at the car's own height, so height differences don't affect
		// steering; the result is in car space, with x to the right and z ahead.
		Vector3 RelativeVector = transform.InverseTransformPoint (Path [currentObj].position.x, transform.position.y, Path [currentObj].position.z);
		// x / magnitude is the sine of the bearing to the waypoint, so steering stays within
		// ±maxSteer: a waypoint 5 right and 5 ahead gives 5 / 7.07 ≈ 0.71, about 35° with maxSteer
		// 50.
		float gainSteer = maxSteer * (RelativeVector.x / RelativeVector.magnitude);
		WC [0].steerAngle = gainSteer;
		WC [1].steerAngle = gainSteer;

		// Coming within distance of a waypoint moves on to the next one, and wrapping to 0 after
		// the last makes the path a loop.
		if (RelativeVector.magnitude <= distance) {
			currentObj++;
		}
		if (currentObj >= Path.Count)
			currentObj = 0;
	}

	void RunCar()
	{
		// Velocity in m/s times 3.6 gives km/h, so TopSpeed is in km/h: 5 m/s reads as 18.
		Speed = GetComponent<Rigidbody> ().velocity.magnitude * 3.6f;
		if(Speed < TopSpeed)
		{
			WC [0].brakeTorque = 0;
			WC [1].brakeTorque = 0;
			WC [2].brakeTorque = 0;
			WC [3].brakeTorque = 0;

			WC [0].motorTorque = maxTorque;
			WC [1].motorTorque = maxTorque;
			WC [2].motorTorque = maxTorque;
			WC [3].motorTorque = maxTorque;

		}
		else
		{
			// At or above TopSpeed, all four wheels brake with decelerationTorque and get a small
			// reverse torque.
			WC [0].brakeTorque = decelerationTorque;
			WC [1].brakeTorque = decelerationTorque;
			WC [2].brakeTorque = decelerationTorque;
			WC [3].brakeTorque = decelerationTorque;

			WC [0].motorTorque = -1f;
			WC [1].motorTorque = -1f;
			WC [2].motorTorque = -1f;
			WC [3].motorTorque = -1f;
	
		}
	}

	/// <summary>
	/// Does nothing when Reset is false; otherwise the lap restarts from firstWaypoint.
	/// </summary>
	public void ResetMe()
	{
		if (Reset) {
			transform.position = myoldPostionRotation.position;
			transform.rotation = myoldPostionRotation.rotation;
			currentObj = firstWaypoint;
			IsRunnable = true;
		}
	}

	IEnumerator AccidentCheck()
	{
		yield return new WaitForSeconds (resetTime);

		// X and Z are rounded to centimetres and height is ignored. A car that moved less than
		// that across resetTime (10 s) counts as stuck. The check then starts over for the next
		// resetTime.
		double x = System.Math.Round (transform.position.x, 2);
		double z = System.Math.Round (transform.position.z, 2);
		double lastX = System.Math.Round (MyLastPosition.x, 2);
		double lastZ = System.Math.Round (MyLastPosition.z, 2);

		if (lastX == x && lastZ == z) {
			ResetMe ();
		}
		MyLastPosition = transform.position;
		StartCoroutine ("AccidentCheck");
	}


	// Function For Braking
	public void brakeCar()
	{
		// RunCar overwrites these torques on the next Update while IsRunnable is true, so the
		// brake holds only if IsRunnable is cleared.
		WC[0].brakeTorque = 90000f;		
		WC[1].brakeTorque = 90000f;
		WC[2].brakeTorque = 90000f;
		WC[3].brakeTorque = 90000f;

		WC[0].motorTorque = 0f;
		WC[1].motorTorque = 0f;
		WC[2].motorTorque = 0f;
		WC[3].motorTorque = 0f;

	}

	void OnCollisionEnter(Collision Other)
	{
		if (Other.gameObject.tag == "Player") {
			collisionCount++;
			AIBlast ();
		}
	}	

	// AI blast when have 3 Collision
	void AIBlast()
	{
		// The count is re-checked on each Player-tagged hit, so the car blows up on the third one;
		// names other than car_1 to car_5 get only the shared Bomb_Blast.
		if (collisionCount >= 3) {

			if (gameObject.name == "car_1") {
				Instantiate (Resources.Load ("car_1Blast" ), transform.position, transform.rotation);
			} else if (gameObject.name == "car_2") {
				Instantiate (Resources.Load ("car_2Blast" ), transform.position, transform.rotation);
			} else if (gameObject.name == "car_3") {
				Instantiate (Resources.Load ("car_3Blast" ), transform.position, transform.rotation);
			} else if (gameObject.name == "car_4") {
				Instantiate (Resources.Load ("car_4Blast" ), transform.position, transform.rotation);
			} else if (gameObject.name == "car_5") {
				Instantiate (Resources.Load ("car_5Blast" ), transform.position, transform.rotation);
			}
			Instantiate (Resources.Load ("Bomb_Blast" ), transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
