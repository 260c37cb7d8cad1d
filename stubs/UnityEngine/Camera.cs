// Stand-in for the engine's Camera: a perspective camera; main is the first enabled one tagged MainCamera.
namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;

		internal static readonly System.Collections.Generic.List<Camera> all = new System.Collections.Generic.List<Camera>();

		public static Camera main {
			get {
				foreach (Camera c in all)
					if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 pos) {
			float tanHalf = (float) System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float) Screen.width / Screen.height;
			var local = new Vector3((2f * pos.x / Screen.width - 1f) * tanHalf * aspect, (2f * pos.y / Screen.height - 1f) * tanHalf, 1f);
			// The ray starts at the camera itself; Unity starts it on the near plane.
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
