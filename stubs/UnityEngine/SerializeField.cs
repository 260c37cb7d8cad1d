// Stand-in for the engine's inspector attribute SerializeField (no effect here).
namespace UnityEngine {
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute { }
}
