// Plain stand-in for the ChartBoost Android plug-in: no ad is ever cached; every call is logged.
using UnityEngine;

public static class ChartBoostAndroid {
	public static void cacheInterstitial(string location) {
		Debug.Log("ChartBoostAndroid.cacheInterstitial " + location);
	}

	public static bool hasCachedInterstitial(string location) {
		Debug.Log("ChartBoostAndroid.hasCachedInterstitial false");
		return false;
	}

	public static void showInterstitial(string location) {
		Debug.Log("ChartBoostAndroid.showInterstitial " + location);
	}
}
