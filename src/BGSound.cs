/*
 * Keeps one persistent audio player for music, button and checkpoint sounds; each play method runs
 * only when the Flying_Game_Sound preference is 1.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {

	public AudioSource playAreaMusic1;
	public AudioSource BTSound;
	public AudioSource CheckPoint;

	bool IsRun;
	public float CurentSpeedEngine;
	float MAXSPEED = 80f;
	// Use this for initialization
	void Start () {
	}

	private static BGSound instance = null;
	public static BGSound Instance
	{
		get { return instance; } 
	}
	/// <summary>
	/// The first instance survives scene loads, and any later copy destroys its own GameObject
	/// before it can register.
	/// </summary>
	void Awake() {
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	public void playAreaPlay()
	{
		if (PlayerPrefs.GetInt ("Flying_Game_Sound") == 1) {
			// Checking isPlaying keeps repeated calls from restarting the music.
			if (!playAreaMusic1.isPlaying) {
				playAreaMusic1.Play ();
			}
		}
	}
	public void playAreaStop()
	{
		playAreaMusic1.Stop ();
	}

	public void CheckPoinPlay()
	{
		if (PlayerPrefs.GetInt ("Flying_Game_Sound") == 1) {
			CheckPoint.Play ();
		}
	}
	public void BTEffect()
	{
		if (PlayerPrefs.GetInt ("Flying_Game_Sound") == 1) {
			BTSound.Play ();
		}
	}
}
