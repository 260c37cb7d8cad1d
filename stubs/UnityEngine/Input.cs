// Stand-in for the engine's Input: the pointer state, set by the host with SetPointer.
namespace UnityEngine {
	public static class Input {
		private static bool pressed;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButton(int button) { return button == 0 && pressed; }

		public static void SetPointer(bool pPressed, Vector2 pPosition) {
			pressed = pPressed;
			mousePosition = pPosition;
		}
	}
}
