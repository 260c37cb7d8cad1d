// Stand-in for the engine's RectTransform: anchoredPosition is the local x/y here.
namespace UnityEngine {
	public sealed class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; }

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
