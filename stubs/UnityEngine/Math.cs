// Stand-in for Unity (UnityEngine): vectors, colours, Mathf and Random, only the members the game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public override string ToString(){ return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString(){ return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	// Only the angle about z is kept: the game is 2D.
	public struct Quaternion {
		public float z;
		/// <summary>
		/// Only z is kept and x and y are ignored, unlike Unity, which builds a full rotation from
		/// all three angles.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z){ return new Quaternion { z = z }; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1.0f){ this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Abs(float f){ return Math.Abs(f); }
		public static int Abs(int i){ return Math.Abs(i); }
		public static float Sign(float f){ return f >= 0 ? 1.0f : -1.0f; }
		public static float Sin(float f){ return (float)Math.Sin(f); }
		public static float Cos(float f){ return (float)Math.Cos(f); }
		public static float Atan2(float y, float x){ return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f){ return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p){ return (float)Math.Pow(f, p); }
		public static float Floor(float f){ return (float)Math.Floor(f); }
		public static float Ceil(float f){ return (float)Math.Ceiling(f); }
		public static float Round(float f){ return (float)Math.Round(f); }
		public static int FloorToInt(float f){ return (int)Math.Floor(f); }
		public static int RoundToInt(float f){ return (int)Math.Round(f); }
		public static float Min(float a, float b){ return a < b ? a : b; }
		/// <summary>
		/// An empty array throws here, unlike Unity, which returns 0.
		/// </summary>
		public static float Min(params float[] values){ float m = values[0]; foreach(float v in values) if(v < m) m = v; return m; }
		public static int Min(int a, int b){ return a < b ? a : b; }
		public static float Max(float a, float b){ return a > b ? a : b; }
		public static int Max(int a, int b){ return a > b ? a : b; }
	}

	public static class Random {
		// Seeded, so that a run with the same input plays the same
		internal static System.Random rnd = new System.Random(0);
		public static int Range(int min, int max){ return max <= min ? min : rnd.Next(min, max); }
	}
}
