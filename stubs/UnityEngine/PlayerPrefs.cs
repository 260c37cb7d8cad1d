using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

// Stand-in for the engine's PlayerPrefs: kept in a file under Application.persistentDataPath.
namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, string> values;
		private static string loadedFrom;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		private static void Set(string pKey, string pValue) {
			Values[pKey] = pValue;
			// Writes the file on every change, unlike Unity, which writes on Save or on quit.
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string s;
			int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static float GetFloat(string key, float defaultValue = 0f) {
			string s;
			float v;
			return Values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue) {
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteKey(string key) {
			if (Values.Remove(key)) File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}
	}
}
