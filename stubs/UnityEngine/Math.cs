// Stand-in for the Unity engine: the value types and maths that the game's scripts use.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public void Set(float newX, float newY) {
			x = newX;
			y = newY;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public override string ToString() { return string.Format("({0}, {1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Unity prints each component with a fixed count of decimals; this stub uses .NET's
		/// default float form, so the host shows (3, -2, 0).
		/// </summary>
		public override string ToString() { return string.Format("({0}, {1}, {2})", x, y, z); }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public void Set(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Unity's identity has w = 1; this stub's struct holds no values.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)System.Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Max(float a, float b) { return System.Math.Max(a, b); }
		public static int Max(int a, int b) { return System.Math.Max(a, b); }
	}

	public static class Random
	{
		private static System.Random sRandom = new System.Random();

		/// <summary>
		/// A float between min and max, both ends included.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }

		/// <summary>
		/// An int from min up to max, max excluded.
		/// </summary>
		public static int Range(int min, int max) { return sRandom.Next(min, max); }
	}
}
