using UnityEngine;

// Stand-in for the engine's UI Graphic: colour and rect transform.
namespace UnityEngine.UI {
	public abstract class Graphic : MonoBehaviour {
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform { get { return gameObject.AddComponent<RectTransform>(); } }
	}
}
