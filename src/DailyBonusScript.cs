using UnityEngine;

/// <summary>
/// Sits on the daily bonus page: a bonus is offered once a day, and the day it was last offered
/// is kept in PlayerPrefs.
/// </summary>
public class DailyBonusScript : MonoBehaviour {
	public static int i_DailyBonusClaimedState = 0;

	public static bool isDailyBonusAvailable {
		get { return PlayerPrefs.GetInt("DailyBonusDay") != Today(); }
	}

	void OnEnable() {
		PlayerPrefs.SetInt("DailyBonusDay", Today());
	}

	static int Today() {
		return int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
	}
}
