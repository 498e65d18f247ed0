// Stand-in for Unity's math types: Vector2, Vector3, Quaternion, Matrix4x4, Rect, Color, Mathf and Random.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public void Normalize()
		{
			float m = (float)Math.Sqrt(x * x + y * y);
			this = m > 1e-5f ? new Vector2(x / m, y / m) : zero;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public void Normalize()
		{
			float m = magnitude;
			this = m > 1e-5f ? this / m : new Vector3(0, 0, 0);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0, 1);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		Quaternion(Numerics.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		Numerics.Quaternion ToNumerics()
		{
			return new Numerics.Quaternion(x, y, z, w);
		}

		public static Quaternion identity
		{
			get { return new Quaternion(Numerics.Quaternion.Identity); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			float toRadians = (float)Math.PI / 180;
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians));
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(Numerics.Quaternion.Inverse(q.ToNumerics()));
		}

		internal static Quaternion LookRotation(Vector3 forward)
		{
			double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			float toDegrees = 180 / (float)Math.PI;
			return Euler(-(float)Math.Atan2(forward.y, flat) * toDegrees, (float)Math.Atan2(forward.x, forward.z) * toDegrees, 0);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.ToNumerics() * b.ToNumerics());
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Numerics.Vector3 r = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), q.ToNumerics());
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public struct Matrix4x4
	{
		Numerics.Matrix4x4 m;

		// Unity's single index runs down the columns: index = row + 4 * column.
		public float this[int index]
		{
			get { return m[index % 4, index / 4]; }
			set { m[index % 4, index / 4] = value; }
		}

		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			float f = 1 / (float)Math.Tan(fov * Math.PI / 360);
			Matrix4x4 p = new Matrix4x4();
			p[0] = f / aspect;
			p[5] = f;
			p[10] = (zFar + zNear) / (zNear - zFar);
			p[11] = -1;
			p[14] = 2 * zFar * zNear / (zNear - zFar);
			return p;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Log(float f)
		{
			return (float)Math.Log(f);
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}
	}

	public static class Random
	{
		internal static System.Random source;

		public static float Range(float min, float max)
		{
			// Unlike Unity, whose float Range can return max itself, NextDouble stays below 1, so
			// max is never returned; source has no initializer, so Range throws until it is
			// assigned, whereas Unity's generator needs no setup.
			return min + (float)source.NextDouble() * (max - min);
		}
	}
}
