// Stand-in for the engine's UnityEngine.Mathf.
namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float) System.Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		/// <summary>
		/// Only the two-argument float forms exist; Unity also has int and params-array overloads.
		/// </summary>
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Sqrt(float f) { return (float) System.Math.Sqrt(f); }
		// Unity rounds halves to the even number, as .NET's default does.
		public static int RoundToInt(float f) { return (int) System.Math.Round(f); }
		public static int FloorToInt(float f) { return (int) System.Math.Floor(f); }
	}
}
