// Stand-in for the engine's inspector attribute HideInInspector (no effect here).
namespace UnityEngine {
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute { }
}
