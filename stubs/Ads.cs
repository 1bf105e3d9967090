// Stand-ins for the ad and billing plug-ins (Unity Ads, AdMob, the store), which can't be had here.
// There is no ad network and no store: only a test's own code sets the ads initialized or a zone ready.

using UnityEngine;

public static class adscallers {
	public static bool isInitialized;
	public static string readyZone;
	// The last ad shown, for a test to read.
	public static string shownZone;
	public static bool shownWithPause;

	public static bool isReady(string zone)
	{
		return isInitialized && zone == readyZone;
	}

	public static void ShowAd(string zone, bool pause)
	{
		shownZone = zone;
		shownWithPause = pause;
		Debug.Log("Ad shows for zone " + zone + (pause ? ", game paused" : ""));
	}
}

public class AndroidAdMobBannerInterstitial : MonoBehaviour {
	public bool bannerShown;

	public void ShowBanner()
	{
		bannerShown = true;
		Debug.Log("AdMob banner shows");
	}
}

public static class GameBillingManager {
	// Reaches no store: nothing is bought.
	public static void init()
	{
		Debug.Log("Billing: no store here");
	}
}
