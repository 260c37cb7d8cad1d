using System;
using System.Collections;
using UnityEngine;

namespace SolvoTix {
	public static class CExtensions {
		/// <summary>
		/// Calls pAction after pTime seconds (of real time when pRealTime, else of game time). The
		/// coroutine is started here and its enumerator returned, so StopCoroutine can cancel it.
		/// </summary>
		public static IEnumerator Timer(this MonoBehaviour pBehaviour, Action pAction, float pTime, bool pRealTime = false) {
			IEnumerator routine = TimerRoutine(pAction, pTime, pRealTime);
			pBehaviour.StartCoroutine(routine);
			return routine;
		}

		private static IEnumerator TimerRoutine(Action pAction, float pTime, bool pRealTime) {
			if (pRealTime) {
				float end = Time.unscaledTime + pTime;
				while (Time.unscaledTime < end)
					yield return null;
			} else {
				yield return new WaitForSeconds(pTime);
			}
			pAction();
		}

		/// <summary>
		/// Logs a missing inspector reference with this object as context; true when assigned.
		/// </summary>
		public static bool IsAssigned(this MonoBehaviour pBehaviour, UnityEngine.Object pObject) {
			CAssert.IsAssigned(pObject, pBehaviour.transform);
			return pObject != null;
		}

		public static T RandomValue<T>(this T[] pArray) {
			return pArray[UnityEngine.Random.Range(0, pArray.Length)];
		}
	}
}
