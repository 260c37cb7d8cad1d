using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix {

	/// <summary>
	/// Needs a Text on the same object to show the counter in; it shows the frame rate every
	/// updateTime seconds while counting.
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class CDisplayFps : MonoBehaviour {

		[Tooltip("Ako casto sa bude aktualizovat text")]
		[SerializeField]
		private float updateTime = 0.5f;
		[SerializeField]
		[Tooltip("Ci sa ma skript zapnut automaticky")]
		private bool autoStart = true;

		private Text counterText;
		private bool counting;
		private int frames;
		private float elapsed;

		private void Start() {
			if (autoStart)
				EnableCounter();
		}

		private void Update() {
			if (!counting)
				return;
			frames++;
			elapsed += Time.unscaledDeltaTime;
			if (elapsed >= updateTime) {
				counterText.text = Mathf.RoundToInt(frames / elapsed) + " FPS";
				frames = 0;
				elapsed = 0f;
			}
		}

		public void EnableCounter() {
			counterText = GetComponent<Text>();
			frames = 0;
			elapsed = 0f;
			counting = true;
		}

		public void DisableCounter() {
			counting = false;
		}

	}

}
