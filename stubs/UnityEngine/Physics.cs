using System.Collections.Generic;

// Stand-in for the engine's Physics over the box colliders of active objects.
namespace UnityEngine {
	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Cast(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
			RaycastHit hit;
			return Cast(origin, direction.normalized, maxDistance, layerMask, queryTriggerInteraction, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
			return Cast(origin, direction.normalized, maxDistance, layerMask, queryTriggerInteraction, out hitInfo);
		}

		/// <summary>
		/// The orientation is ignored, unlike Unity, which rotates the query box.
		/// </summary>
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
			var result = new List<Collider>();
			foreach (Collider c in Engine.colliders)
				if (Accepts(c, layerMask, queryTriggerInteraction) && c.Overlaps(center, halfExtents)) result.Add(c);
			return result.ToArray();
		}

		private static bool Accepts(Collider pCollider, int pMask, QueryTriggerInteraction pTriggers) {
			return pCollider.IsLive() && (pMask & (1 << pCollider.gameObject.layer)) != 0 && !(pCollider.isTrigger && pTriggers == QueryTriggerInteraction.Ignore);
		}

		private static bool Cast(Vector3 pOrigin, Vector3 pDir, float pMax, int pMask, QueryTriggerInteraction pTriggers, out RaycastHit pHit) {
			pHit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.colliders) {
				RaycastHit hit;
				if (Accepts(c, pMask, pTriggers) && c.Raycast(pOrigin, pDir, pMax, out hit) && (!found || hit.distance < pHit.distance)) {
					pHit = hit;
					found = true;
				}
			}
			return found;
		}
	}
}
