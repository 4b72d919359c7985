/*
 * Runs one play session. Start reads Level, unlockLevel and Mode from PlayerPrefs, loads either
 * the free-mode prefab or a numbered level prefab from Resources, and gives every "Mesh"-tagged
 * object one randomly picked coin mesh. In level mode it also sets a countdown and collects the
 * "pound" children of the checkpoint object into levelPoint, and EnableDisable is then called each
 * time a checkpoint is reached. Update drives the clock, and each end state (complete, time-up,
 * crash, pause) hides steering, plays canvas animations and swaps canvases after a delay. The
 * shared flag clockRunning gates both the countdown and completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PlayArea : MonoBehaviour
{
	// Variables
	int tempLevel;
	int tempUnlockLevel;
	int tempMode;
	public Text timeText;
	/// <summary>
	/// Seconds on the clock. It counts up from zero in free mode and down from the level's limit
	/// otherwise, and setStar reads the remaining seconds at completion.
	/// </summary>
	float timeTemp;
	float min;
	float sec;
	bool clockRunning;
	public List<Transform> path;
	/// <summary>
	/// Checkpoints in the same order as path, filled in activeLevelObject.
	/// </summary>
	public Transform[] levelPoint;
	/// <summary>
	/// Write index used while filling levelPoint. It is never reset, so the fill expects one run
	/// per instance.
	/// </summary>
	int levelPointCount = 0;
	/// <summary>
	/// Index of the checkpoint currently being driven to, starting at 0.
	/// </summary>
	public int currentObj;
	public Canvas PlayAreaCan;
	public Canvas PauseCan;
	public Canvas CompleteCan;
	public Canvas TimesUpCan;
	public Canvas CrashCan;
	/// <summary>
	/// Needs at least five entries, since the mesh index is drawn from 0 to 4.
	/// </summary>
	public Mesh[] coinMesh;

	public Animation playAreaAnimation;
	public Animation PauseAnimation;
	public Animation CompleteAnimation;
	public Animation CrashAnimation;
	public Animation timeUpAnimation;

	public Image Star1;
	public Image star2;
	public Image star3;
	public Sprite s1, s2,s3;
	/// <summary>
	/// Kept so ResumeClick can stop a pause that is still waiting.
	/// </summary>
	Coroutine pauseRoutine;

	void Start ()
	{
		// Starts every session unfrozen, since pausing sets the time scale to zero.
		Time.timeScale = 1;
		clockRunning = true;
		playAreaAnimation.Play ("PlayAreaAnim");

		// The ad object is looked up by name, and a missing object or component is skipped.
		GameObject _ADDscriptObj = GameObject.Find ("Add");
		if (_ADDscriptObj) {

			GoogleMobileAdsDemoScript _ADScript;
			_ADScript = _ADDscriptObj.GetComponent<GoogleMobileAdsDemoScript>();
			if (_ADScript) {
				_ADScript.HideBannerAds ();
			}
		}

		tempLevel = PlayerPrefs.GetInt ("Level");
		tempUnlockLevel = PlayerPrefs.GetInt ("unlockLevel");
		tempMode = PlayerPrefs.GetInt ("Mode");
		if (tempMode == 1)
			activeFreeModeObject ();
		else
			activeLevelObject ();
	}

	public void activeFreeModeObject ()
	{
		// Free mode sets no time limit and no checkpoints, so its clock starts at zero.
		Instantiate (Resources.Load ("FreeModeLevel"));
		GameObject [] meshObjects = GameObject.FindGameObjectsWithTag ("Mesh");
		// Range with int arguments excludes the upper bound, so this yields 0 to 4, and one mesh
		// is applied to all tagged objects.
		int tempRan = UnityEngine.Random.Range (0, 5);
		if (tempRan == 5)
			tempRan = 4;

		foreach (GameObject levelObj in meshObjects) {
			MeshFilter meshfilter = levelObj.GetComponent<MeshFilter> ();
			meshfilter.mesh = coinMesh [tempRan];


		}
	}

	public void activeLevelObject ()
	{
		// The prefab name is "Level" plus the number, for example level 3 loads "Level3".
		Instantiate (Resources.Load ("Level" + tempLevel));
		GameObject [] meshObjects = GameObject.FindGameObjectsWithTag ("Mesh");
		int tempRan = UnityEngine.Random.Range (0, 5);
		if (tempRan == 5)
			tempRan = 4;

		foreach (GameObject levelObj in meshObjects) {
			MeshFilter meshfilter = levelObj.GetComponent<MeshFilter> ();
			meshfilter.mesh = coinMesh [tempRan];


		}
		// Time limit in seconds per level. For example, level 2 gives 340, which Update shows as
		// "05 : 40". A level outside 1 to 20 leaves timeTemp at zero, so time-out fires on the
		// first Update.
		if (tempLevel == 1) {
			timeTemp = 300;
		} else if (tempLevel == 2) {
			timeTemp = 340;
		} else if (tempLevel == 3) {
			timeTemp = 350;
		} else if (tempLevel == 4) {
			timeTemp = 370;
		} else if (tempLevel == 5) {
			timeTemp = 400;
		} else if (tempLevel == 6) {
			timeTemp = 400;
		} else if (tempLevel == 7) {
			timeTemp = 410;
		} else if (tempLevel == 8) {
			timeTemp = 420;
		} else if (tempLevel == 9) {
			timeTemp = 430;
		} else if (tempLevel == 10) {
			timeTemp = 440;
		} else if (tempLevel == 11) {
			timeTemp = 450;
		} else if (tempLevel == 12) {
			timeTemp = 460;
		} else if (tempLevel == 13) {
			timeTemp = 470;
		} else if (tempLevel == 14) {
			timeTemp = 480;
		} else if (tempLevel == 15) {
			timeTemp = 480;
		} else if (tempLevel == 16) {
			timeTemp = 490;
		} else if (tempLevel == 17) {
			timeTemp = 500;
		} else if (tempLevel == 18) {
			timeTemp = 510;
		} else if (tempLevel == 19) {
			timeTemp = 500;
		} else if (tempLevel == 20) {
			timeTemp = 500;
		}
		Transform[] pathTransform;
		GameObject levelCheckPoint = GameObject.FindGameObjectWithTag ("LevelCheckPoint");
		// GetComponentsInChildren also returns the parent's own Transform, and only those named
		// "pound" are kept.
		pathTransform = levelCheckPoint.GetComponentsInChildren<Transform> ();
		path = new List<Transform> ();  // Path Transform
		foreach (Transform pointTransform in pathTransform) {
			if (pointTransform.name == "pound") {
				path.Add (pointTransform);
			}
		}
		levelPoint = new Transform[path.Count];  // LookTransform

		// Fills levelPoint with the same "pound" transforms as path, in the same order. It is
		// sized from path.Count so both agree.
		for (int pathCounter = 0; pathCounter < pathTransform.Length; pathCounter++) {
			if (pathTransform [pathCounter].name == "pound") {
				levelPoint [levelPointCount] = pathTransform [pathCounter];
				levelPointCount++;
			}
		}

		// Hides every checkpoint, then shows the first two and tags the first as the target. This
		// expects at least two "pound" points.
		foreach (Transform t in path) {
			t.gameObject.SetActive (false);
		}

		levelPoint [0].gameObject.SetActive (true);
		levelPoint [0].gameObject.tag = "CheckPoint";
		levelPoint [1].gameObject.SetActive (true);
	
	}

	public void EnableDisable ()
	{
		// Hides the checkpoint just reached, then shows the next one and the one after it. A
		// "Parking" tag is left as is. Once the last point is passed, the level completes, and
		// only while clockRunning is still set.
		levelPoint [currentObj].gameObject.SetActive (false);
		currentObj++;

		// For example, with 4 points, reaching index 1 shows 2 and 3. Reaching 3 hides it, moves
		// currentObj to 4 and completes the level.
		if (currentObj < levelPoint.Length) {
			levelPoint [currentObj].gameObject.SetActive (true);
			if (levelPoint [currentObj].gameObject.tag != "Parking")
				levelPoint [currentObj].gameObject.tag = "CheckPoint";
			if (currentObj < levelPoint.Length - 1) {
				levelPoint [currentObj + 1].gameObject.SetActive (true);
			}
		} else if (clockRunning)
			LevelComplete ();

	}

	/// <summary>
	/// Stops the arrow, sets stars from the time left, plays the completion animations, clears
	/// clockRunning, saves progress and shows an interstitial.
	/// </summary>
	void LevelComplete ()
	{
		HideSteering ();
		GameObject arrow1 = GameObject.Find ("Arow_1");
		if (arrow1) {
			LookAtArrow arrowLook = arrow1.GetComponent<LookAtArrow> ();
			if (arrowLook) {
				arrowLook.Flag = false;
			}
		}
		setStar ();
		playAreaAnimation.Play ("PlayAreaToComplet");
		CompleteAnimation.Play ("CompleteCanvas");
		CompleteCan.enabled = true;
		StartCoroutine ("CompleteDelay");
		// Once cleared, Update stops counting down and a later EnableDisable cannot complete the
		// level again.
		clockRunning = false;
		saveProgress ();
		AdDisplay ();
	}

	IEnumerator CompleteDelay ()
	{
		yield return new WaitForSeconds (1);
		// The play canvas goes off after one second, so its exit animation can play first.
		PlayAreaCan.enabled = false;

	}




	void setStar ()
	{
		// Stars come from the seconds left. 25 or more gives three, 20 gives two, and 15 or less
		// gives one. Only sprites are assigned here.
		if (timeTemp >= 25) {
			Star1.sprite = s1;
			star2.sprite = s2;
			star3.sprite = s3;
		} else if (timeTemp > 15 && timeTemp < 25) {
			Star1.sprite = s1;
			star2.sprite = s2;
		} else {
			Star1.sprite = s1;
		}
	}

	public void planeClick ()
	{
		// Passes the click to DriveMe on the Player-tagged object, if both exist.
		GameObject playerCar = GameObject.FindGameObjectWithTag ("Player");
		if (playerCar) {
			DriveMe driveMe = playerCar.GetComponent<DriveMe> ();
			if (driveMe) {
				driveMe.PlaneTakeClick ();
			}
		}
	}

	void saveProgress ()
	{
		// Advances only from the furthest level. For example, level 4 with unlockLevel 5 writes 5
		// to both keys. Replaying level 2 with unlockLevel 5 writes nothing, so Level stays 2.
		if (tempLevel + 1 >= tempUnlockLevel) {
			PlayerPrefs.SetInt ("unlockLevel", tempLevel + 1);
			PlayerPrefs.SetInt ("Level", tempLevel + 1);
		}
	}

	void Update ()
	{   
		// Free mode counts up with no limit. Level mode counts down until clockRunning is cleared,
		// by a time-out or by completion. For example, 125.7 s shows as "02 : 05".
		if (tempMode == 1) {
			timeTemp = timeTemp + Time.deltaTime;
			min = Mathf.Floor (timeTemp / 60);
			sec = Mathf.Floor (timeTemp % 60);
			timeText.text = string.Format ("{0:00} : {1:00}", min, sec);
		} else {
			if (clockRunning) {
				timeTemp = timeTemp - Time.deltaTime;
				min = Mathf.Floor (timeTemp / 60);
				sec = Mathf.Floor (timeTemp % 60);
				timeText.text = string.Format ("{0:00} : {1:00}", min, sec);
				if (timeTemp <= 0) {
					// Cleared before timesUp so the time-out runs only once.
					clockRunning = false;
					timesUp ();
					
				}
			}
		}


	}

	/// <summary>
	/// Matches LevelComplete but sets no stars and saves nothing. Update has already cleared
	/// clockRunning before calling it.
	/// </summary>
	void timesUp ()
	{
		GameObject arrow1 = GameObject.Find ("Arow_1");
		if (arrow1) {
			LookAtArrow arrowLook = arrow1.GetComponent<LookAtArrow> ();
			if (arrowLook) {
				arrowLook.Flag = false;
			}
		}
		HideSteering ();
		playAreaAnimation.Play ("PlayAreatoTimeUp");
		timeUpAnimation.Play ("TimeUpAnimation");
		TimesUpCan.enabled = true;
		StartCoroutine ("TimesUpDelay");
		AdDisplay ();
	}

	IEnumerator TimesUpDelay ()
	{
		yield return new WaitForSeconds (1.1f);
		PlayAreaCan.enabled = false;
	}

	/// <summary>
	/// Shows an interstitial through showI when the ad object is present. It is called on every end
	/// state and on Home.
	/// </summary>
	void AdDisplay ()
	{
		GameObject _ADDscriptObj = GameObject.Find ("Add");
		if (_ADDscriptObj) {

			GoogleMobileAdsDemoScript _ADScript;
			_ADScript = _ADDscriptObj.GetComponent<GoogleMobileAdsDemoScript> ();
			if (_ADScript) {
				_ADScript.showI (); 
			}
		}
	
	}

	/// <summary>
	/// The crash canvas appears only after gameCrash waits two seconds, leaving time for the
	/// play-area animation.
	/// </summary>
	public void gameCrashClick ()
	{
		GameObject arrow1 = GameObject.Find ("Arow_1");
		if (arrow1) {
			LookAtArrow arrowLook = arrow1.GetComponent<LookAtArrow> ();
			if (arrowLook) {
				arrowLook.Flag = false;
			}
		}
		HideSteering ();
		playAreaAnimation.Play ("PAtoCrashForPA");
		StartCoroutine ("gameCrash");
		AdDisplay ();
	}

	IEnumerator gameCrash ()
	{
		yield return new WaitForSeconds (2);
		CrashCan.enabled = true;
		PlayAreaCan.enabled = false;
		CrashAnimation.Play ("CrashAnim");
	
	}

	/// <summary>
	/// The pause canvas shows at once. After 1.1 seconds EnableDisableCanvas hides the play area
	/// and sets the time scale to zero.
	/// </summary>
	public void PauseClick ()
	{
		GameObject _ADDscriptObj = GameObject.Find ("Add");
		if (_ADDscriptObj) {
			GoogleMobileAdsDemoScript _ADScript;
			_ADScript = _ADDscriptObj.GetComponent<GoogleMobileAdsDemoScript> ();
			if (_ADScript) {
				_ADScript.showCB (); 
			}
		}  
		HideSteering ();
		playAreaAnimation.Play ("PlayAreatoPauseForPA");
		PauseAnimation.Play ("PlayAreatoPauseforPause");
		BTSound ();
		PauseCan.enabled = true;
		pauseRoutine = StartCoroutine (EnableDisableCanvas (PlayAreaCan, true));
	}

	/// <summary>
	/// With pause true it hides the canvas and then freezes time. With false it restores time and
	/// then enables the canvas. The wait uses scaled time.
	/// </summary>
	IEnumerator EnableDisableCanvas (Canvas canvas, bool pause)
	{
		
		yield return new WaitForSeconds (1.1f);
		if (pause) {
			print ("Call");
			canvas.enabled = false;
			Time.timeScale = 0;

		} else {
			Time.timeScale = 1;
			canvas.enabled = true;
		}
	}

	public void ResumeClick ()
	{
		// This must run before the coroutine starts. WaitForSeconds uses scaled time, so its wait
		// would never end at a time scale of zero. A pause still waiting on its animation is
		// stopped, so it cannot freeze the game after the resume.
		Time.timeScale = 1;
		StopCoroutine (pauseRoutine);
		ShowSteering ();
		playAreaAnimation.Play ("ResumeForPA");
		PauseAnimation.Play ("ResumeForPause");
		BTSound ();
		PlayAreaCan.enabled = true;
		StartCoroutine (EnableDisableCanvas (PauseCan, false));
	}

	public void RestartClick ()
	{
		Time.timeScale = 1;
		BTSound ();
		// Loads the Loading scene with Level as saveProgress left it.
		Application.LoadLevel ("Loading");
	}
	public void RestartLevelCompletClick ()
	{
		Time.timeScale = 1;
		BTSound();
		// Stores the level just played again, so the Loading scene reloads it whether or not
		// saveProgress advanced Level.
		PlayerPrefs.SetInt ("Level", tempLevel);
		Application.LoadLevel ("Loading");
	}

	public void HomeClick ()
	{
		Time.timeScale = 1;
		AdDisplay ();
		BTSound ();
		// Shows an ad and returns to the Splash scene.
		Application.LoadLevel ("Splash");
	}

	public void NextClick ()
	{
		Time.timeScale = 1;
		BTSound ();
		// Loads Loading with whatever Level saveProgress stored, which is the next level only when
		// progress advanced.
		Application.LoadLevel ("Loading");
	}

	public void BT_More_Games_Click ()
	{
		BTSound ();
		GameObject _ADDscriptObj = GameObject.Find ("Add");
		if (_ADDscriptObj) {
			GoogleMobileAdsDemoScript _ADScript;
			_ADScript = _ADDscriptObj.GetComponent<GoogleMobileAdsDemoScript> ();
			_ADScript.moreGame (); 
		}

	}



	public void BT_RateUs_Click ()
	{
		BTSound ();
		GameObject _ADDscriptObj = GameObject.Find ("Add");
		if (_ADDscriptObj) {
			GoogleMobileAdsDemoScript _ADScript;
			_ADScript = _ADDscriptObj.GetComponent<GoogleMobileAdsDemoScript> ();
			_ADScript.rateUs (); 
			// Stored after the rating request is made.
			PlayerPrefs.SetInt ("RateUs", 10);
		}
	}


	/// <summary>
	/// Plays the button effect through BGSound on the "Sound" object, when present.
	/// </summary>
	public void BTSound ()
	{
		GameObject bgSound = GameObject.Find ("Sound");
		if (bgSound) {
			BGSound sound = bgSound.GetComponent<BGSound> ();
			if (sound) {
				sound.BTEffect ();
			}
		}
	}

	/// <summary>
	/// HideSteering and ShowSteering toggle isSteerControl on the Player's RCCCarControllerV2. The
	/// end states hide it and resume shows it again.
	/// </summary>
	public void HideSteering ()
	{
		GameObject playerCar = GameObject.FindWithTag ("Player");
		if (playerCar) {
			RCCCarControllerV2 _raceCarControl = playerCar.GetComponent<RCCCarControllerV2> ();
			if (_raceCarControl) {
				_raceCarControl.isSteerControl = false;
			}
		}
	}

	public void ShowSteering ()
	{
		GameObject playerCar = GameObject.FindWithTag ("Player");
		if (playerCar) {
			RCCCarControllerV2 _raceCarControl = playerCar.GetComponent<RCCCarControllerV2> ();
			if (_raceCarControl) {
				_raceCarControl.isSteerControl = true;
			}
		}
	}



}
