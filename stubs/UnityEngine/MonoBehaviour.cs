using System.Collections;

// Stand-in for the engine's MonoBehaviour: coroutines run by Engine.RunFrame.
namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }
	}
}
