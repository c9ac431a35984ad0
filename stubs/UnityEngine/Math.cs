// Stand-in for the Unity engine (UnityEngine): vectors, rotations, colours, layer masks, maths,
// random numbers and time, only the members this project calls.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		// In degrees, from 0 to 180.
		public static float Angle(Vector3 from, Vector3 to) {
			float lengths = from.magnitude * to.magnitude;
			return lengths == 0 ? 0 : (float)(Math.Acos(Math.Clamp(Dot(from, to) / lengths, -1, 1)) * 180 / Math.PI);
		}

		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Turns the forward axis (z) towards the direction, keeping up as near the y axis as it can:
		// a turn about y by the heading, then about x by the pitch.
		public static Quaternion LookRotation(Vector3 forward) {
			double heading = Math.Atan2(forward.x, forward.z) / 2;
			double pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			float ch = (float)Math.Cos(heading), sh = (float)Math.Sin(heading), cp = (float)Math.Cos(pitch), sp = (float)Math.Sin(pitch);
			return new Quaternion(ch * sp, sh * cp, -sh * sp, ch * cp);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red => new Color(1, 0, 0);
		public static Color white => new Color(1, 1, 1);
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		// Goes up from 0 to length and back down, over and over.
		public static float PingPong(float t, float length) {
			float repeated = t - (float)Math.Floor(t / (length * 2)) * length * 2;
			return length - Math.Abs(repeated - length);
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		// From min up to but not including max.
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}
}
