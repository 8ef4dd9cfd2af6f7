// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf): only the members that the
// game's scripts and the start call. A rotation is kept as Euler angles: pitch (x), then yaw (y).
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

		public static Vector3 zero => new Vector3();
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, whereas Unity throws on an index above 2.
		/// </summary>
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// Equal within a small tolerance, as in Unity.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) => vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
		Vector3 angles;

		public static Quaternion identity => new Quaternion();
		public Vector3 eulerAngles => angles;

		public static Quaternion Euler(Vector3 euler) => new Quaternion { angles = new Vector3(Mathf.Repeat(euler.x), Mathf.Repeat(euler.y), Mathf.Repeat(euler.z)) };

		public static Quaternion LookRotation(Vector3 forward)
		{
			double flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return Euler(new Vector3((float)(-Math.Atan2(forward.y, flat) * 180 / Math.PI), (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0));
		}

		/// <summary>
		/// Roll (z) is stored but never applied, whereas Unity rotates about z, then x, then y.
		/// </summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => Yaw(Pitch(point, rotation.angles.x), rotation.angles.y);

		internal Vector3 Undo(Vector3 point) => Pitch(Yaw(point, -angles.y), -angles.x);

		static Vector3 Pitch(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
		}

		static Vector3 Yaw(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => Math.Min(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
		internal static float Repeat(float degrees) => degrees - (float)Math.Floor(degrees / 360) * 360;

		/// Moves toward the target angle by at most maxDelta, the short way across 0/360.
		public static float MoveTowardsAngle(float current, float target, float maxDelta)
		{
			float delta = Repeat(target - current);
			if (delta > 180)
			{
				delta -= 360;
			}
			return Math.Abs(delta) <= maxDelta ? target : current + Math.Sign(delta) * maxDelta;
		}
	}
}
