// Stand-in for the Unity engine (not the real engine): vectors, rectangles, colours and matrices.
using System;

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

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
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

		public void Set(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		/// <summary>
		/// Components compare exactly here, whereas Unity's operator == treats two vectors as equal
		/// when they differ by less than about 1e-5.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Vector3 && this == (Vector3)o;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}
	}

	public struct Rect
	{
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			// Each value prints in the default float format, so 1 prints as "1", whereas Unity's
			// Rect.ToString prints two decimals, as in (x:1.00, ...).
			return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
		}
	}

	/// <summary>Components in 0..1.</summary>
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

		public static Color white
		{
			get { return new Color(1, 1, 1, 1); }
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	/// <summary>Only the 2D part is kept (GUI matrices): x' = m00*x + m01*y + m03,
	/// y' = m10*x + m11*y + m13.</summary>
	public struct Matrix4x4
	{
		internal float m00, m01, m03, m10, m11, m13;

		public static Matrix4x4 identity
		{
			get { return new Matrix4x4() { m00 = 1, m11 = 1 }; }
		}

		internal static Matrix4x4 mul(Matrix4x4 a, Matrix4x4 b)
		{
			return new Matrix4x4()
			{
				m00 = a.m00 * b.m00 + a.m01 * b.m10,
				m01 = a.m00 * b.m01 + a.m01 * b.m11,
				m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m03,
				m10 = a.m10 * b.m00 + a.m11 * b.m10,
				m11 = a.m10 * b.m01 + a.m11 * b.m11,
				m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m13,
			};
		}

		internal Vector2 apply(float x, float y)
		{
			return new Vector2(m00 * x + m01 * y + m03, m10 * x + m11 * y + m13);
		}
	}
}
