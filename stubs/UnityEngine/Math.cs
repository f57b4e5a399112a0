// Stand-in for Unity's engine, not Unity itself: vectors, rotations and the like, as Unity has them.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Numerics.Vector3 N { get { return new Numerics.Vector3(x, y, z); } }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return N.Length(); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return N.GetHashCode(); }
	}

	// Euler angles are in degrees, applied about z, then x, then y.
	public struct Quaternion
	{
		Numerics.Quaternion q;

		Quaternion (Numerics.Quaternion q) { this.q = q; }
		internal Vector3 Turn (Vector3 v) { return new Vector3(Numerics.Vector3.Transform(v.N, q)); }
		internal Quaternion Then (Quaternion next) { return new Quaternion(Numerics.Quaternion.Normalize(q * next.q)); }
		internal Quaternion Inverse () { return new Quaternion(Numerics.Quaternion.Inverse(q)); }

		public static Quaternion identity { get { return new Quaternion(Numerics.Quaternion.Identity); } }

		public static Quaternion Euler (Vector3 euler)
		{
			const float radians = (float)(Math.PI / 180);
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * radians, euler.x * radians, euler.z * radians));
		}

		public Vector3 eulerAngles {
			get {
				Vector3 f = Turn(Vector3.forward), r = Turn(new Vector3(1, 0, 0)), u = Turn(new Vector3(0, 1, 0));
				if (Math.Abs(f.y) > 0.99999f)
					return new Vector3(Degrees(Math.Asin(-Math.Sign(f.y))), Degrees(Math.Atan2(-r.z, r.x)), 0);
				return new Vector3(Degrees(Math.Asin(-f.y)), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
			}
			set { this = Euler(value); }
		}

		static float Degrees (double radians)
		{
			float degrees = (float)((radians * 180 / Math.PI % 360 + 360) % 360);
			return degrees >= 360 ? 0 : degrees;
		}

		// Turns +z onto forward, with y up.
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f == Vector3.zero)
				return identity;
			return Euler(new Vector3(Degrees(Math.Asin(-f.y)), Degrees(Math.Atan2(f.x, f.z)), 0));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(Numerics.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
		}
	}

	public struct Rect
	{
		public float width;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int Range (int min, int max) { return generator.Next(min, max); }
	}
}
