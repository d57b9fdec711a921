// Stand-in for the bridge to the phone's ads, billing, Play Games and social services: prints each call; purchases answer unpaid.
using System.Collections.Generic;
using UnityEngine;

public class ExternalInterfaceHandler : MonoBehaviour {
	public static ExternalInterfaceHandler Instance;
	public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE mState);

	/// <summary>Billing answers unpaid; only a test's own call sets this.</summary>
	public bool isPurchasePaid;
	readonly HashSet<eBUTTON_CALL_STATE> done = new HashSet<eBUTTON_CALL_STATE>();
	static readonly eBUTTON_CALL_STATE[] purchases = {
		eBUTTON_CALL_STATE.CoinPack1, eBUTTON_CALL_STATE.CoinPack2, eBUTTON_CALL_STATE.CoinPack3,
		eBUTTON_CALL_STATE.CoinPack4, eBUTTON_CALL_STATE.CoinPack5, eBUTTON_CALL_STATE.UnlockAllLevels,
		eBUTTON_CALL_STATE.UnlockAllUpgrades, eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades,
		eBUTTON_CALL_STATE.NoAds, eBUTTON_CALL_STATE.Discount };

	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void OnExternalCallFromGame(eBUTTON_CALL_STATE mState) {
		OnExternalCallFromGame(mState, null);
	}

	public void OnExternalCallFromGame(eBUTTON_CALL_STATE mState, ExternalInterfaceCallBack callBack) {
		print("External call: " + mState);
		if (System.Array.IndexOf(purchases, mState) >= 0 && !isPurchasePaid) {
			print("Billing: " + mState + " not paid");
			return;
		}
		done.Add(mState);
		if (callBack != null) {
			callBack(mState);
		}
	}

	public void OnAdsRelatedCalls(eADS_STATE mState, int val) {
		print("Ads call: " + mState + " " + val);
	}

	public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState) {
		OnPGSRelatedCalls(mState, 0);
	}

	public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState, int val) {
		print("Play Games call: " + mState + " " + val);
		if (mState == eBUTTON_CALL_STATE.SignIn) {
			done.Add(mState);
			UIHandler.Instance.OnSignedInResponse();
		}
	}

	public bool getSocialButtonStatus(eBUTTON_CALL_STATE mState) {
		return done.Contains(mState);
	}

	public void ShowToastMsg(string msg) {
		print("Toast: " + msg);
	}

	public string getStringForPopUps(eBUTTON_CALL_STATE mState) {
		return "(" + mState + " text from the phone)";
	}

	public string getStringForBuyButtons(int index) {
		return "(price " + index + " from the store)";
	}
}
