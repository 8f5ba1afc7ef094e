// Stand-in for Unity's maths types: Vector2, Vector3, Quaternion (left-handed, Euler order ZXY), Matrix4x4, Rect, Color, Mathf, Random, Ray.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => MathF.Sqrt (sqrMagnitude);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => "(" + Mathf.F (x) + ", " + Mathf.F (y) + ")";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt (sqrMagnitude);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		/// <summary>
		/// Any index other than 0 or 1 gives z here, and there is no setter; Unity's indexer throws
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static float Angle (Vector3 a, Vector3 b)
		{
			float d = MathF.Sqrt (a.sqrMagnitude * b.sqrMagnitude);
			return d < 1e-15f ? 0 : MathF.Acos (Mathf.Clamp (Dot (a, b) / d, -1, 1)) * Mathf.Rad2Deg;
		}
		public override string ToString () => "(" + Mathf.F (x) + ", " + Mathf.F (y) + ", " + Mathf.F (z) + ")";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad / 2, s = MathF.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, MathF.Cos (h));
		}
		// Z first, then X, then Y.
		public static Quaternion Euler (float x, float y, float z) => AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);
		public static Quaternion Inverse (Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion (-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}
		public static Quaternion LookRotation (Vector3 forward) => LookRotation (forward, Vector3.up);
		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			var f = forward.normalized;
			// A zero forward vector gives identity silently here, while Unity also logs that the
			// look rotation viewing vector is zero.
			if (f.sqrMagnitude < 1e-10f)
				return identity;
			var r = Vector3.Cross (up, f).normalized;
			if (r.sqrMagnitude < 1e-10f)
				r = Vector3.Cross (Vector3.forward * (f.y > 0 ? -1 : 1), f).normalized;
			var u = Vector3.Cross (f, r);
			// Rows are the images of right, up and forward (System.Numerics maps row vectors).
			var q = N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1));
			return new Quaternion (q.X, q.Y, q.Z, q.W);
		}
		internal Quaternion Norm ()
		{
			float n = MathF.Sqrt (x * x + y * y + z * z + w * w);
			return n > 0 ? new Quaternion (x / n, y / n, z / n, w / n) : identity;
		}
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x), ex, ey, ez;
				if (MathF.Abs (m12) < 0.99999f) {
					ex = MathF.Asin (-m12);
					ey = MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					ez = MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				} else {
					ex = m12 < 0 ? MathF.PI / 2 : -MathF.PI / 2;
					ey = MathF.Atan2 (-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				return new Vector3 (Deg (ex), Deg (ey), Deg (ez));
			}
			set => this = Euler (value);
		}
		static float Deg (float r) { float d = r * Mathf.Rad2Deg % 360 + 360; return d >= 360 ? d - 360 : d; }
	}

	// Elements kept as row r, column c in n.M(r+1)(c+1); points are column vectors as in Unity.
	public struct Matrix4x4
	{
		internal N.Matrix4x4 n;
		Matrix4x4 (N.Matrix4x4 m) { n = m; }
		public static Matrix4x4 identity => new Matrix4x4 (N.Matrix4x4.Identity);
		public static Matrix4x4 TRS (Vector3 p, Quaternion q, Vector3 s)
		{
			var c0 = q * new Vector3 (s.x, 0, 0);
			var c1 = q * new Vector3 (0, s.y, 0);
			var c2 = q * new Vector3 (0, 0, s.z);
			return new Matrix4x4 (new N.Matrix4x4 (c0.x, c1.x, c2.x, p.x, c0.y, c1.y, c2.y, p.y, c0.z, c1.z, c2.z, p.z, 0, 0, 0, 1));
		}
		public Matrix4x4 inverse => N.Matrix4x4.Invert (n, out var r) ? new Matrix4x4 (r) : new Matrix4x4 ();
		public Vector3 MultiplyPoint3x4 (Vector3 v) => MultiplyVector (v) + new Vector3 (n.M14, n.M24, n.M34);
		public Vector3 MultiplyVector (Vector3 v) => new Vector3 (
			n.M11 * v.x + n.M12 * v.y + n.M13 * v.z,
			n.M21 * v.x + n.M22 * v.y + n.M23 * v.z,
			n.M31 * v.x + n.M32 * v.y + n.M33 * v.z);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center { get => new Vector2 (x + width / 2, y + height / 2); set { x = value.x - width / 2; y = value.y - height / 2; } }
		public bool Contains (Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public bool Contains (Vector3 p) => Contains ((Vector2)p);
		public override string ToString () => "(x:" + Mathf.F (x, "F2") + ", y:" + Mathf.F (y, "F2") + ", width:" + Mathf.F (width, "F2") + ", height:" + Mathf.F (height, "F2") + ")";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1);
		public static Color black => new Color (0, 0, 0);
		public static Color red => new Color (1, 0, 0);
		public static Color clear => new Color (0, 0, 0, 0);
		public static Color Lerp (Color x, Color y, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public override string ToString () => "RGBA(" + Mathf.F (r, "F3") + ", " + Mathf.F (g, "F3") + ", " + Mathf.F (b, "F3") + ", " + Mathf.F (a, "F3") + ")";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint (float d) => origin + direction * d;
	}

	public static class Mathf
	{
		public const float PI = MathF.PI, Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		internal static string F (float v, string f = "F1") => v.ToString (f, CultureInfo.InvariantCulture);
		public static float Abs (float v) => MathF.Abs (v);
		public static float Min (float a, float b) => a < b ? a : b;
		public static float Max (float a, float b) => a > b ? a : b;
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp (v, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float PingPong (float t, float length) => length - Abs (t - MathF.Floor (t / (2 * length)) * 2 * length - length);
		public static float Round (float v) => MathF.Round (v);
		public static int RoundToInt (float v) => (int)MathF.Round (v);
		public static float Pow (float v, float p) => MathF.Pow (v, p);
		public static float Cos (float v) => MathF.Cos (v);
	}

	public static class Random
	{
		/// <summary>
		/// The generator starts from seed 0, so every run yields the same sequence until seed is
		/// set; Unity seeds its generator differently on each start.
		/// </summary>
		static System.Random rng = new System.Random (0);
		static int s;
		public static int seed { get => s; set { s = value; rng = new System.Random (value); } }
		public static float value => (float)(rng.Next (16777217) / 16777216.0);
		public static int Range (int min, int max) => max > min ? min + rng.Next (max - min) : min;
		public static float Range (float min, float max) => min + (max - min) * value;
		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true) {
					var v = new Vector2 (value * 2 - 1, value * 2 - 1);
					if (v.sqrMagnitude <= 1)
						return v;
				}
			}
		}
	}
}
