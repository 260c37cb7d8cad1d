using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

// Stand-in for the ad service behind the game's AdMob wrapper: prints what it shows. The
// interstitial is loaded after CreateInterstitialAd; ShowAd opens it and reports the opening
// through onAdOpened; it closes after closeAfterSeconds of unscaled time.
public class AdMob {
	public float closeAfterSeconds = 2f;
	private float openedAt = -1f;

	public event Action onAdOpened;

	public bool isLoaded { get; private set; }
	public bool isShowing { get { return openedAt >= 0 && Time.unscaledTime < openedAt + closeAfterSeconds; } }

	public void CreateInterstitialAd() {
		isLoaded = true;
		Console.WriteLine("AdMob: interstitial loaded");
	}

	public void ShowBanner(AdPosition position, AdSize size) {
		Console.WriteLine("AdMob: banner shown at " + position + " (" + size.Width + "x" + size.Height + " dp)");
	}

	public void HideBanner() { Console.WriteLine("AdMob: banner hidden"); }

	public void ShowAd() {
		if (!isLoaded) return;
		isLoaded = false;
		openedAt = Time.unscaledTime;
		Console.WriteLine("AdMob: interstitial shown");
		if (onAdOpened != null) onAdOpened();
	}

	public IEnumerator WaitForClose() {
		while (isShowing) yield return null;
		Console.WriteLine("AdMob: interstitial closed");
		CreateInterstitialAd();
	}
}
