// Stand-in for the Unity engine, not the engine: saved settings (kept in memory), prefabs and scene loading.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		/// <summary>A missing key reads 0.</summary>
		public static int GetInt (string key) { return ints.TryGetValue (key, out int value) ? value : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Resources {
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		/// <summary>For the host: takes the object out of the scene and serves it under that path.</summary>
		public static void Register (string path, GameObject prefab) {
			prefab.Unlist (false);
			prefabs [path] = prefab;
		}

		/// <summary>The registered prefab, else a blank object named after the path for the missing art.</summary>
		public static Object Load (string path) {
			if (prefabs.TryGetValue (path, out GameObject prefab))
				return prefab;
			GameObject blank = new GameObject (path);
			blank.Unlist (false);
			return blank;
		}
	}

	public static class Application {
		public static string loadedLevelName = "";

		/// <summary>Removes every object that DontDestroyOnLoad does not keep; the host builds the new scene.</summary>
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			foreach (GameObject g in GameObject.scene.Where (g => g.transform.parent is null && !g.kept).ToArray ())
				Object.Destroy (g);
		}
	}
}
