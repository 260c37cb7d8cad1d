// Stand-in for the engine's Time; Engine.RunFrame advances it.
namespace UnityEngine {
	public static class Time {
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
	}
}
