using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, no saved settings and a time scale of 1, since the engine's
/// state is static.
/// </summary>
public abstract class EngineTest {
	protected EngineTest () {
		foreach (string kept in new[] { "Sound", "Add" })
			if (GameObject.Find (kept))
				UnityEngine.Object.Destroy (GameObject.Find (kept));
		Application.LoadLevel ("");
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
	}

	/// <summary>The "Main" scene after its first frames, with the given Mode and Level stored.</summary>
	protected static PlayArea Round (int mode, int level = 1) {
		Application.LoadLevel ("Main");
		PlayerPrefs.SetInt ("Mode", mode);
		PlayerPrefs.SetInt ("Level", level);
		Scenes.PersistentObjects ();
		Scenes.RegisterLevels ();
		PlayArea area = Scenes.MainScene ();
		Step (2);
		return area;
	}

	protected static GameObject Car { get { return GameObject.FindWithTag ("Player"); } }

	protected static void ReachCheckPoint () { Program.ReachCheckPoint (); }

	protected static void Step (int frames, float seconds = 0.1f) {
		for (int i = 0; i < frames; i++)
			PlayerLoop.Step (seconds);
	}

	/// <summary>What the scripts print while act runs: the ad stand-in and Gizmos write there.</summary>
	protected static string Printed (Action act) {
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			act ();
		} finally {
			Console.SetOut (old);
		}
		return output.ToString ();
	}
}
