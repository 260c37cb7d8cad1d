/*
 * Pass-throughs to Unity's PlayerPrefs for int and float values; a missing key gives the passed
 * default, which is 0 for GetFloat when omitted.
 */
using UnityEngine;

namespace SolvoTix {
	public static class CPlayerPrefsX {
		public static int GetInt(string pKey, int pDefault) {
			return PlayerPrefs.GetInt(pKey, pDefault);
		}

		public static void SetInt(string pKey, int pValue) {
			PlayerPrefs.SetInt(pKey, pValue);
		}

		public static float GetFloat(string pKey, float pDefault = 0f) {
			return PlayerPrefs.GetFloat(pKey, pDefault);
		}

		public static void SetFloat(string pKey, float pValue) {
			PlayerPrefs.SetFloat(pKey, pValue);
		}
	}
}
