using System;
using System.Globalization;
using System.IO;

// Stand-in for the engine's Application: paths and identity from settings, OpenURL printed.
namespace UnityEngine {
	public static class Application {
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string bundleIdentifier {
			get {
				string id = Environment.GetEnvironmentVariable("UNITY_BUNDLE_IDENTIFIER");
				return string.IsNullOrEmpty(id) ? "com.example.game" : id;
			}
		}

		/// <summary>
		/// Only twelve languages are mapped below, and any other culture gives Unknown, though
		/// Unity reports many more languages.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
					case "cs": return SystemLanguage.Czech;
					case "sk": return SystemLanguage.Slovak;
					case "de": return SystemLanguage.German;
					case "ru": return SystemLanguage.Russian;
					case "it": return SystemLanguage.Italian;
					case "es": return SystemLanguage.Spanish;
					case "pt": return SystemLanguage.Portuguese;
					case "fr": return SystemLanguage.French;
					case "zh": return SystemLanguage.Chinese;
					case "vi": return SystemLanguage.Vietnamese;
					case "ja": return SystemLanguage.Japanese;
					case "en": return SystemLanguage.English;
				}
				return SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>
		/// Handlers always get an empty stack trace here.
		/// </summary>
		internal static void RaiseLog(string pText, LogType pType) {
			if (logMessageReceived != null)
				logMessageReceived(pText, string.Empty, pType);
		}
	}
}
