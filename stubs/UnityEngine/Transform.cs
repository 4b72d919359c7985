// Stand-in for the Unity engine, not the engine: poses in a parent chain (no scale) and UI rectangles.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the local pose, so the world pose follows the new parent.</summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world pose and changes the local one; here the local
			// pose stays, so the object jumps to follow its new parent.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position += rotation * translation; }

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }

		public Vector3 InverseTransformPoint (float x, float y, float z) {
			return InverseTransformDirection (new Vector3 (x, y, z) - position);
		}

		public Vector3 InverseTransformDirection (Vector3 direction) {
			return Quaternion.Inverse (rotation) * direction;
		}
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
	}

	public struct Rect {
		public float width, height;
	}
}
