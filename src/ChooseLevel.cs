/*
 * Runs the level-select screen: it shows which levels are unlocked, stores the chosen level, and
 * moves on to loading or back to mode selection. The unlock count comes from the unlockLevel
 * preference, which Start seeds to 1 the first time it finds LevelUnlock unset (0). Two panels of
 * level buttons are swapped with animations, and only one of the Left and Right buttons is
 * interactable at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseLevel : MonoBehaviour {

	public RawImage[] LockImage;
	private int tempUnlockLevel;
	public Button[] levelBT;
	public Animation backAnimation, nextAnimation, LeftAnimation, RightAnimation;
	public Button LeftBT, RightBT;

	public bool nextBool;
	void Start () {
		nextBool = false;
		RightBT.interactable = false;
		if (PlayerPrefs.GetInt ("LevelUnlock") == 0) {
			PlayerPrefs.SetInt ("unlockLevel", 1);
			PlayerPrefs.SetInt("LevelUnlock",123);
		}

		tempUnlockLevel = PlayerPrefs.GetInt ("unlockLevel");
		setLockImge ();
	}
	public void setLockImge()
	{
		// Hides the first tempUnlockLevel lock images: with unlockLevel 3, LockImage[0] to
		// LockImage[2] are hidden, so LockImage needs at least that many entries.
		for (int a = 0; a < tempUnlockLevel; a++) {
			LockImage[a].enabled = false;
		}
	}

	void AdDisplay ()
	{
		// Calls showI on the GoogleMobileAdsDemoScript of the object named Add; nothing happens if
		// either one is missing.
		GameObject adObject = GameObject.Find ("Add");
		if (adObject) {
			GoogleMobileAdsDemoScript adScript = adObject.GetComponent<GoogleMobileAdsDemoScript>();
			if(adScript)
			{
				adScript.showI();
			}
		}
		
	}

	public void LevelClick(int level)
	{
		btPlay ();
		// Only unlocked levels are stored and enable Next. Level numbers are 1-based against
		// levelBT, and the chosen button is disabled while the rest are re-enabled.
		if (tempUnlockLevel >= level) {
			nextBool = true;
			PlayerPrefs.SetInt ("Level", level);
			for (int i = 1; i <= levelBT.Length; i++) {
				if (i == level) {
					levelBT [i - 1].interactable = false;
				} else {
					levelBT [i - 1].interactable = true;
				}
			}
			backAnimation.Play ("LeftArrowAnimation");
			nextAnimation.Play ("rightArrowAnimation");
		}
	}

	public void backClick()
	{
		AdDisplay ();
		btPlay ();
		Application.LoadLevel ("ChooseMode");
	}
	public void nextClick()
	{
		// Next does nothing until an unlocked level has been clicked in this scene.
		if (nextBool) {
			btPlay ();
			Application.LoadLevel ("Loading"); 
		}
	}
	public void LeftClick()
	{
		btPlay ();
		LeftAnimation.Play("Panel1GoAnimation");
		RightAnimation.Play ("Panel2GoAnimation");
		LeftBT.interactable = false;
		RightBT.interactable = true;
	}
	public void RightClick()
	{
		btPlay ();
		LeftAnimation.Play("Panel1BackAnimation");
		RightAnimation.Play("Panel2BackAnimation");
		LeftBT.interactable = true;
		RightBT.interactable = false;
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
