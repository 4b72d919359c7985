// Stand-in for the Unity engine, not the engine: scripts, coroutines, time and the frame loop that a
// host drives with PlayerLoop.Step. There is no physics simulation and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	/// <summary>A running coroutine, as StartCoroutine hands it back for StopCoroutine.</summary>
	public sealed class Coroutine {
		internal IEnumerator body;
		internal string name;
		internal int frame;
		internal double at;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		List<Coroutine> routines = new List<Coroutine> ();

		internal bool running { get { return alive && enabled && gameObject.activeInHierarchy; } }

		internal object Call (string methodName, object value = null) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			try {
				return method.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		public void StartCoroutine (string methodName) { Run ((IEnumerator)Call (methodName), methodName); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Run (routine, null); }

		public void StopCoroutine (string methodName) { routines.RemoveAll (r => r.name == methodName); }

		public void StopCoroutine (Coroutine routine) { routines.Remove (routine); }

		public static void print (object message) { Console.WriteLine (message); }

		// A coroutine runs at once up to its first yield, as in the engine.
		Coroutine Run (IEnumerator body, string name) {
			Coroutine r = new Coroutine { body = body, name = name };
			routines.Add (r);
			Resume (r);
			return r;
		}

		void Resume (Coroutine r) {
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = PlayerLoop.frame + 1;
			r.at = PlayerLoop.time + (wait == null ? 0 : wait.seconds);
		}

		internal void RunRoutines () {
			foreach (Coroutine r in routines.ToArray ())
				if (routines.Contains (r) && PlayerLoop.frame >= r.frame && PlayerLoop.time >= r.at)
					Resume (r);
		}

		internal override Component Clone () {
			MonoBehaviour b = (MonoBehaviour)base.Clone ();
			b.routines = new List<Coroutine> ();
			b.awoken = b.started = false;
			return b;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	/// <summary>The engine's frame: Start, FixedUpdate, Update, coroutines and delayed destroys, LateUpdate.</summary>
	public static class PlayerLoop {
		internal static int frame;
		internal static double time;
		static List<(Object target, double at)> doomed = new List<(Object, double)> ();

		internal static void DestroyLater (Object target, float seconds) { doomed.Add ((target, time + seconds)); }

		/// <summary>Runs one frame of that many seconds, scaled by Time.timeScale, for the active objects.</summary>
		public static void Step (float seconds) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			MonoBehaviour[] live = GameObject.scene.Where (g => g.activeInHierarchy)
				.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
			Each (live, b => {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			});
			Each (live, b => b.Call ("FixedUpdate"));
			Each (live, b => b.Call ("Update"));
			Each (live, b => b.RunRoutines ());
			foreach (var d in doomed.Where (d => d.at <= time).ToArray ()) {
				doomed.Remove (d);
				Object.Destroy (d.target);
			}
			Each (live, b => b.Call ("LateUpdate"));
		}

		static void Each (MonoBehaviour[] live, Action<MonoBehaviour> act) {
			foreach (MonoBehaviour b in live)
				if (b.running)
					act (b);
		}
	}
}
