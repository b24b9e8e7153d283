// Stand-in for AppLovin (interstitial ad SDK): logs each call; an interstitial is ready once preloaded, until shown.
using UnityEngine;

public static class AppLovin {
	static bool preloaded;

	public static void InitializeSdk() { Debug.Log("AppLovin: initialize"); }
	public static void PreloadInterstitial() { preloaded = true; Debug.Log("AppLovin: preload interstitial"); }
	public static bool HasPreloadedInterstitial() { return preloaded; }
	public static void ShowInterstitial() { preloaded = false; Debug.Log("AppLovin: show interstitial"); }
}
