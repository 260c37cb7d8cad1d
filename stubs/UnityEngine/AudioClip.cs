// Stand-in for the engine's AudioClip: a name only; the game makes placeholder clips with Create.
namespace UnityEngine {
	public sealed class AudioClip : Object {
		private AudioClip() { }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name };
		}
	}
}
