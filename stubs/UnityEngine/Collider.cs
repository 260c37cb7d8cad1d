// Stand-in for the engine's Collider: an axis-aligned box in world space.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal virtual Vector3 worldCenter { get { return transform.position; } }
		internal virtual Vector3 halfSize { get { return Vector3.zero; } }

		internal bool IsLive() { return enabled && !destroyed && gameObject.activeInHierarchy; }

		internal bool Overlaps(Vector3 pCenter, Vector3 pHalf) {
			Vector3 c = worldCenter, h = halfSize;
			return Mathf.Abs(c.x - pCenter.x) < h.x + pHalf.x && Mathf.Abs(c.y - pCenter.y) < h.y + pHalf.y && Mathf.Abs(c.z - pCenter.z) < h.z + pHalf.z;
		}

		/// <summary>Slab test; a ray that starts inside the box does not hit it, as in Unity.</summary>
		internal bool Raycast(Vector3 pOrigin, Vector3 pDir, float pMax, out RaycastHit pHit) {
			pHit = new RaycastHit();
			Vector3 min = worldCenter - halfSize, max = worldCenter + halfSize;
			if (pOrigin.x > min.x && pOrigin.x < max.x && pOrigin.y > min.y && pOrigin.y < max.y && pOrigin.z > min.z && pOrigin.z < max.z)
				return false;
			float tMin = 0f, tMax = pMax;
			int axis = -1;
			float[] o = { pOrigin.x, pOrigin.y, pOrigin.z }, d = { pDir.x, pDir.y, pDir.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-8f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) {
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > tMin) {
					tMin = t1;
					axis = i;
				}
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			if (axis < 0) return false;
			var normal = new float[3];
			normal[axis] = d[axis] > 0 ? -1 : 1;
			pHit.distance = tMin;
			pHit.point = pOrigin + pDir * tMin;
			pHit.normal = new Vector3(normal[0], normal[1], normal[2]);
			pHit.collider = this;
			return true;
		}
	}
}
