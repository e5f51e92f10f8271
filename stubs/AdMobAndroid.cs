// Plain stand-in for the AdMob Android plug-in: no ad is ever ready; every call is logged.
using UnityEngine;

public enum AdMobAndroidAd {
	smartBanner
}

public enum AdMobAdPlacement {
	TopCenter,
	BottomCenter
}

public static class AdMobAndroid {
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) {
		Debug.Log("AdMobAndroid.createBanner " + type + " " + placement);
	}

	public static void requestInterstital(string unitId) {
		Debug.Log("AdMobAndroid.requestInterstital " + unitId);
	}

	public static bool isInterstitalReady() {
		Debug.Log("AdMobAndroid.isInterstitalReady false");
		return false;
	}

	public static void displayInterstital() {
		Debug.Log("AdMobAndroid.displayInterstital");
	}
}
