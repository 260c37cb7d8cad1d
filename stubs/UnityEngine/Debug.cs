// Stand-in for the engine's Debug: prints to the console and raises Application.logMessageReceived.
namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
		public static void LogException(System.Exception exception) { Write(LogType.Exception, exception, null); }

		private static void Write(LogType pType, object pMessage, Object pContext) {
			string text = pMessage == null ? "Null" : pMessage.ToString();
			string prefix = pType == LogType.Log ? "" : pType + ": ";
			// The context name is appended to the text; Unity keeps it out of the message.
			System.Console.WriteLine(prefix + text + (pContext != null ? " [" + pContext.name + "]" : ""));
			Application.RaiseLog(text, pType);
		}
	}
}
