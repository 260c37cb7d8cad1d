using System;
using UnityEngine;

namespace SolvoTix {
	/// <summary>
	/// Counts play time while not paused, kept in PlayerPrefs under eventTimeData across runs, and
	/// calls back once when it reaches timeBetweenEvent seconds.
	/// </summary>
	public class CEventController : MonoBehaviour {
		protected long timeBetweenEvent;
		protected string eventTimeData;

		private Action callback;
		private bool paused;
		private float eventTime;

		protected void ChangeState(bool pPaused) {
			paused = pPaused;
		}

		protected void StartEventTimer(Action pCallback) {
			callback = pCallback;
			eventTime = PlayerPrefs.GetFloat(eventTimeData, 0f);
		}

		/// <summary>
		/// Starts the count again from zero; a running timer keeps its time unless pResetAnyway.
		/// </summary>
		protected void ResetEventTime(bool pResetAnyway) {
			if (callback != null && !pResetAnyway)
				return;
			eventTime = 0f;
			PlayerPrefs.SetFloat(eventTimeData, eventTime);
		}

		private void Update() {
			if (callback == null || paused)
				return;
			int wholeSeconds = (int) eventTime;
			eventTime += Time.deltaTime;
			if (eventTime >= timeBetweenEvent) {
				Action fired = callback;
				callback = null;
				eventTime = 0f;
				PlayerPrefs.SetFloat(eventTimeData, eventTime);
				fired();
			} else if ((int) eventTime != wholeSeconds) {
				// Saved once a second, so the time survives a restart without a write every frame.
				PlayerPrefs.SetFloat(eventTimeData, eventTime);
			}
		}
	}
}
