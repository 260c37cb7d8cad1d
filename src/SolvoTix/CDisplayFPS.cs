using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix {

	/// <summary>
	/// Needs a Text on the same object to show the counter in; both methods below are still empty.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class CDisplayFps : MonoBehaviour {

		[Tooltip("Ako casto sa bude aktualizovat text")]
		[SerializeField]
		private float updateTime = 0.5f;
		[SerializeField]
		[Tooltip("Ci sa ma skript zapnut automaticky")]
		private bool autoStart = true;

		public void EnableCounter() {
		}

		public void DisableCounter() {
		}

	}

}
