using UnityEngine;

namespace SolvoTix.Mobile {
	/// <summary>
	/// Touch state from the pointer: a tap is a press released before holdTime, reported for one
	/// frame; a hold is a press kept holdTime or longer.
	/// </summary>
	public class CTouchController : MonoBehaviour {
		[Tooltip("Po kolika sekundach je dotyk drzeni")]
		[SerializeField]
		private float holdTime = 0.3f;

		private float pressStart;
		private bool wasPressed;

		public bool isTap { get; private set; }
		public bool isHold { get; private set; }
		public bool isAnyTouch { get; private set; }
		public Vector2 lastTouchPosition { get; private set; }

		private void Update() {
			bool pressed = Input.GetMouseButton(0);
			isTap = wasPressed && !pressed && Time.unscaledTime - pressStart < holdTime;
			if (pressed) {
				if (!wasPressed)
					pressStart = Time.unscaledTime;
				lastTouchPosition = Input.mousePosition;
			}
			isHold = pressed && Time.unscaledTime - pressStart >= holdTime;
			isAnyTouch = pressed;
			wasPressed = pressed;
		}
	}
}
