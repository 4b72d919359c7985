// Stand-in for the Unity engine, not the engine: the components the scripts touch, holding their state.
// Nothing here simulates physics, plays sound or animation, or draws; Gizmos write a line to the console.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1;

		/// <summary>An impulse changes the velocity by force / mass at once.</summary>
		public void AddForce (Vector3 force, ForceMode mode) { velocity += force / mass; }
	}

	public class Collider : Component { }

	public class WheelCollider : Collider {
		public float steerAngle, motorTorque, brakeTorque;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Vector3 point;
		public Collider thisCollider;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Mesh : Object { }

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AnimationState {
		public float speed = 1;
	}

	/// <summary>Remembers the clip last played; a clip's state is made when first asked for.</summary>
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public void Play (string animation) { playing = animation; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class Canvas : Behaviour { }

	public static class Gizmos {
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to) { Console.WriteLine ("Gizmos line " + from + " " + to); }
		public static void DrawWireSphere (Vector3 center, float radius) { Console.WriteLine ("Gizmos sphere " + center + " " + radius); }
	}
}
