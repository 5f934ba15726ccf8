// Stand-in for Unity's maths types: Vector3, Quaternion (on System.Numerics), Mathf, Color and
// Random. Not Unity: only what the scripts call.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public float sqrMagnitude {
			get {
				return x * x + y * y + z * z;
			}
		}

		public float magnitude {
			get {
				return Mathf.Sqrt(sqrMagnitude);
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a) {
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a) {
			return a * d;
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {

		internal N.Quaternion q;

		internal Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		/// <summary>
		/// Turns about z, then x, then y.
		/// </summary>
		internal static Quaternion Euler (Vector3 euler) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.q * b.q);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 v) {
			N.Vector3 turned = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), rotation.q);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public static class Mathf {

		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Sqrt (float f) { return MathF.Sqrt(f); }
		public static float Pow (float f, float p) { return MathF.Pow(f, p); }
		public static float Sin (float f) { return MathF.Sin(f); }
		public static float Cos (float f) { return MathF.Cos(f); }
		public static float Tan (float f) { return MathF.Tan(f); }
		public static float Asin (float f) { return MathF.Asin(f); }
		public static float Acos (float f) { return MathF.Acos(f); }
		public static float Atan2 (float y, float x) { return MathF.Atan2(y, x); }
		public static float Round (float f) { return MathF.Round(f); }
		public static int RoundToInt (float f) { return (int)MathF.Round(f); }
		public static int Clamp (int value, int min, int max) { return Math.Clamp(value, min, max); }

		public static float Repeat (float t, float length) {
			return Math.Clamp(t - MathF.Floor(t / length) * length, 0f, length);
		}

		public static float PingPong (float t, float length) {
			return length - MathF.Abs(Repeat(t, length * 2f) - length);
		}

		/// <summary>
		/// A black-body approximation between 1000 and 40000 K.
		/// </summary>
		public static Color CorrelatedColorTemperatureToRGB (float kelvin) {
			float t = Math.Clamp(kelvin, 1000f, 40000f) / 100f;
			float r = t <= 66f ? 255f : 329.698727f * MathF.Pow(t - 60f, -0.1332047592f);
			float g = t <= 66f ? 99.4708026f * MathF.Log(t) - 161.119568f : 288.12217f * MathF.Pow(t - 60f, -0.0755148492f);
			float b = t >= 66f ? 255f : t <= 19f ? 0f : 138.517731f * MathF.Log(t - 10f) - 305.044793f;
			return new Color(Math.Clamp(r / 255f, 0f, 1f), Math.Clamp(g / 255f, 0f, 1f), Math.Clamp(b / 255f, 0f, 1f), 1f);
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }

		public static Color HSVToRGB (float H, float S, float V) {
			float h = Mathf.Repeat(H, 1f) * 6f;
			float c = V * S;
			float x = c * (1f - MathF.Abs(h % 2f - 1f));
			float m = V - c;
			switch ((int)h % 6) {
			case 0: return new Color(c + m, x + m, m, 1f);
			case 1: return new Color(x + m, c + m, m, 1f);
			case 2: return new Color(m, c + m, x + m, 1f);
			case 3: return new Color(m, x + m, c + m, 1f);
			case 4: return new Color(x + m, m, c + m, 1f);
			default: return new Color(c + m, m, x + m, 1f);
			}
		}

		public static void RGBToHSV (Color rgb, out float H, out float S, out float V) {
			V = MathF.Max(rgb.r, MathF.Max(rgb.g, rgb.b));
			float c = V - MathF.Min(rgb.r, MathF.Min(rgb.g, rgb.b));
			S = V > 0f ? c / V : 0f;
			if (c == 0f) {
				H = 0f;
			} else if (V == rgb.r) {
				H = Mathf.Repeat((rgb.g - rgb.b) / c / 6f, 1f);
			} else if (V == rgb.g) {
				H = ((rgb.b - rgb.r) / c + 2f) / 6f;
			} else {
				H = ((rgb.r - rgb.g) / c + 4f) / 6f;
			}
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public static class Random {

		private static System.Random random = new System.Random();

		/// <summary>
		/// NextDouble never returns 1, so value lies in [0, 1); Unity's Random.value can also
		/// return 1.
		/// </summary>
		public static float value {
			get {
				return (float)random.NextDouble();
			}
		}

		/// <summary>
		/// So the float Range never returns max, whereas Unity's float Range can.
		/// </summary>
		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}
}
