// Stand-in for the engine's UnityEngine.Random: one seeded generator for the whole program.
namespace UnityEngine {
	/// <summary>
	/// value stays below 1, so the float Range never reaches its maximum, while Unity's includes
	/// both ends.
	/// </summary>
	public static class Random {
		private static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		public static float value { get { return (float) generator.NextDouble(); } }

		public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (maxInclusive - minInclusive) * value; }

		public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive); }

		public static Vector2 insideUnitCircle {
			get {
				double angle = generator.NextDouble() * 2 * System.Math.PI, radius = System.Math.Sqrt(generator.NextDouble());
				return new Vector2((float) (System.Math.Cos(angle) * radius), (float) (System.Math.Sin(angle) * radius));
			}
		}
	}
}
