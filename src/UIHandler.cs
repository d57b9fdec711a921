/*
 * Runs the main menu scene of the game. It swaps pop-up pages (menu, modes, levels, settings,
 * store, coin shop, rate, daily bonus) and turns button clicks into page changes or calls to
 * ExternalInterfaceHandler. Routing depends on the shared StaticVariables.mGameState: each Show
 * coroutine sets it to None and hands its page's state to PopUpAnimationHandler.EntryAnimation,
 * and OnButtonClick dispatches on that state first and on the button name second. Purchase results
 * come back through OnInAppReturn, which credits coins or copies the unlock targets into
 * StaticVariables and then refreshes the unlock buttons. Starting a game fades a full-screen image
 * in, then loads LoadingScene with the mode and target scene stored in StaticVariables.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class UIHandler : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDisable, so other scripts can reach the menu (for example for
	/// the sign-in callbacks) only while this object is enabled.
	/// </summary>
	public static UIHandler Instance;
	// The free-roam track in place of a level, in levels mode (InGameUIHandler.Awake).
	public static bool freemode;
	public Dropdown _langSelec;

	public GameObject spr_SignIn,spr_SignOut,
	txt_SoundOn, txt_SoundOff;

	[Header("STORE BUTTONS:")]
	public GameObject btn_UnlockLevels_Store;
	public GameObject btn_UnlockLevels;
	public GameObject btn_UnlockVehicles_Store;
	public GameObject btn_UnlockVehicles;
	public GameObject btn_UnlockAll,
	btn_NoAds;
	/// <summary>
	/// The page that opened the coin shop; the shop's Back button reads it to choose which page to
	/// reopen. It is written only on the paths that lead into the shop or the levels page.
	/// </summary>
	eGameState mPrevState;

	[Header("PAGES :")]
	public GameObject obj_Menu;
	public GameObject obj_Settings;
	public GameObject obj_Store;
	public GameObject obj_Shop;
	public GameObject obj_DailyBonus;
	public GameObject obj_LevelSelect;
	public GameObject obj_FreeCash;
	public GameObject obj_Discount;
	public GameObject obj_Rate1;
	public GameObject obj_Rate2;
	public GameObject obj_Modes;

	[Header("SOCIAL BUTTONS:")]
	public GameObject btn_Rate;

	public GameObject obj_PlusButton;

	public SwipeControl _ctrl;
	public GameObject obj_PlayBtn;

	[Header("DISCOUNT:")]
	public Text txt_DiscountDes;
	public Text txt_DiscountOldCost;
	public Text txt_DiscountNewCost;

	[Header("FADE ::")]
	public Image _img;

	/// <summary>
	/// Swipe index last applied to the Play button. It starts at -1, so the first LevelSelection
	/// frame differs from any index of 0 or more and always refreshes the button.
	/// </summary>
	int currentVal = -1;
	/// <summary>
	/// Current alpha of the fade image. Each tween starts from it, so a fade begun mid-way
	/// continues from the visible value instead of jumping.
	/// </summary>
	float alphaVal = 1f;

	void Awake(){
		// The state is cleared before any page opens, so clicks made during the first entry
		// animation match no case in OnButtonClick.
		Instance = this;
		StaticVariables.mGameState = eGameState.None;
		// The fade image starts fully opaque (alphaVal 1) and is tweened to 0 over 0.25 s,
		// revealing the menu.
		FadeOut ();
	}
	
	void OnEnable(){
		if(Instance == null){
			Instance = this;
		}
		// Applies the stored sound setting to the global listener. checkForSoundButtons treats 1
		// as on and any other value as off.
		AudioListener.volume = StaticVariables.iSoundStatus;
	}

	void OnDisable(){
		if (Instance)
			Instance = null;
	}

	void Start(){

		// Reports the menu to the ads layer along with the total attempt count kept in
		// StaticVariables.
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls (eADS_STATE.Menu ,StaticVariables.iTotalAttempt);

		// Called by name after 0.5 s, so renaming CheckSignInState breaks this call without a
		// compile error.
		Invoke("CheckSignInState",0.5f);
		SetUnlockButtonVisibility ();
		SetSocialButtonVisibility ();
		checkForSoundButtons ();

		// The flag in StaticVariables chooses whether the scene opens directly on level selection
		// or on the main menu.
		if (StaticVariables.isShowLevelsPage) {
			StartCoroutine(ShowLevelsPage());
		}
		else
			StartCoroutine(ShowMenuPage());

		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
		}
	}

	void Update(){
		// Play-button state is polled each frame, but only while level selection is the active
		// state.
		if (StaticVariables.mGameState == eGameState.LevelSelection) {
			UpdateLevelDetails ();
		}
	}

	//============= LANG CHANGE METHOD ==============

	public void OnLangchange(Dropdown val){

		// Logs the chosen index and caption only; no language is applied here.
		print("VAL ::"+ val.value + "::: " + val.captionText.text);
	}

	//============= BUTTON EVENT HANDLING METHOD ==============

	public void OnButtonClick(string _btnName){
		// Dispatches on the current state first. While a page is opening or closing the state is
		// None, which matches no case, so the click only plays the button sound.
		Debug.Log("STATE : " + StaticVariables.mGameState + " :: " + _btnName);
		if (SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect (eEffectSoundSource.Button);
		}

		switch (StaticVariables.mGameState) {
		case eGameState.Menu:
			if(_btnName == "Play"){
				mPrevState = eGameState.Menu;
				// Clearing the state before the transition blocks a second click from starting
				// another page while this one is still changing.
				StaticVariables.mGameState = eGameState.None;
				// The menu exit starts at 0.51 s and the next page's entry at 0.55 s, so the two
				// pages swap with the exit slightly ahead.
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowLevelsPage(0.55f));
			}
			else if(_btnName == "SignIn"){
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SignIn);
			}
			else if(_btnName == "LB"){
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowLeaderboard);
			}
			else if(_btnName == "Ach"){
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowAchievement);
			}
			else if(_btnName == "Settings"){
				mPrevState = eGameState.Menu;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowSettingsPage(0.55f));
			}
			else if(_btnName == "Store"){
				mPrevState = eGameState.Menu;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowStorePage(0.55f));
			}
			else if(_btnName == "CoinShop"){
				mPrevState = eGameState.Menu;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseMenuPage (0.51f));
				StartCoroutine (ShowShopPage(0.55f));
			}
			else if(_btnName == "Free500"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
			}
			else if(_btnName == "MoreGames"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Rate"){
				StartCoroutine(ShowRate1Page ());
			}
			else if(_btnName == "DailyBonusClose"){
				StartCoroutine(CloseDailyBonusPage(0.25f));
			}
			else if(_btnName == "DiscountCancel"){
				StartCoroutine(CloseDiscountPage(0.25f));
			}
			else if(_btnName == "Discount"){
				// The callback is passed in, so a completed purchase reaches OnInAppReturn with
				// the same enum value.
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Discount,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			break;

		case eGameState.Shop:
			if(_btnName == "Buy1"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack1,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Buy2"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack2,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Buy3"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack3,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Buy4"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack4,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Buy5"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack5,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "FreeVideo"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Free500"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
			}
			else if(_btnName == "MoreGames"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back"){
				StaticVariables.mGameState = eGameState.None;
				Debug.Log("---- PrevState:::: " + mPrevState);
				StartCoroutine (CloseShopPage (0.05f));
				if(mPrevState == eGameState.Menu){
					StartCoroutine (ShowMenuPage (0.02f));
				}
				else if(mPrevState == eGameState.ModeSelection){
					StartCoroutine (ShowModesPage (0.03f));
				}
				else if(mPrevState == eGameState.Settings){
					StartCoroutine (ShowSettingsPage (0.03f));
				}
				else if(mPrevState == eGameState.Store){
					StartCoroutine (ShowStorePage (0.03f));
				}
				else if (mPrevState == eGameState.LevelSelection) {
					StartCoroutine (ShowLevelsPage(0.03f));
				}
			}
			break;

		case eGameState.Store:
			if(_btnName == "Levels"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Vehicles"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "All"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "NoAds"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.NoAds,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Free500"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
			}
			else if(_btnName == "MoreGames"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back"){
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseStorePage (0.05f));
				StartCoroutine (ShowMenuPage (0.02f));
			}
			else if(_btnName == "CoinShop"){
				mPrevState = eGameState.Store;
				StaticVariables.mGameState = eGameState.None;

				StartCoroutine (CloseStorePage (0.05f));
				StartCoroutine (ShowShopPage (0.03f));
			}
			break;

		case eGameState.Rate:
			// Yes moves from the first rate prompt to the second after 0.1 s; No sets the state
			// straight back to Menu, because no page entry runs on that path.
			if(_btnName == "RateYes"){
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseRate1Page ());
				StartCoroutine (ShowRate2Page (0.1f));
			}
			else if(_btnName == "RateNo"){
				StaticVariables.mGameState = eGameState.Menu;
				StartCoroutine (CloseRate1Page ());
			}
			else if(_btnName == "RateNow"){
				StaticVariables.mGameState = eGameState.Menu;
				StartCoroutine (CloseRate2Page (0.5f));
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
			}
			else if(_btnName == "RateLater"){
				StaticVariables.mGameState = eGameState.Menu;
				StartCoroutine (CloseRate2Page ());
			}
			break;

		case eGameState.Settings:
			if(_btnName == "Free500"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
			}
			else if(_btnName == "MoreGames"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back"){
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseSettingsPage (0.05f));
				StartCoroutine (ShowMenuPage (0.02f));
			}
			else if(_btnName == "CoinShop"){
				mPrevState = eGameState.Settings;
				StaticVariables.mGameState = eGameState.None;

				StartCoroutine (CloseSettingsPage (0.05f));
				StartCoroutine (ShowShopPage (0.03f));
			}
			else if(_btnName == "Promo"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode);
			}
			else if(_btnName == "Sounds"){
				// Toggles the sound setting, then redraws the On/Off labels 0.1 s later by calling
				// the method by name.
				SoundsHandler.Instance.ChangeSoundState ();
				Invoke("checkForSoundButtons",0.1f);
			}
			break;

		case eGameState.ModeSelection:
			if(_btnName == "Free500"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
			}
			else if(_btnName == "MoreGames"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back"){
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseModesPage (0.05f));
				StartCoroutine (ShowMenuPage (0.02f));
			}
			else if(_btnName == "CoinShop"){
				mPrevState = eGameState.ModeSelection;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseModesPage (0.05f));
				StartCoroutine (ShowShopPage (0.03f));
			}
			else if(_btnName == "Levels"){
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseModesPage (0.05f));
				StartCoroutine (ShowLevelsPage (0.03f));
			}
			else if(_btnName == "FreeRoam"){
				StaticVariables.mGameState = eGameState.None;
				FadeIn();
				Invoke("FreeRoamPlay",0.5f);
			}
			break;

		case eGameState.LevelSelection:
			if(_btnName == "Free500"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
			}
			else if(_btnName == "MoreGames"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
			}
			else if(_btnName == "Back"){
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseLevelsPage (0.05f));
				StartCoroutine (ShowMenuPage (0.02f));
			}
			else if(_btnName == "CoinShop"){
				mPrevState = eGameState.LevelSelection;
				StaticVariables.mGameState = eGameState.None;
				StartCoroutine (CloseLevelsPage (0.05f));
				StartCoroutine (ShowShopPage (0.03f));
			}
			else if(_btnName == "UnlockLevels"){
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels,new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
			}
			else if(_btnName == "Play"){
				StaticVariables.mGameState = eGameState.None;
				FadeIn();
				Invoke("LevelsPlay",0.5f);
			}
			break;

		}
	}

	/// <summary>
	/// Stores the mode and the scene that comes after loading in StaticVariables, then switches to
	/// LoadingScene. Invoked by name, so its name must match the string.
	/// </summary>
	void FreeRoamPlay(){
		StaticVariables.mMode = eMODE.FreeRoam;
		StaticVariables.str_SceneToLoad = "Game";
		SceneManager.LoadScene("LoadingScene");
	}

	/// <summary>
	/// Same as FreeRoamPlay but in Levels mode, with "Levels" as the target scene. Reached only
	/// after the Play button was enabled by UpdateLevelDetails.
	/// </summary>
	void LevelsPlay(){
		StaticVariables.mMode = eMODE.Levels;
		StaticVariables.str_SceneToLoad = "Levels";
		SceneManager.LoadScene("LoadingScene");
	}

	void checkForSoundButtons(){
		// Only the value 1 shows the On label; any other value shows Off, matching how OnEnable
		// feeds the value to AudioListener.volume.
		if(StaticVariables.iSoundStatus == 1){
			txt_SoundOff.SetActive(false);
			txt_SoundOn.SetActive(true);
		}
		else{
			txt_SoundOn.SetActive(false);
			txt_SoundOff.SetActive(true);
		}
	}

	/// <summary>
	/// Public so the sign-in flow can call it: it hides the sign-in sprite and shows the sign-out
	/// one. OnSignedOutResponse is its exact mirror.
	/// </summary>
	public void OnSignedInResponse(){
		spr_SignIn.SetActive (false);
		spr_SignOut.SetActive (true);
	}

	public void OnSignedOutResponse(){
		spr_SignIn.SetActive (true);
		spr_SignOut.SetActive (false);
	}

	void CheckSignInState(){
		// Asks the external handler for the current sign-in status and draws the matching sprite,
		// so the menu is correct even if no callback arrives.
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus (eBUTTON_CALL_STATE.SignIn)){
			OnSignedInResponse();
		}
		else{
			OnSignedOutResponse();
		}
	}

	/// <summary>
	/// Runs after an external purchase or reward succeeds, keyed by the request that started it.
	/// Coin packs and the shop video add a fixed amount from StaticVariables, e.g. CoinPack2 adds
	/// _ShopCoin2 to iTotalCoins and shows a toast with that number.
	/// </summary>
	public void OnInAppReturn(eBUTTON_CALL_STATE mState){
		switch (mState) {
		case eBUTTON_CALL_STATE.CoinPack1:
			StaticVariables.iTotalCoins += StaticVariables._ShopCoin1;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin1+ " Coins Added Successfully..!!");
			break;
		case eBUTTON_CALL_STATE.CoinPack2:
			StaticVariables.iTotalCoins+= StaticVariables._ShopCoin2;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin2+ " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.CoinPack3:
			StaticVariables.iTotalCoins+= StaticVariables._ShopCoin3;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin3+ " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.CoinPack4:
			StaticVariables.iTotalCoins+= StaticVariables._ShopCoin4;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin4+ " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.CoinPack5:
			StaticVariables.iTotalCoins+= StaticVariables._ShopCoin5;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin5+ " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.ShopVideoAds:
			StaticVariables.iTotalCoins += StaticVariables._WatchVideoShop;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._WatchVideoShop+ " Coins Added Successfully..!!");
			break;

		case eBUTTON_CALL_STATE.Discount:
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Vehicels Unlocked Successfully..!!");
			// Copying the reference string into strUnlockedVehicles is what makes
			// SetUnlockButtonVisibility see all vehicles as unlocked, because it compares the two
			// strings for equality.
			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			SetUnlockButtonVisibility ();
			break;

		case eBUTTON_CALL_STATE.NoAds:
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Ads Removed Successfully..!!");
			// No state is changed here; only the button visibility is re-evaluated.
			SetUnlockButtonVisibility ();
			break;

		case eBUTTON_CALL_STATE.UnlockAllUpgrades:
			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Vehicels Unlocked Successfully..!!");
			SetUnlockButtonVisibility ();
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			// Setting the unlocked count equal to the total is the exact condition
			// SetUnlockButtonVisibility tests for all levels unlocked.
			StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels Unlocked Successfully..!!");
			SetUnlockButtonVisibility ();
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades:
			StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
			StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels & Vehicels Unlocked Successfully..!!");
			SetUnlockButtonVisibility ();
			break;
		}
	}

	/// <summary>
	/// Only hides buttons and never shows them again. Levels count as unlocked when iUnlockLevels
	/// equals iTotalLevels, and vehicles when the two vehicle strings are equal. The Unlock All
	/// button goes away only when both hold.
	/// </summary>
	void SetUnlockButtonVisibility(){
		bool isLevelsUnlocked = false;
		bool isUpgradesUnlocked = false;
		if (StaticVariables.strUnlockedVehicles == StaticVariables.strUnlockedVehiclesRef) {
			isUpgradesUnlocked = true;
		} else {
			isUpgradesUnlocked = false;
		}
		if (StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels) {
			isLevelsUnlocked = true;
		} else {
			isLevelsUnlocked = false;
		}

		if (isLevelsUnlocked) {
			btn_UnlockLevels.SetActive (false);
			btn_UnlockLevels_Store.SetActive (false);
			// On the levels page, currentVal is set to the unlock count, which generally differs
			// from the swipe index. UpdateLevelDetails then refreshes the Play button on the next
			// frame. Example: 20 of 20 unlocked with index 3 gives 20 ≠ 3, so level 4 gets
			// re-enabled.
			if (StaticVariables.mGameState == eGameState.LevelSelection) {
				currentVal = StaticVariables.iUnlockLevels;
				_ctrl.gameObject.GetComponent<Example3DObjectCharacter> ().SetOpacityBasedOnEnabledLevels ();
			}
		}
		if (isUpgradesUnlocked) {
			btn_UnlockVehicles_Store.SetActive (false);
		}
		if (isLevelsUnlocked && isUpgradesUnlocked) {
			btn_UnlockAll.SetActive (false);
		}
	}

	void SetSocialButtonVisibility(){
		// Hides the rate button once the external handler reports the rate action as done. It is
		// re-run whenever the menu opens and when the second rate prompt closes.
		if (ExternalInterfaceHandler.Instance.getSocialButtonStatus (eBUTTON_CALL_STATE.Rate)) {
			btn_Rate.SetActive (false);
		}
	}

	/// <summary>
	/// Toggles the plus button together with the click animation on its parent, so a hidden button
	/// does not keep animating. It is shown on the menu, modes and levels pages and hidden on the
	/// shop and free-cash pages.
	/// </summary>
	void SetPlusButtonState(bool Visibility){
		obj_PlusButton.SetActive (Visibility);
		obj_PlusButton.transform.parent.GetComponent<ButtonClickAnimation> ().enabled = Visibility;
	}

	/// <summary>
	/// Each Show coroutine waits for its delay, sets the state to None, activates the page and
	/// passes the state the page stands for to its entry animation.
	/// </summary>
	IEnumerator ShowMenuPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		SetPlusButtonState (true);

		obj_Menu.SetActive (true);
		StartCoroutine(obj_Menu.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Menu));

		SetSocialButtonVisibility ();

		// The daily bonus is offered one second after the menu opens, and only while the menu
		// still shows, one is available and its claimed state is still 0.
		yield return new WaitForSeconds (1f);
		if (StaticVariables.mGameState == eGameState.Menu && DailyBonusScript.isDailyBonusAvailable && DailyBonusScript.i_DailyBonusClaimedState == 0) {
			StartCoroutine(ShowDailyBonusPage ());
		}
	}

	/// <summary>
	/// Close coroutines only start the exit animation and leave the game state to whichever page
	/// opens next.
	/// </summary>
	IEnumerator CloseMenuPage(float delay = 0f){
		yield return new WaitForSeconds (delay);

		StartCoroutine(obj_Menu.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}


	IEnumerator ShowModesPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		SetPlusButtonState (true);

		obj_Modes.SetActive (true);
		StartCoroutine(obj_Modes.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.ModeSelection));
	}

	IEnumerator CloseModesPage(float delay = 0f){
		yield return new WaitForSeconds (delay);

		StartCoroutine(obj_Modes.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	IEnumerator ShowLevelsPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		SetPlusButtonState (true);

		obj_LevelSelect.SetActive (true);
		StartCoroutine(obj_LevelSelect.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.LevelSelection));
	}
		
	IEnumerator CloseLevelsPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_LevelSelect.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	void UpdateLevelDetails(){
		// The rest of the work is done only when the swipe index changes, so the per-frame Update
		// costs one comparison most of the time.
		if (currentVal == _ctrl.currentValue)
			return;

		currentVal = _ctrl.currentValue;
		// The swipe index is zero-based while levels count from 1: index 0 selects level 1.
		StaticVariables.iCurrentLevel = currentVal + 1;

		// A level can be played when its number is at most the unlocked count. With 3 unlocked,
		// index 2 (level 3) enables Play and index 3 (level 4) disables it.
		if (StaticVariables.iCurrentLevel <= StaticVariables.iUnlockLevels) {
			obj_PlayBtn.GetComponent<Image> ().color = Color.green;
			obj_PlayBtn.GetComponent<Button> ().enabled = true;
			obj_PlayBtn.GetComponent<Button> ().interactable = true;
			obj_PlayBtn.GetComponent<Image> ().raycastTarget = true;
			obj_PlayBtn.GetComponent<ButtonClickAnimation> ().enabled = true;
		}
		else {
			// Color.white * 0.5 scales alpha too, giving a half-grey, half-transparent locked
			// look. Disabling the raycast target and the click animation keeps the button from
			// reacting at all.
			obj_PlayBtn.GetComponent<Image> ().color = Color.white * 0.5f;
			obj_PlayBtn.GetComponent<Button> ().enabled = false;
			obj_PlayBtn.GetComponent<Button> ().interactable = false;
			obj_PlayBtn.GetComponent<Image> ().raycastTarget = false;
			obj_PlayBtn.GetComponent<ButtonClickAnimation> ().enabled = false;
		}
	}

	IEnumerator ShowShopPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		SetPlusButtonState (false);

		obj_Shop.SetActive (true);
		StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Shop));
	}

	IEnumerator CloseShopPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}


	IEnumerator ShowStorePage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		obj_Store.SetActive (true);
		StartCoroutine(obj_Store.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Store));
	}

	IEnumerator CloseStorePage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Store.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	IEnumerator ShowDailyBonusPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		obj_DailyBonus.SetActive (true);
		// The daily bonus and discount pages enter with the Menu state, so their close buttons are
		// handled in the Menu case of OnButtonClick.
		StartCoroutine(obj_DailyBonus.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Menu));
	}
	IEnumerator CloseDailyBonusPage(float delay = 0.1f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_DailyBonus.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	IEnumerator ShowFreeCashPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		SetPlusButtonState (false);

		obj_FreeCash.SetActive (true);
		StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.FreeCash));
	}
		
	IEnumerator CloseFreeCashPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	IEnumerator ShowSettingsPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		obj_Settings.SetActive (true);
		StartCoroutine(obj_Settings.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Settings));
	}

	IEnumerator CloseSettingsPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Settings.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	IEnumerator ShowDiscountPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;

		obj_Discount.SetActive (true);

		// The texts are filled before the entry animation starts, so the page never shows empty
		// fields.
		txt_DiscountDes.text  	 = ExternalInterfaceHandler.Instance.getStringForPopUps (eBUTTON_CALL_STATE.Discount);
		txt_DiscountOldCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (8);
		txt_DiscountNewCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons (9);
		StartCoroutine(obj_Discount.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Menu));
	}

	IEnumerator CloseDiscountPage(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Discount.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	IEnumerator ShowRate1Page(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		obj_Rate1.SetActive (true);
		StartCoroutine(obj_Rate1.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Rate));
	}

	IEnumerator CloseRate1Page(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Rate1.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
	}

	IEnumerator ShowRate2Page(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGameState.None;
		obj_Rate2.SetActive (true);
		StartCoroutine(obj_Rate2.GetComponent<PopUpAnimationHandler> ().EntryAnimation(eGameState.Rate));
	}

	IEnumerator CloseRate2Page(float delay = 0f){
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Rate2.GetComponent<PopUpAnimationHandler> ().ExitAnimation());
		// Runs after the exit animation has started, so the rate button is hidden in the same step
		// in which the prompt leaves.
		SetSocialButtonVisibility ();
	}


	//=========================== FADE TRANSITION ===========================

	public void FadeIn(){
		// Tweens alphaVal up to 1 over 0.25 s; iTween calls OnValueChange by name on this object
		// at each update.
		iTween.ValueTo (gameObject, iTween.Hash ("from", alphaVal, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", gameObject));
	}

	public void FadeOut(){
		// Same tween as FadeIn but toward 0, uncovering the screen. Used once in Awake.
		iTween.ValueTo (gameObject, iTween.Hash ("from", alphaVal, "to", 0f, "time", 0.25f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueChange", "onupdatetarget", gameObject));
	}

	/// <summary>
	/// Called by name from iTween, so its name must match the "onupdate" string. It keeps the
	/// image's RGB and changes only its alpha.
	/// </summary>
	public void OnValueChange(float valChange){
		alphaVal = valChange;
		_img.color = new Color (_img.color.r, _img.color.g, _img.color.b, alphaVal);
	}
}
