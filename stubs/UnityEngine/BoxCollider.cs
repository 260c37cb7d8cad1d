// Stand-in for the engine's BoxCollider (rotation and scale of the object are not applied).
namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override Vector3 worldCenter { get { return transform.position + center; } }
		internal override Vector3 halfSize { get { return size * 0.5f; } }
	}
}
