using System;

// Stand-in for the ad service behind the game's Supersonic wrapper: prints the pause state it is told.
public class SupersonicAds {
	public void OnApplicationPause(bool isPaused) { Console.WriteLine("Supersonic: application pause " + isPaused); }
}
