/*
 * Fixed vectors and a straight-line distance: Distance3D takes the length of pA - pB, so (3,4,0)
 * and (0,0,0) are 5 apart.
 */
using UnityEngine;

namespace SolvoTix {
	public static class CVector3 {
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 left = new Vector3(-1, 0, 0);
		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public static float Distance3D(Vector3 pA, Vector3 pB) {
			return (pA - pB).magnitude;
		}
	}
}
