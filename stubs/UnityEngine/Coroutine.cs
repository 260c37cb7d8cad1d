using System.Collections;
using System.Collections.Generic;

// Stand-in for the engine's Coroutine: a stack of routines and what the top one waits for.
namespace UnityEngine {
	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float waitUntil;
		internal bool done;

		internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine) {
			owner = pOwner;
			root = pRoutine;
			stack.Push(pRoutine);
		}

		internal bool Waiting() {
			if (waitFor is WaitForSeconds) return Time.time < waitUntil;
			if (waitFor is Coroutine) return !((Coroutine) waitFor).done;
			// Frames here take no real time, so a download is waited for where a coroutine yields it.
			if (waitFor is WWW) return !((WWW) waitFor).Finish();
			return false;
		}

		/// <summary>Runs the routines until one yields something to wait for, or all end.</summary>
		internal void Advance() {
			while (stack.Count > 0 && !done) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) {
					stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) {
					stack.Push((IEnumerator) current);
					continue;
				}
				waitFor = current;
				if (current is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds) current).seconds;
				return;
			}
			done = true;
		}
	}
}
