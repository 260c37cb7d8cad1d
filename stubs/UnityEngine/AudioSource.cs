// Stand-in for the engine's AudioSource: prints what it plays.
namespace UnityEngine {
	public sealed class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) { System.Console.WriteLine("Sound: " + clip.name); }
	}
}
