// Stand-in for the ad SDKs (the ad network wrapper, AdMob and the interstitial SDK): each call
// prints itself and no ad is shown; the two links are placeholder store addresses.
using UnityEngine;

public static class AdNetwork
{
	public static void loadAdNetwork() { Debug.Log("AdNetwork.loadAdNetwork"); }
	public static void showLeadBoltInterstitial() { Debug.Log("AdNetwork.showLeadBoltInterstitial"); }
	public static void showAdMobInterstitial() { Debug.Log("AdNetwork.showAdMobInterstitial"); }
	public static void stopAdMob() { Debug.Log("AdNetwork.stopAdMob"); }
	public static void showChartboost() { Debug.Log("AdNetwork.showChartboost"); }
	public static string moreAppsLink() { return "market://search?q=placeholder"; }
	public static string rateUsLink() { return "market://details?id=placeholder"; }
}

public static class AdMob
{
	public static void StartAdMob() { Debug.Log("AdMob.StartAdMob"); }
	public static void StopAdMob() { Debug.Log("AdMob.StopAdMob"); }
}

public static class HZInterstitialAd
{
	public static void show(string tag) { Debug.Log("HZInterstitialAd.show"); }
}
