// Stand-in for the Unity engine, not the engine: vectors, rotations and helpers, written from the
// maths. Space is Y-up and left-handed: yaw turns +z toward +x, and Euler angles apply z, then x, then y.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>Turns the direction along the great circle and blends the length linearly; t is clamped to 0..1.</summary>
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			float ma = a.magnitude, mb = b.magnitude;
			Vector3 straight = a + (b - a) * t;
			if (ma == 0 || mb == 0)
				return straight;
			double angle = Math.Acos (Math.Clamp ((a.x * b.x + a.y * b.y + a.z * b.z) / (ma * mb), -1, 1));
			double sin = Math.Sin (angle);
			if (sin < 1e-5)
				return straight;
			Vector3 direction = (a / ma * (float)Math.Sin ((1 - t) * angle) + b / mb * (float)Math.Sin (t * angle)) / (float)sin;
			return direction * (ma + (mb - ma) * t);
		}

		public override string ToString () { return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion Euler (float x, float y, float z) {
			return Axis (new Vector3 (0, 1, 0), y) * Axis (new Vector3 (1, 0, 0), x) * Axis (new Vector3 (0, 0, 1), z);
		}

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		static Quaternion Axis (Vector3 axis, float degrees) {
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin (half);
			return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (half));
		}

		/// <summary>The rotation whose forward axis points along forward, with no roll.</summary>
		internal static Quaternion LookRotation (Vector3 forward) {
			float m = forward.magnitude;
			if (m == 0)
				return identity;
			return Euler (Degrees (Math.Asin (-forward.y / m)), Degrees (Math.Atan2 (forward.x, forward.z)), 0);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		/// <summary>Read off the rotation matrix R = Ry Rx Rz, each angle in 0..360.</summary>
		public Vector3 eulerAngles {
			get {
				double sinX = -2 * (y * z - w * x);
				if (Math.Abs (sinX) < 0.99999)
					return new Vector3 (Degrees (Math.Asin (sinX)),
						Degrees (Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
						Degrees (Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
				// Pitched straight up or down, roll and yaw share one axis: roll is taken as 0.
				return new Vector3 (Degrees (Math.PI / 2 * Math.Sign (sinX)),
					Degrees (Math.Atan2 (-2 * (x * z - w * y), 1 - 2 * (y * y + z * z))), 0);
			}
		}

		static float Degrees (double radians) {
			float d = (float)((radians * 180 / Math.PI % 360 + 360) % 360);
			return d >= 360 ? 0 : d;
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }

		/// <summary>Lerp along the shorter turn between two angles in degrees.</summary>
		public static float LerpAngle (float a, float b, float t) {
			float delta = ((b - a) % 360 + 540) % 360 - 180;
			return a + delta * Math.Clamp (t, 0f, 1f);
		}

		public static float Floor (float f) { return (float)Math.Floor (f); }
	}

	public static class Random {
		static System.Random source = new System.Random ();
		/// <summary>An integer from min up to max, max excluded.</summary>
		public static int Range (int min, int max) { return source.Next (min, max); }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}
}
