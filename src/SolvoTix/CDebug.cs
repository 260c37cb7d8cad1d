using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// The framework's log, over Unity's Debug.
	/// </summary>
	public static class CDebug {
		public static void Log(object pMessage) {
			Debug.Log(pMessage);
		}

		public static void Log(object pMessage, Object pContext) {
			Debug.Log(pMessage, pContext);
		}

		public static void LogWarning(object pMessage) {
			Debug.LogWarning(pMessage);
		}

		public static void LogError(object pMessage) {
			Debug.LogError(pMessage);
		}

		/// <summary>
		/// Debug drawing shows only in the editor's scene view, so a build draws nothing.
		/// </summary>
		public static void DrawBox(Vector3 pCenter, Vector3 pHalfExtents, Quaternion pOrientation, Color pColor) {
		}
	}
}
