// Stand-in for the ads configuration and the ad and analytics helpers: rewarded videos complete, every call is printed.
using System;
using UnityEngine;

public class GameConfigs2018 : MonoBehaviour {
	public static GameConfigs2018 mee;

	void Awake() {
		mee = this;
		DontDestroyOnLoad(gameObject);
	}

	public void showURewardedVideoHere(Action<bool> onDone) {
		print("Ads: rewarded video shown");
		onDone(true);
	}

	public void checkDynamicRating() {
		print("Ads: dynamic rating checked");
	}
}

public static class Zenritro_Utils2018 {
	public static void jarToast(string msg) {
		Debug.Log("Toast: " + msg);
	}
}

public static class Zenritro_UnityAdsManager {
	public static bool ShowUnityRewardedAd(string placement) {
		Debug.Log("Ads: Unity rewarded ad shown at " + placement);
		return true;
	}
}

public static class Zenritro_FbManager {
	public static void LogLCEvent(int level, float value) {
		Debug.Log("Analytics: level complete " + level + ", " + value);
	}
}
