// Stand-in for the engine's inspector attribute Header (no effect here).
namespace UnityEngine {
	public sealed class HeaderAttribute : System.Attribute {
		public readonly string header;

		public HeaderAttribute(string header) { this.header = header; }
	}
}
