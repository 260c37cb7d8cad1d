using UnityEngine;

// Stand-in for the engine's UI Selectable.
namespace UnityEngine.UI {
	public class Selectable : MonoBehaviour {
		public bool interactable { get; set; } = true;
	}
}
