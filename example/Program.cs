using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part for one timed round: builds each scene as it is loaded, sends the clicks,
/// steps one-second frames and drives the player car into each active checkpoint. Each line printed
/// is read from the game's own state.
/// </summary>
public static class Program {

	static void Main () {
		Scenes.PersistentObjects ();
		Scenes.RegisterLevels ();
		Application.LoadLevel ("ChooseMode");
		ChooseMode mode = Scenes.ModeScene ();
		Step ();
		mode.TimeModeClick ();
		mode.NextClick ();
		if (Application.loadedLevelName != "LevelChoose")
			return;
		ChooseLevel levels = Scenes.LevelScene ();
		Step ();
		levels.LevelClick (1);
		levels.nextClick ();
		if (Application.loadedLevelName != "Loading")
			return;
		Step ();
		// The loading screen's part: it goes on to the play area.
		Application.LoadLevel ("Main");
		Scenes.MainScene ();
		for (int frame = 0; frame < 6; frame++) {
			ReachCheckPoint ();
			Step ();
		}
	}

	/// <summary>Moves the player car into the active checkpoint, if both are there, as the physics would report it.</summary>
	public static void ReachCheckPoint () {
		GameObject car = GameObject.FindWithTag ("Player");
		GameObject checkpoint = GameObject.FindWithTag ("CheckPoint");
		if (car && checkpoint) {
			car.transform.position = checkpoint.transform.position;
			car.SendMessage ("OnTriggerEnter", checkpoint.GetComponent<Collider> ());
		}
	}

	static void Step () {
		PlayerLoop.Step (1f);
		string line = string.Format ("scene {0}, Mode {1}, Level {2}", Application.loadedLevelName,
			PlayerPrefs.GetInt ("Mode"), PlayerPrefs.GetInt ("Level"));
		GameObject camera = GameObject.Find ("Main Camera");
		if (camera) {
			PlayArea area = camera.GetComponent<PlayArea> ();
			line += string.Format (", time {0}, checkpoints reached {1}, level complete {2}, stars {3}",
				area.timeText.text, area.currentObj, area.CompleteCan.enabled,
				new[] { area.Star1, area.star2, area.star3 }.Count (star => star.sprite));
		}
		Console.WriteLine (line + ", unlockLevel " + PlayerPrefs.GetInt ("unlockLevel"));
	}
}
