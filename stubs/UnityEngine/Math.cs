// Stand-in for the Unity engine (UnityEngine): the plain value types and math the game's scripts
// use, with Unity 3.x meanings. Not the engine.
using System;
using System.Globalization;

namespace UnityEngine
{
	// How the value types print: one decimal (colours three), invariant culture, no "-0.0".
	internal static class Format
	{
		internal static string Number(float value, int decimals)
		{
			double rounded = Math.Round(value, decimals);
			if (rounded == 0)
				rounded = 0;
			return rounded.ToString("F" + decimals, CultureInfo.InvariantCulture);
		}

		internal static string List(int decimals, params float[] values)
		{
			return "(" + string.Join(", ", Array.ConvertAll(values, value => Number(value, decimals))) + ")";
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector2(Vector3 vector) { return new Vector2(vector.x, vector.y); }
		public static implicit operator Vector3(Vector2 vector) { return new Vector3(vector.x, vector.y, 0f); }
	}

	public struct Vector3
	{
		// Two vectors closer than this are equal, as the engine's == treats them.
		const float Tolerance = 0.00001f;

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				return length > Tolerance ? this / length : zero;
			}
		}

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		// The direction mirrored on the surface with this normal.
		public static Vector3 Reflect(Vector3 direction, Vector3 normal)
		{
			return direction - 2f * Dot(direction, normal) * normal;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float factor) { return new Vector3(a.x * factor, a.y * factor, a.z * factor); }
		public static Vector3 operator *(float factor, Vector3 a) { return a * factor; }
		public static Vector3 operator /(Vector3 a, float divisor) { return new Vector3(a.x / divisor, a.y / divisor, a.z / divisor); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < Tolerance; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return Format.List(1, x, y, z); }
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Turns z degrees about z first, then x about x, then y about y, as the engine does.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Turn(y, Vector3.up) * Turn(x, Vector3.right) * Turn(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 angles) { return Euler(angles.x, angles.y, angles.z); }

		static Quaternion Turn(float degrees, Vector3 axis)
		{
			double half = degrees * Mathf.Deg2Rad / 2;
			Vector3 part = axis * (float)Math.Sin(half);
			return new Quaternion(part.x, part.y, part.z, (float)Math.Cos(half));
		}

		// The turn back (the rotations here are all of unit length).
		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			Vector3 first = new Vector3(a.x, a.y, a.z);
			Vector3 second = new Vector3(b.x, b.y, b.z);
			Vector3 part = a.w * second + b.w * first + Vector3.Cross(first, second);
			return new Quaternion(part.x, part.y, part.z, a.w * b.w - Vector3.Dot(first, second));
		}

		// The point turned by this rotation.
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 twice = 2f * Vector3.Cross(axis, point);
			return point + rotation.w * twice + Vector3.Cross(axis, twice);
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
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

		public override string ToString() { return Format.List(3, r, g, b, a); }
	}

	// A screen rectangle from its lower left corner.
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float x { get; }
		public float y { get; }
		public float width { get; }
		public float height { get; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		public bool Contains(Vector3 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Abs(float value) { return Math.Abs(value); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }

		// From a to b by t, with t kept within 0..1.
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }

		// The nearest whole number; a half goes to the even one.
		public static int RoundToInt(float value) { return (int)Math.Round(value); }

		// 1 for zero or more, -1 below zero.
		public static float Sign(float value) { return value >= 0f ? 1f : -1f; }

		// Goes up from 0 to length and back down as t grows.
		public static float PingPong(float t, float length)
		{
			double phase = t - Math.Floor(t / (2 * length)) * 2 * length;
			return length - (float)Math.Abs(phase - length);
		}
	}

	// UnityEngine.Random: one shared generator.
	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// From 0 to 1, both included.
		public static float value { get { return generator.Next(1000001) / 1000000f; } }

		// From min to max, both included.
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct Plane
	{
		readonly Vector3 normal;
		readonly Vector3 point;

		public Plane(Vector3 normal, Vector3 point)
		{
			this.normal = normal.normalized;
			this.point = point;
		}

		// True when the ray meets the plane ahead of its origin; enter is how far along the ray.
		public bool Raycast(Ray ray, out float enter)
		{
			float approach = Vector3.Dot(ray.direction, normal);
			enter = approach == 0f ? 0f : Vector3.Dot(point - ray.origin, normal) / approach;
			return approach != 0f && enter > 0f;
		}
	}

	// An axis-aligned box.
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; }
		public Vector3 size { get; }
		public Vector3 min { get { return center - size / 2f; } }
		public Vector3 max { get { return center + size / 2f; } }

		// True when the ray passes through the box; distance is where it enters (0 from inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			float enter = float.NegativeInfinity;
			float leave = float.PositiveInfinity;
			Span(ray.origin.x, ray.direction.x, min.x, max.x, ref enter, ref leave);
			Span(ray.origin.y, ray.direction.y, min.y, max.y, ref enter, ref leave);
			Span(ray.origin.z, ray.direction.z, min.z, max.z, ref enter, ref leave);
			distance = Math.Max(enter, 0f);
			return enter <= leave && leave >= 0f;
		}

		// Narrows enter..leave to the part of the ray between low and high on one axis.
		static void Span(float origin, float direction, float low, float high, ref float enter, ref float leave)
		{
			if (direction == 0f)
			{
				if (origin < low || origin > high)
					leave = float.NegativeInfinity;
				return;
			}
			float first = (low - origin) / direction;
			float second = (high - origin) / direction;
			enter = Math.Max(enter, Math.Min(first, second));
			leave = Math.Min(leave, Math.Max(first, second));
		}
	}
}
