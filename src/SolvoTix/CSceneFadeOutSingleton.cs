using System;
using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Screen fade: StartScenePlay darkens the screen, StartSceneEnd clears it, each over its
	/// duration in real time, then calls back.
	/// </summary>
	public class CSceneFadeOutSingleton : CSingleton<CSceneFadeOutSingleton> {
		/// <summary>
		/// 0 clear, 1 dark.
		/// </summary>
		public float fadeAlpha { get; private set; }

		public void StartScenePlay(float pDuration, Action pOnFinished) {
			Fade(1f, pDuration, pOnFinished);
		}

		public void StartSceneEnd(float pDuration, Action pOnFinished) {
			Fade(0f, pDuration, pOnFinished);
		}

		private void Fade(float pTo, float pDuration, Action pOnFinished) {
			LeanTween.value(gameObject, pAlpha => fadeAlpha = pAlpha, fadeAlpha, pTo, pDuration).setOnComplete(pOnFinished);
		}
	}
}
