using UnityEngine;

namespace SolvoTix {
	public static class CSolvoTix {
		/// <summary>
		/// Store page of this app.
		/// </summary>
		public static string GetGooglePlayURL() {
			return "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
		}
	}
}
