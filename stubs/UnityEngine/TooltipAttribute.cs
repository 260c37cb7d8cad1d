// Stand-in for the engine's inspector attribute Tooltip (no effect here).
namespace UnityEngine {
	public sealed class TooltipAttribute : System.Attribute {
		public readonly string tooltip;

		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}
}
