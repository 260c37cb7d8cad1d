using UnityEngine;

// Stand-in for the Google Analytics object behind CCraftingDead.ga: prints each event.
public class GoogleAnalyticsV3 : MonoBehaviour {
	public int eventsSent { get; private set; }

	public void SendLogEvent(EventHitBuilder builder) {
		eventsSent++;
		System.Console.WriteLine("Analytics: " + builder.category + " / " + builder.action + " / " + builder.value);
	}
}
