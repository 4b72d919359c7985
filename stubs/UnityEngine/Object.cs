// Stand-in for the Unity engine, not the engine: the scene's objects and components in plain C#,
// with only the members the game's scripts call and the few a host needs to drive them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		// As in the engine, a destroyed object counts as null.
		static bool isNull (Object o) { return o is null || !o.alive; }
		public static implicit operator bool (Object o) { return !isNull (o); }
		public static bool operator == (Object a, Object b) { return ReferenceEquals (a, b) || isNull (a) && isNull (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return base.GetHashCode (); }

		internal virtual void Remove () { destroyed = true; }

		/// <summary>
		/// Only a GameObject can be copied here, and any other Object fails the cast; Unity's
		/// Instantiate also copies components.
		/// </summary>
		public static Object Instantiate (Object original) {
			Transform t = ((GameObject)original).transform;
			return Instantiate (original, t.position, t.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Awaken ();
			return copy;
		}

		/// <summary>
		/// With no delay the object is removed at once, so it already counts as null on the next
		/// line; Unity waits until the end of the current frame.
		/// </summary>
		public static void Destroy (Object obj, float t = 0f) {
			if (t > 0)
				PlayerLoop.DestroyLater (obj, t);
			else
				obj.Remove ();
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			g.kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			scene.Add (this);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
			Awaken ();
		}

		void Attach (Component c) {
			c.gameObject = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			Attach (c);
			Awaken ();
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>This object's components and those of its active descendants, in hierarchy order.</summary>
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> ();
			Collect (found);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found) {
			found.AddRange (components.OfType<T> ());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					child.gameObject.Collect (found);
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		/// <summary>Calls the method of that name on each script here, private ones too.</summary>
		public void SendMessage (string methodName, object value) {
			// A name that no script here has is passed over quietly, whereas Unity's SendMessage
			// by default reports a missing receiver as an error.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ())
				b.Call (methodName, value);
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (g => g.activeInHierarchy && g.name == name);
		}

		/// <summary>
		/// A tag that is not defined simply finds nothing here, whereas Unity throws for it.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }

		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.Where (g => g.activeInHierarchy && g.tag == tag).ToArray ();
		}

		// Awake runs once per script, when it first stands on an active object.
		internal void Awaken () {
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour> ())
				if (!b.awoken && b.alive) {
					b.awoken = true;
					b.Call ("Awake");
				}
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
				if (!(c is Transform))
					copy.Attach (c.Clone ());
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		/// <summary>Takes this object and its descendants out of the scene, destroying them or not.</summary>
		internal void Unlist (bool destroy) {
			destroyed |= destroy;
			scene.Remove (this);
			foreach (Transform child in transform.children)
				child.gameObject.Unlist (destroy);
		}

		internal override void Remove () {
			transform.parent = null;
			Unlist (true);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool alive { get { return !destroyed && gameObject.alive; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }

		internal virtual Component Clone () { return (Component)MemberwiseClone (); }

		internal override void Remove () {
			destroyed = true;
			gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}
}
