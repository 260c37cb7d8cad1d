// Stand-in for the engine's RequireComponent: AddComponent adds the named type first.
namespace UnityEngine {
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : System.Attribute {
		public System.Type m_Type0;

		public RequireComponent(System.Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
