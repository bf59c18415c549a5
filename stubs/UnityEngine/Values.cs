// Stand-in for the game engine: the value types and maths helpers the scripts call.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Exact equality on each component; Unity's Vector3 == also counts vectors within a tiny
		/// distance as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public float w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }

		public static bool operator ==(Color p, Color q) { return p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a; }
		public static bool operator !=(Color p, Color q) { return !(p == q); }

		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		/// <summary>
		/// Names white, green and grey for those exact values; Unity gives "RGBA(r, g, b, a)" for
		/// every colour.
		/// </summary>
		public override string ToString() {
			return this == white ? "white" : this == green ? "green" : this == grey ? "grey" : string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }

		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random {
		private static System.Random random = new System.Random();

		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
