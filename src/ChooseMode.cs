/*
 * Runs the mode-select screen: picking Free (Mode 1) or Timer (Mode 2) stores the choice in
 * PlayerPrefs, disables that button and animates the arrows. Next is ignored until a mode is
 * picked. Mode 1 goes straight to Loading, and any other value goes to LevelChoose after calling
 * the ad script.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseMode : MonoBehaviour {

	public Button FreeMode, TimerMode;
	public Animation rightBTAnimation,leftBTAnimation;

	public bool nextBool;

	// Use this for initialization
	void Start () {
		nextBool = false;
	}

	void AdDisplay ()
	{
		GameObject adObject = GameObject.Find ("Add");
		if (adObject) {
			GoogleMobileAdsDemoScript adScript = adObject.GetComponent<GoogleMobileAdsDemoScript>();
			if(adScript)
			{
				adScript.showI();
			}
		}

	}

	public void FreeModeClick()
	{
		btPlay ();
		nextBool = true;
	
		PlayerPrefs.SetInt ("Mode", 1);
		FreeMode.interactable = false;
		TimerMode.interactable = true;
		rightBTAnimation.Play ("rightArrowAnimation");
		leftBTAnimation.Play ("LeftArrowAnimation");
	}
	public void TimeModeClick()
	{
		btPlay ();
		nextBool = true;
	
		PlayerPrefs.SetInt ("Mode", 2);
		FreeMode.interactable = true;
		TimerMode.interactable = false;
		rightBTAnimation.Play ("rightArrowAnimation");
		leftBTAnimation.Play ("LeftArrowAnimation");
	}

	public void backClick()
	{
		AdDisplay ();
		btPlay ();
		Application.LoadLevel ("Splash");
	}
	public void NextClick()
	{
		if (nextBool) {
			btPlay ();
			// Mode is read back from PlayerPrefs; since nextBool is set only by the two click
			// handlers that write Mode, it holds this screen's choice.
			int modeSelected = PlayerPrefs.GetInt ("Mode");
			if (modeSelected == 1) {
				Application.LoadLevel ("Loading"); 
			} else {
				AdDisplay ();
				Application.LoadLevel ("LevelChoose");
			}
		}
	}

	void btPlay ()
	{
		GameObject soundObject = GameObject.Find ("Sound");
		if (soundObject) {
			BGSound sound = soundObject.GetComponent<BGSound>();
			if(sound)
			{
				sound.BTEffect();
			}
		}
	}
}
