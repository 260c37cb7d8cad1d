// Stand-in for the engine's ParticleSystem: only whether it plays.
namespace UnityEngine {
	public sealed class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
