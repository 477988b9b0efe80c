// Stand-in for the Unity engine's math and colour types (UnityEngine), which can't be had here:
// only the members that the game's scripts and the host call.
using System;

namespace UnityEngine {

	/// <summary>
	/// Vector3 has no == or != here, unlike Unity's Vector3, whose == compares approximately;
	/// Equals on this struct compares the fields exactly, as Unity's Equals does.
	/// </summary>
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 Scale(Vector2 a, Vector2 b){
			return new Vector2 (a.x * b.x, a.y * b.y);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b){
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator *(Vector2 a, float d){
			return new Vector2 (a.x * d, a.y * d);
		}

		public static Vector2 operator *(float d, Vector2 a){
			return a * d;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 one {
			get { return new Vector3 (1, 1, 1); }
		}

		public static Vector3 Scale(Vector3 a, Vector3 b){
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b){
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d){
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a){
			return a * d;
		}

		public static Vector3 operator /(Vector3 a, float d){
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		public override string ToString(){
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion (0, 0, 0, 1); }
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis){
			float length = Mathf.Sqrt (axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			float half = angle * Mathf.Deg2Rad / 2;
			float s = Mathf.Sin (half) / length;
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, Mathf.Cos (half));
		}

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z){
			return AngleAxis (y, new Vector3 (0, 1, 0)) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, new Vector3 (0, 0, 1));
		}

		public static Quaternion Euler(Vector3 euler){
			return Euler (euler.x, euler.y, euler.z);
		}

		/// <summary>
		/// This is an internal instance method here, while Unity offers the public static
		/// Quaternion.Inverse; the conjugate it returns is the inverse only for unit quaternions.
		/// </summary>
		internal Quaternion inverse(){
			return new Quaternion (-x, -y, -z, w);
		}

		/// <summary>
		/// The angles that Euler turns back into this rotation, each in 0..360.
		/// </summary>
		internal Vector3 eulerAngles {
			// This property is internal and read-only here, unlike Unity's public eulerAngles,
			// which can also be set.
			get {
				float m12 = 2 * (y * z - w * x);
				float m02 = 2 * (x * z + w * y);
				float m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + w * z);
				float m11 = 1 - 2 * (x * x + z * z);
				return new Vector3 (degrees ((float)Math.Asin (Mathf.Clamp (-m12, -1, 1))), degrees (Mathf.Atan2 (m02, m22)), degrees (Mathf.Atan2 (m10, m11)));
			}
		}

		private static float degrees(float radians){
			return (radians * Mathf.Rad2Deg + 360) % 360;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Quaternion turned = q * new Quaternion (v.x, v.y, v.z, 0) * q.inverse ();
			return new Vector3 (turned.x, turned.y, turned.z);
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = (float)Math.PI / 180f;
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Clamp(float value, float min, float max){
			return value < min ? min : (value > max ? max : value);
		}

		public static float Clamp01(float value){
			return Clamp (value, 0, 1);
		}

		public static float Abs(float f){
			return Math.Abs (f);
		}

		public static float Sin(float f){
			return (float)Math.Sin (f);
		}

		public static float Cos(float f){
			return (float)Math.Cos (f);
		}

		public static float Atan2(float y, float x){
			return (float)Math.Atan2 (y, x);
		}

		public static float Sqrt(float f){
			return (float)Math.Sqrt (f);
		}

		public static float Lerp(float a, float b, float t){
			return a + (b - a) * Clamp01 (t);
		}

		public static int Min(int a, int b){
			return Math.Min (a, b);
		}

		public static float Min(float a, float b){
			return Math.Min (a, b);
		}

		public static int Max(int a, int b){
			return Math.Max (a, b);
		}

		public static float Max(float a, float b){
			return Math.Max (a, b);
		}

		public static int CeilToInt(float f){
			return (int)Math.Ceiling (f);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1, 1, 1, 1); }
		}

		public static Color gray {
			get { return new Color (0.5f, 0.5f, 0.5f, 1); }
		}
	}
}
