// Stand-in for the engine's AudioClip: a name only.
namespace UnityEngine {
	public sealed class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}
}
