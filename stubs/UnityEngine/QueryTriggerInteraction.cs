// Stand-in for the engine's QueryTriggerInteraction.
namespace UnityEngine {
	public enum QueryTriggerInteraction {
		UseGlobal,
		Ignore,
		Collide
	}
}
