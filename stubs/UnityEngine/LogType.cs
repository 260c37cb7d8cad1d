// Stand-in for the engine's LogType.
namespace UnityEngine {
	public enum LogType {
		Error,
		Warning,
		Log,
		Exception
	}
}
