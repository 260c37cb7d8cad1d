using System;
using System.Collections;
using UnityEngine;

// Stand-in for the ad service behind the game's AdColony wrapper: a rewarded video that is
// always available, plays for playSeconds of unscaled time and then calls onCloseAction.
public class AdColonyAds {
	public float playSeconds = 2f;
	private float startedAt = -1f;

	public bool isV4vcAvailable { get { return true; } }
	public Action onCloseAction { get; set; }

	public void ShowV4VC(bool a, bool b) {
		startedAt = Time.unscaledTime;
		Console.WriteLine("AdColony: rewarded video shown");
	}

	public IEnumerator WaitFor4VCClose() {
		while (startedAt >= 0 && Time.unscaledTime < startedAt + playSeconds) yield return null;
		startedAt = -1f;
		Console.WriteLine("AdColony: rewarded video closed");
		if (onCloseAction != null) onCloseAction();
	}
}
