using UnityEngine;

// Stand-in for the engine's UI CanvasScaler.
namespace UnityEngine.UI {
	public class CanvasScaler : MonoBehaviour {
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
	}
}
