// Stand-in for the engine's UnityEngine.Quaternion: Euler angles in Unity's Z, X, Y order.
namespace UnityEngine {
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			axis = axis.normalized;
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float s = (float) System.Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float) System.Math.Cos(half));
		}

		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = forward.normalized;
			if (f.magnitude < 1e-5f) return identity;
			float yaw = (float) System.Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
			float pitch = (float) System.Math.Asin(Mathf.Clamp(-f.y, -1f, 1f)) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0);
		}

		public Vector3 eulerAngles {
			get {
				float m12 = 2 * (y * z - x * w);
				float m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
				float ex = (float) System.Math.Asin(Mathf.Clamp(-m12, -1f, 1f));
				float ey = (float) System.Math.Atan2(m02, m22);
				float ez = (float) System.Math.Atan2(m10, m11);
				return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
			}
		}

		private static float Wrap(float pAngle) {
			pAngle %= 360f;
			if (pAngle < 0) pAngle += 360f;
			if (pAngle > 359.999f) pAngle = 0;
			return pAngle;
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		/// <summary>
		/// Prints the Euler angles, unlike Unity, which prints the four components x, y, z and w.
		/// </summary>
		public override string ToString() { return eulerAngles.ToString(); }
	}
}
