// Stand-in for Unity's vectors, rotations, matrices, rects and random numbers, as Unity defines them.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public float magnitude { get { return Mathf.Sqrt (x * x + y * y); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public float magnitude { get { return Mathf.Sqrt (Dot (this, this)); } }
		/// <summary>
		/// A zero vector gives NaN components here, where Unity returns the zero vector for one too
		/// short to normalize.
		/// </summary>
		public Vector3 normalized { get { return this * (1 / magnitude); } }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString ()
		{
			return $"({x:0.0}, {y:0.0}, {z:0.0})";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// Unity turns about z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return Turn (new Vector3 (0, 1, 0), y) * Turn (new Vector3 (1, 0, 0), x) * Turn (new Vector3 (0, 0, 1), z);
		}

		static Quaternion Turn (Vector3 axis, float degrees)
		{
			float half = degrees * Mathf.Deg2Rad / 2;
			Vector3 v = axis * Mathf.Sin (half);
			return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (half));
		}

		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 from = fromDirection.normalized, to = toDirection.normalized;
			Vector3 axis = Vector3.Cross (from, to);
			float w = 1 + Vector3.Dot (from, to);
			if (w < 1e-6f) {
				// Opposite directions: half a turn about any axis across them.
				axis = Vector3.Cross (from, Math.Abs (from.x) < 0.9f ? new Vector3 (1, 0, 0) : new Vector3 (0, 1, 0));
				w = 0;
			}
			float length = Mathf.Sqrt (Vector3.Dot (axis, axis) + w * w);
			return new Quaternion (axis.x / length, axis.y / length, axis.z / length, w / length);
		}

		public Vector3 eulerAngles {
			get {
				float pitch = Math.Clamp (2 * (w * x - y * z), -1, 1);
				return new Vector3 (Degrees (Math.Asin (pitch)), Degrees (Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees (Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (double radians)
		{
			return (float)((radians * Mathf.Rad2Deg + 360) % 360);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3 (rotation.x, rotation.y, rotation.z);
			Vector3 twice = Vector3.Cross (axis, point) * 2;
			return point + twice * rotation.w + Vector3.Cross (axis, twice);
		}
	}

	// The rotation and scale part as three columns, and the translation.
	public struct Matrix4x4
	{
		Vector3 a, b, c, t;

		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s)
		{
			return new Matrix4x4 { a = q * new Vector3 (s.x, 0, 0), b = q * new Vector3 (0, s.y, 0), c = q * new Vector3 (0, 0, s.z), t = pos };
		}

		public Vector3 MultiplyVector (Vector3 vector)
		{
			return a * vector.x + b * vector.y + c * vector.z;
		}

		public Matrix4x4 inverse {
			get {
				Vector3 row0 = Vector3.Cross (b, c), row1 = Vector3.Cross (c, a), row2 = Vector3.Cross (a, b);
				float det = Vector3.Dot (a, row0);
				Matrix4x4 m = new Matrix4x4 {
					a = new Vector3 (row0.x, row1.x, row2.x) * (1 / det),
					b = new Vector3 (row0.y, row1.y, row2.y) * (1 / det),
					c = new Vector3 (row0.z, row1.z, row2.z) * (1 / det)
				};
				m.t = m.MultiplyVector (t) * -1;
				return m;
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString ()
		{
			return $"({x:0}, {y:0}, {width:0}, {height:0})";
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;

		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }

		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color green { get { return new Color { g = 1, a = 1 }; } }
	}

	public static class Random
	{
		public static int Range (int min, int max)
		{
			return System.Random.Shared.Next (min, max);
		}
	}
}
