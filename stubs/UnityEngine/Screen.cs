// Stand-in for the engine's Screen: size and dpi from the settings UNITY_SCREEN_WIDTH, UNITY_SCREEN_HEIGHT, UNITY_SCREEN_DPI.
namespace UnityEngine {
	public static class Screen {
		public static int width { get { return Setting("UNITY_SCREEN_WIDTH", 800); } }
		public static int height { get { return Setting("UNITY_SCREEN_HEIGHT", 480); } }
		public static float dpi { get { return Setting("UNITY_SCREEN_DPI", 160); } }

		private static int Setting(string pName, int pDefault) {
			int value;
			return int.TryParse(System.Environment.GetEnvironmentVariable(pName), out value) ? value : pDefault;
		}
	}
}
