// Stand-in for the engine's StackTraceUtility.
namespace UnityEngine {
	public static class StackTraceUtility {
		public static string ExtractStackTrace() { return System.Environment.StackTrace; }
	}
}
