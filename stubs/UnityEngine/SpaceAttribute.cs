// Stand-in for the engine's inspector attribute Space (no effect here).
namespace UnityEngine {
	public sealed class SpaceAttribute : System.Attribute {
		public readonly float height;

		public SpaceAttribute(float height) { this.height = height; }
	}
}
