using UnityEngine;

/// <summary>
/// The guiding arrow: while Flag is set it turns each frame to face the active checkpoint, the object
/// PlayArea tags "CheckPoint". PlayArea clears Flag when the round ends.
/// </summary>
public class LookAtArrow : MonoBehaviour {

	public bool Flag = true;

	void Update () {
		if (Flag) {
			GameObject target = GameObject.FindWithTag ("CheckPoint");
			if (target)
				transform.LookAt (target.transform);
		}
	}
}
