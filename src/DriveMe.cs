/*
 * Switches a car between road driving and flight and counts its crashes. Update turns Rigidbody
 * speed into km/h. While the car is grounded, the joystick steers. Once PlaneTakeClick has set
 * IsFan and speed reaches 45, Update turns gravity off, hands control from RCCCarControllerV2 to
 * the joystick and starts StartSkyFly. While flying, the car moves forward at a ramping speed and
 * turns with the stick. The flags go IsFan, then IsFlyCar, then IsFullFlight. PlaneTakeClick, CITY
 * or Road contacts and CITY triggers clear them and give driving control back. Fast CITY hits
 * raise collisionCount until the fourth one blows the car up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DriveMe : MonoBehaviour {
	public ParticleSystem[] booster;
	public ParticleSystem[] Smoke;
	public RawImage planeimg;
	public Texture planegreen;
	public Texture planered;
	private float moveSkySpeed = 3;
	public float currentsteer=0f;
	public float speed=0f;
	public Transform JoyObject;

	public GameObject CamObject;

	private float moveMaxSpeed=25f;
	private float moveMinspeed=10f;

	public bool IsFlyCar;
	private bool IsFan;
	private bool IsFullFlight;
	public bool DestroyFan;
	public bool IsMainFan;
	private int collisionCount=0;

	public GameObject joystick;

	public GameObject goArrow;

	// Use this for initialization
	void Start () {
		// Mode 1 hides goArrow. Any other value shows it, including an unset key, which GetInt
		// reads as 0.
		int mode = PlayerPrefs.GetInt("Mode");
		if (mode == 1)
		{
			goArrow.SetActive(false);
		}
		else
		{
			goArrow.SetActive(true);
		}

		// Boosters and smoke start stopped. Boosters play only while the fan is on, and smoke
		// plays only after the third crash.
		foreach (ParticleSystem p in booster)
		{
			p.Stop();
		}

		foreach (ParticleSystem p in Smoke)
		{
			p.Stop();
		}
		StartCoroutine("JoystickDelay");
	}

	public void BusterStart()
	{
	}

	IEnumerator BusterOff()
	{
		yield return new WaitForSeconds(10);
	}

	IEnumerator JoystickDelay()
	{
		joystick.SetActive(false);
		yield return new WaitForSeconds(0.01f);
		joystick.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Converts m/s to km/h: 12.5 m/s gives 45, the takeoff threshold below.
		speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		if (!IsFlyCar)
		{
			currentsteer = JoyObject.transform.localPosition.x * 20;
			// Setting IsFlyCar moves later frames into the flight branch, so each takeoff starts
			// StartSkyFly only once.
			if (IsFan && !IsMainFan && speed >= 45f)
			{
				GetComponent<Rigidbody>().useGravity = false;
				StartCoroutine("StartSkyFly");
				IsFlyCar = true;
				GameObject obj = GameObject.FindWithTag("Player");
				if (obj)
				{
					RCCCarControllerV2 rCCCarControllerV2 = obj.GetComponent<RCCCarControllerV2>();
					if (rCCCarControllerV2)
					{
						rCCCarControllerV2.isDrive = false;
						rCCCarControllerV2.isSteerControl = false;
						joystick.SetActive(true);
					}
				}
			}
		}
		else
		{
			currentsteer = 0f;

			// Speed rises 0.1 per frame from 3 to just over 25 in about 220 frames, then swings
			// around 25 by 0.1.
			if (moveSkySpeed <= moveMaxSpeed)
			{
				moveSkySpeed += 0.1f;
			}
			else
			{
				moveSkySpeed -= 0.1f;
			}
			// The move is along local forward, so the rotation below sets the direction of flight.
			transform.Translate(Vector3.forward * Time.deltaTime * moveSkySpeed);

			// These are degrees applied each frame: stick x 6 gives yaw 3 and roll -3, and stick y
			// 6 gives pitch -2.
			float stickX = JoyObject.transform.localPosition.x;
			float y = stickX / 2;
			float z = -stickX / 2;
			float stickY = JoyObject.transform.localPosition.y;
			float x = -stickY / 3f;

			transform.Rotate(x, y, z);
			// Only with the stick centred and once StartSkyFly has set IsFullFlight, pitch and roll
			// ease back toward level. Angles over 180 aim at 360 rather than 0 so they approach
			// from the near side.
			if (JoyObject.transform.localPosition.x == 0)
			{
				if (JoyObject.transform.localPosition.y == 0)
				{
					if (IsFullFlight)
					{
						float targetRoll = 0f;
						float targetPitch = 0f;
						if (transform.eulerAngles.x > 180)
						{
							targetPitch = 360f;
						}
						if (transform.eulerAngles.z > 180)
						{
							targetRoll = 360f;
						}
						Vector3 levelAngles = new Vector3(targetPitch, transform.eulerAngles.y, targetRoll);
						transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, levelAngles, Time.deltaTime * 1f);
					}
				}
			}
		}
		// Altitude is held at 200 by clamping y.
		if (transform.position.y > 200f)
		{
			transform.position = new Vector3(transform.position.x,200f,transform.position.z);
		}
    }

	public void RestartClick()
	{
		Application.LoadLevel("Main");
	}

	public void PlaneTakeClick()
	{
		// The "plane" pref flips between 0 and 1, with green shown for 1. An unset key reads 0, so
		// the first click shows green.
		int planeflag = PlayerPrefs.GetInt("plane");
		if (planeflag == 0)
		{
			planeimg.texture = planegreen;
			PlayerPrefs.SetInt("plane", 1);
		}
		else
		{
			planeimg.texture = planered;
			PlayerPrefs.SetInt("plane", 0);
		}
		// Resetting the speed makes each flight ramp up again from 3.
		moveSkySpeed = 3f;
		if (!IsFan)
		{
			// The clip plays forward when the fan is enabled and at speed -1, backward, when it is
			// disabled.
			GetComponent<Animation>()["Take 001"].speed = 1;
			GetComponent<Animation>().Play("Take 001");
			foreach (ParticleSystem p in booster)
			{
				p.Play();
			}
			IsFan = true;
			// FanFlag sets DestroyFan after 3 s, which arms the FAN contact check in
			// OnCollisionEnter.
			StartCoroutine("FanFlag");
		}
		else if (IsFan)
		{
			GetComponent<Animation>()["Take 001"].speed = -1;
			GetComponent<Animation>().Play("Take 001");
			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody>().isKinematic = false;
			foreach (ParticleSystem p in booster)
			{
				p.Stop();
			}
			IsFlyCar = false;
			IsFan = false;
			IsFullFlight = false;
			DestroyFan = false;
			// Stopping both coroutines keeps a pending StartSkyFly or FanFlag from setting
			// IsFullFlight, kinematic state or DestroyFan after the car lands.
			StopCoroutine("StartSkyFly");
			StopCoroutine("FanFlag");
			GameObject obj = GameObject.FindWithTag("Player");
			if (obj)
			{
				RCCCarControllerV2 rCCCarControllerV2 = obj.GetComponent<RCCCarControllerV2>();
				if (rCCCarControllerV2)
				{
					rCCCarControllerV2.isDrive = true;
					rCCCarControllerV2.isSteerControl = true;
					joystick.SetActive(false);
				}
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "CITY" || collision.gameObject.tag == "Road")
		{
			// thisCollider is this car's own collider at the first contact. This landing keeps
			// DestroyFan and the plane image and does not reverse the animation.
			if (DestroyFan && collision.contacts[0].thisCollider.gameObject.tag == "FAN" && IsMainFan)
			{
				GetComponent<Rigidbody>().useGravity = true;
				GetComponent<Rigidbody>().isKinematic = false;
				IsFlyCar = false;
				IsFan = false;
				IsFullFlight = false;
				StopCoroutine("StartSkyFly");
				StopCoroutine("FanFlag");
				GameObject obj = GameObject.FindWithTag("Player");
				if (obj)
				{
					RCCCarControllerV2 rCCCarControllerV2 = obj.GetComponent<RCCCarControllerV2>();
					if (rCCCarControllerV2)
					{
						rCCCarControllerV2.isDrive = true;
						rCCCarControllerV2.isSteerControl = true;
						joystick.SetActive(false);
					}
				}
			}
			// A landing in full flight also resets the plane image and pref to red and 0.
			if (IsFan && IsFlyCar && IsFullFlight)
			{
				planeimg.texture = planered;
				PlayerPrefs.SetInt("plane", 0);
				GetComponent<Animation>()["Take 001"].speed = -1;
				GetComponent<Animation>().Play("Take 001");
				GetComponent<Rigidbody>().useGravity = true;
				GetComponent<Rigidbody>().isKinematic = false;
				moveSkySpeed = 3f;
				foreach (ParticleSystem p in booster)
				{
					p.Stop();
				}
				IsFlyCar = false;
				IsFan = false;
				IsFullFlight = false;
				DestroyFan = false;
				StopCoroutine("StartSkyFly");
				StopCoroutine("FanFlag");
				GameObject obj = GameObject.FindWithTag("Player");
				if(obj)
				{
					RCCCarControllerV2 rCCCarControllerV2 = obj.GetComponent<RCCCarControllerV2>();
					if (rCCCarControllerV2)
					{
						rCCCarControllerV2.isDrive = true;
						rCCCarControllerV2.isSteerControl = true;
						joystick.SetActive(false);
					}
				}
			}
		}

		if (collision.gameObject.tag == "CITY")
		{
			ContactPoint contact = collision.contacts[0];
			// The speed used here is the value from the last Update. Only CITY hits at 30 km/h or
			// more add to the count.
			if (speed >= 30f)
			{
				collisionCount ++;
				gameOver();
				// The tire pop effect is placed at the first contact point and removed after 5 s.
				GameObject tirePop=Instantiate(Resources.Load("TirePop"), contact.point, Quaternion.identity) as GameObject;
				Destroy(tirePop,5f);
			}
		}

	}

	void gameOver()
	{
		// With collisionCount 3 only the smoke starts. At 4 or more the blasts spawn, PlayArea is
		// told, and the car is deactivated.
		if (collisionCount >= 3)
		{
			foreach(ParticleSystem p in Smoke)
			{
				p.Play();
			}
			if (collisionCount >= 4)
			{
				joystick.SetActive(false);
				// The blast prefab is picked by object name. Any other name gets only Bomb_Blast.
				if (gameObject.name == "Limo_1")
				{
					Instantiate(Resources.Load("Limo_1Blast"), transform.position, transform.rotation);
				}
				else if (gameObject.name == "Limo_2")
				{
					Instantiate(Resources.Load("Limo_2Blast"), transform.position, transform.rotation);
				}
				else if (gameObject.name == "Limo_3")
				{
					Instantiate(Resources.Load("Limo_3Blast"), transform.position, transform.rotation);
				}
				Instantiate(Resources.Load("Bomb_Blast"), transform.position, transform.rotation);
				GameObject playAreaObj = GameObject.Find("Main Camera");
				if (playAreaObj)
				{
					PlayArea playArea = playAreaObj.GetComponent<PlayArea>();
					if (playArea)
					{
						playArea.gameCrashClick();
					}
				}
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// A CITY trigger in full flight lands the car the same way a collision does.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag =="CITY")
		{
			if (IsFan)
			{
				if (IsFlyCar)
				{
					// Unlike the collision path, this leaves the plane image, pref, speed and
					// boosters unchanged; driving control is handed back.
					if (IsFullFlight)
					{
						GetComponent<Animation>()["Take 001"].speed = -1;
						GetComponent<Animation>().Play("Take 001");
						GetComponent<Rigidbody>().useGravity = true;
						GetComponent<Rigidbody>().isKinematic = false;
						IsFlyCar = false;
						IsFan = false;
						IsFullFlight = false;
						DestroyFan = false;
						StopCoroutine("StartSkyFly");
						StopCoroutine("FanFlag");
						GameObject obj = GameObject.FindWithTag("Player");
						if (obj)
						{
							RCCCarControllerV2 rCCCarControllerV2 = obj.GetComponent<RCCCarControllerV2>();
							if (rCCCarControllerV2)
							{
								rCCCarControllerV2.isDrive = true;
								rCCCarControllerV2.isSteerControl = true;
								joystick.SetActive(false);
							}
						}
					}
				}
			}
		}
		// Passing a CheckPoint trigger calls EnableDisable on the PlayArea on "Main Camera".
		if(other.gameObject.CompareTag("CheckPoint"))
		{
			GameObject obj =GameObject.Find("Main Camera");
			if (obj)
			{
				PlayArea playArea =obj.GetComponent<PlayArea>();
				if (playArea)
				{
					playArea.EnableDisable();
				}
			}
		}
	}

	IEnumerator StartSkyFly()
	{
		// IsFullFlight marks full flight only from here, which enables auto-levelling and crash
		// landings.
		yield return new WaitForSeconds(3);
		// After 3 s, a car that is not the main fan goes kinematic for 0.1 s, then back to
		// dynamic, with gravity still off.
		if (!IsMainFan)
		{
			GetComponent<Rigidbody>().isKinematic = true;
			IsFullFlight = true;
			yield return new WaitForSeconds(0.1f);
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().useGravity = false;
		}
	}

	IEnumerator FanFlag()
	{
		yield return new WaitForSeconds(3);
		DestroyFan = true;
	}
}
