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
			Vector3 c = worldCenter, h = halfSize;
			float tMin = 0f, tMax = pMax;
			int axis = -1;
			if (!Slab(pOrigin.x, pDir.x, c.x - h.x, c.x + h.x, 0, ref tMin, ref tMax, ref axis)
				|| !Slab(pOrigin.y, pDir.y, c.y - h.y, c.y + h.y, 1, ref tMin, ref tMax, ref axis)
				|| !Slab(pOrigin.z, pDir.z, c.z - h.z, c.z + h.z, 2, ref tMin, ref tMax, ref axis)
				|| axis < 0)
				return false;
			float sign = axis == 0 ? pDir.x : axis == 1 ? pDir.y : pDir.z;
			float n = sign > 0 ? -1f : 1f;
			pHit.distance = tMin;
			pHit.point = pOrigin + pDir * tMin;
			pHit.normal = new Vector3(axis == 0 ? n : 0f, axis == 1 ? n : 0f, axis == 2 ? n : 0f);
			pHit.collider = this;
			return true;
		}

		private static bool Slab(float pOrigin, float pDir, float pLow, float pHigh, int pAxis, ref float pMin, ref float pMax, ref int pEntry) {
			if (pDir > -1e-8f && pDir < 1e-8f)
				return pOrigin >= pLow && pOrigin <= pHigh;
			float t1 = (pLow - pOrigin) / pDir, t2 = (pHigh - pOrigin) / pDir;
			if (t1 > t2) {
				float t = t1;
				t1 = t2;
				t2 = t;
			}
			// Entering at a positive distance on this axis; an origin inside the box never enters.
			if (t1 > pMin) {
				pMin = t1;
				pEntry = pAxis;
			}
			if (t2 < pMax) pMax = t2;
			return pMin <= pMax;
		}
	}
}
