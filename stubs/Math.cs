// Stand-in for the Unity engine: the value types and maths that the scripts use. Angles are in
// degrees; Euler yaw turns about y with 0 facing +z, as in Unity.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		internal float largest => Math.Max(Math.Abs(x), Math.Max(Math.Abs(y), Math.Abs(z)));
	}

	public struct Vector4
	{
		internal float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion
	{
		internal float x, y, z, w;

		Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		/// <summary>Turns about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z) => Axis(0f, 1f, 0f, y).Times(Axis(1f, 0f, 0f, x)).Times(Axis(0f, 0f, 1f, z));

		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double h = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

		/// <summary>Unity's a * b: b's turn first, then this one.</summary>
		internal Quaternion Times(Quaternion b) => new Quaternion(
			w * b.x + x * b.w + y * b.z - z * b.y,
			w * b.y - x * b.z + y * b.w + z * b.x,
			w * b.z + x * b.y - y * b.x + z * b.w,
			w * b.w - x * b.x - y * b.y - z * b.z);

		internal Vector3 Turn(Vector3 v)
		{
			Quaternion r = Times(new Quaternion(v.x, v.y, v.z, 0f)).Times(Inverse());
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator +(Color p, Color q) => new Color(p.r + q.r, p.g + q.g, p.b + q.b, p.a + q.a);

		public static Color operator -(Color p, Color q) => new Color(p.r - q.r, p.g - q.g, p.b - q.b, p.a - q.a);

		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = PI / 180f;

		public static float Sin(float f) => (float)Math.Sin(f);

		public static float Cos(float f) => (float)Math.Cos(f);

		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

		public static float Sqrt(float f) => (float)Math.Sqrt(f);

		public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	}

	/// <summary>Random numbers from a fixed seed, so that a run repeats; Player.Reset seeds it anew.</summary>
	public static class Random
	{
		internal static System.Random rng = new System.Random(1);

		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);

		/// <summary>The int form leaves max out, as Unity's does.</summary>
		public static int Range(int min, int max) => rng.Next(min, max);
	}
}
