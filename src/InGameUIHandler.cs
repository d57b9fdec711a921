/*
 * Drives every in-game screen of a driving level: vehicle selection, shop, free cash, pause, level
 * complete, level failed and the rate and share pop-ups. Button presses all go through
 * OnButtonClick, which picks its action from the shared StaticVariables.mGameState. Page
 * coroutines first set the state to None, which no case matches, so taps are dropped until the
 * page's entry animation, which is handed the page's state, runs. Purchases, videos and shares go
 * out through ExternalInterfaceHandler and come back in OnInAppReturn, which grants coins or
 * unlocks and refreshes the buttons. Result pages credit coins from air time, level and damage at
 * once, then count the labels up with iTween value tweens whose callbacks are named by string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InGameUIHandler : MonoBehaviour {
	/// <summary>
	/// Points to the enabled handler: set in Awake and, if empty, in OnEnable, and cleared in
	/// OnDisable, so it reads null while this object is disabled.
	/// </summary>
	public static InGameUIHandler Instance;

	/// <summary>
	/// Gets a random texture from _textures each time this object is enabled.
	/// </summary>
	public Material _mat;

	public Texture[] _textures;

	public GameObject freemode;
	/// <summary>
	/// One layout per level, indexed by iCurrentLevel - 1; Awake activates only the current one, or
	/// freemode instead when UIHandler.freemode is set.
	/// </summary>
	public GameObject[] _Levels;


	public GameObject mg_HelpObj;
	public GameObject mg_TaskObj;
	#region Common
	/// <summary>
	/// Remembers where the shop was opened from; only the vehicle-selection path sets it, and the
	/// shop's Back reopens vehicle selection only when it holds VehicleSelection.
	/// </summary>
	eGameState mPrevState;

	[Header("STORE BUTTONS:")]
	public GameObject btn_UnlockVehicles_VS;
    public GameObject  btn_UnlockVehicles_LC;
    public GameObject  btn_UnlockLevels_LF;
	#endregion Common

	#region Fade
	[Header("FADE ::")]
	public Image _img;
	/// <summary>
	/// Current alpha of the fade image; starts at 1 (opaque), and each fade tween starts from it,
	/// so a fade begun mid-way continues from the present alpha.
	/// </summary>
	float alphaVal = 1f;
	#endregion Fade

	#region Pages
	[Header("PAGES ::")]
	public GameObject obj_Rate;
	public GameObject obj_Share;
	public GameObject obj_VS;
	public GameObject obj_Shop;
	public GameObject obj_CC;
	public GameObject obj_InGame;
	public GameObject obj_FreeCash;
	public GameObject obj_CoinShop;
	public GameObject obj_Free500;
	public GameObject obj_Pause;
	public GameObject obj_LC;
	public GameObject obj_LF;
	#endregion Pages

	#region Social
	[Header("SOCIAL BUTTONS:")]
	public GameObject btn_Rate;
	public GameObject btn_FC_FB;
	public GameObject btn_FC_INSTA;
	public GameObject btn_FC_TWEET;
	public GameObject btn_FC_YOUTUBE;
	#endregion Social

	public GameObject obj_PlusButton;

	#region Rewards(LC)
	public Text txt_Rewards;
	public Text txt_AirTimeRewards;
	public Text txt_DestructionRewards;
	public Text txt_LevelsRewards;
	#endregion Rewards(LC)

	#region Rewards(LF)
	public Text txt_Rewards_LF;
	public Text txt_AirTimeRewards_LF;
	public Text txt_DestructionRewards_LF;
	public Text txt_LevelsRewards_LF;
	#endregion Rewards(LF)

	/// <summary>
	/// Last computed result-page rewards, shared by the level-complete and level-failed pages; the
	/// doubling paths read rewards, so they double whichever page set it last.
	/// </summary>
	int rewards = 0;
	int airtimeRewards = 0;
	int levelRewards = 0;
	int destructionRewards = 0;

	public Text txt_AirTimeLC;
	public Text txt_AirTimeLF;
	public GameObject _2XButton;
	public GameObject obj_bestScore;
	/// <summary>
	/// Completion bonus per level, indexed by iCurrentLevel - 1: level 1 adds 500, level 15 adds
	/// 1500.
	/// </summary>
	int[] i_levelScoreArray	= new int[]{500,550,600,650,700,750,800,850,900,950,1000,1050,1100,1200,1500};
	/// <summary>
	/// One cached instance that ScoreDoubleAnim yields every frame instead of allocating a new one.
	/// </summary>
	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();


	public GameObject preLCScoreDoublePopup;
	public Text doubleCoinsTxt;
	/// <summary>
	/// isShownDone makes the end of the doubling count-up run once; isSkippedDouble picks which ad
	/// path the delayed ad step takes.
	/// </summary>
	private bool isShownDone;
	private int animatingScore;
	private bool isSkippedDouble;

	#region ETC
	public Image img_DamageVal;
	#endregion ETC

	#region VC(User Input)
	[Header("VC:")]
	public GameObject obj_Locked;
	public GameObject obj_Unlocked;
	public GameObject obj_BuyBtn;
	public GameObject obj_ShareUnlockBtn;
	public GameObject obj_VideoUnlockBtn;
	GameObject obj_SelectedVehicle = null;
	/// <summary>
	/// 1-based vehicle number, -1 until OnTriggerCarEnter first reports a vehicle; used as index
	/// selectedCarNo - 1 into the unlock string and the price and video tables.
	/// </summary>
	int selectedCarNo = -1;
	public CameraSmoothFollow _camScript;
	public Text txt_BuyVal;
	public Text txt_VideoVal;
	#endregion VC(User Input)

	#region In-Game UI
	public GameObject _Player;
	public Text txt_Rate;
	public Text txt_Share;
	public Text txt_AirTimeVal;
	public GameObject Airtime_val;
	/// <summary>
	/// Last air time from UpdateAirTime; the result pages show it and pay for it.
	/// </summary>
	private float f_AirtimeVal;
	public Image _GasImg;

	public RCC_MobileButtons script_RCC_Mobile;
	public Image mImg_btnControl;
	public Sprite msprite_Steering;
	public Sprite msprite_Button;
	#endregion In-Game UI

	void Awake() {
		Instance = this;
		// Start later calls GamePlay, which replaces this with eGameState.GamePlay.
		StaticVariables.mGameState = eGameState.VehicleSelection;
		// The fade image starts opaque (alphaVal 1) and fades to clear over 0.25 s.
		FadeOut();

		if (StaticVariables.mMode == eMODE.Levels) {
			if (UIHandler.freemode) {
					freemode.SetActive(true);
				} else {
			// 1-based level number: level 3 activates _Levels[2].
			_Levels [StaticVariables.iCurrentLevel - 1].SetActive (true);

			if (StaticVariables.iCurrentLevel == 1) {
				// The help pop-up shows only on the first level; Close_HelpObj then swaps it for
				// the task pop-up.
				mg_HelpObj.SetActive (true);
			}
			}
		}
	}

	void OnEnable() {



		// Covers re-enabling after OnDisable cleared Instance.
		if(Instance == null) {
			Instance = this;
		}

		// iSoundStatus is used directly as the volume, so 0 mutes and 1 is full volume.
		AudioListener.volume = StaticVariables.iSoundStatus;

		// Random.Range with int bounds excludes the upper bound, so any index from 0 to Length - 1
		// can come up; the array needs at least one texture.
		_mat.mainTexture = _textures[UnityEngine.Random.Range(0, _textures.Length)];

	}

	void OnDisable() {
		if(Instance) {
			Instance = null;
		}
	}

	/// <summary>
	/// The scene opens straight into driving: after the buttons and control scheme are set,
	/// GamePlay takes the vehicle from InGameCarHandler and sets the state to GamePlay.
	/// </summary>
	void Start () {
		SetUnlockButtonVisibility();
		SetSocialButtonVisibility();
		ControlsSet();
		GamePlay();
		if(SoundsHandler.Instance) {
			SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.GamePlay);
		}
	}

	/// <summary>
	/// A name is matched only inside the case for the current mGameState, so the same name (Menu,
	/// Free500, Retry) does different things per page; while the state is None no case matches and
	/// a press only plays the click sound.
	/// </summary>
	public void OnButtonClick(string _btnName) {
		if(SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		}

		Debug.Log("::" + _btnName);

		switch(StaticVariables.mGameState) {
			case eGameState.VehicleSelection :
				if(_btnName == "Play") {
					// Setting None at once drops further taps during the 0.5 s before OnPlayClick
					// runs.
					StaticVariables.mGameState = eGameState.None;
					Invoke("OnPlayClick", 0.5f);
				}
				else if(_btnName == "CoinShop") {
					// Recorded so the shop's Back returns here; the shop starts opening at 0.03 s,
					// just before the selection page is hidden at 0.05 s.
					mPrevState = eGameState.VehicleSelection;
					StaticVariables.mGameState = eGameState.None;
					StartCoroutine(CloseVehicleSelectionPage(0.05f));
					StartCoroutine(ShowShopPage(0.03f));
				}
				else if(_btnName == "Free500") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
				}
				else if(_btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
				}
				else if(_btnName == "FreeCash") {
					StaticVariables.mGameState = eGameState.None;
					StartCoroutine(CloseVehicleSelectionPage(0.05f));
					StartCoroutine(ShowFreeCashPage(0.03f));
				}
				else if(_btnName == "Buy") {
					OnBuyClick();
				}
				else if(_btnName == "VideoUnlock") {
					// OnInAppReturn is the callback only for calls that pass it; Free500 and
					// MoreGames get no reward handling in this class.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CharacterUnlockVideoAds, OnInAppReturn);
				}
				else if(_btnName == "ShareUnlock") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare, OnInAppReturn);
				}
				else if(_btnName == "UnlockVehicles") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
				}
				else if(_btnName == "Menu") {
					// From vehicle selection the menu loads at once, without the video shown on
					// the other pages.
					StaticVariables.str_SceneToLoad = "F_Menu";
					SceneManager.LoadScene("LoadingScene");
				}
				break;

			case eGameState.FreeCash :
				if(_btnName == "Free500") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
				}
				else if(_btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
				}
				else if(_btnName == "Back") {
					StaticVariables.mGameState = eGameState.None;
					StartCoroutine(CloseFreeCashPage(0.1f));
					StartCoroutine(ShowVehicleSelectionPage(0.02f));
				}
				else if(_btnName == "FreeCashLike") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_FB);
					// Re-runs the check a second later so a button whose status now reads true
					// gets hidden.
					Invoke("SetSocialButtonVisibility", 1f);
				}
				else if(_btnName == "FreeCashInsta") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta);
					Invoke("SetSocialButtonVisibility", 1f);
				}
				else if(_btnName == "FreeCashTweet") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_twitter);
					Invoke("SetSocialButtonVisibility", 1f);
				}
				else if(_btnName == "FreeCashYoutube") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Youtube);
					Invoke("SetSocialButtonVisibility", 1f);
				}
				else if(_btnName == "FreeCashVideo") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds, OnInAppReturn);
				}
				break;

			case eGameState.Shop :
				if(_btnName == "Buy1") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack1, OnInAppReturn);
				}

				else if(_btnName == "Buy2") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack2, OnInAppReturn);
				}

				else if(_btnName == "Buy3") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack3, OnInAppReturn);
				}

				else if(_btnName == "Buy4") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack4, OnInAppReturn);
				}

				else if(_btnName == "Buy5") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinPack5, OnInAppReturn);
				}

				else if(_btnName == "FreeVideo") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds, OnInAppReturn);
				}

				else if(_btnName == "Free500") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
				}

				else if(_btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
				}
				else if(_btnName == "Back") {
					StaticVariables.mGameState = eGameState.None;
					StartCoroutine(CloseShopPage(0.1f));
					// Only a shop opened from vehicle selection reopens it; otherwise Back just
					// closes the shop.
					if(mPrevState == eGameState.VehicleSelection) {
						StartCoroutine(ShowVehicleSelectionPage(0.1f));
					}
				}
				break;

			case eGameState.GamePlay :
				if(_btnName == "Pause") {
					StaticVariables.mGameState = eGameState.None;
					// ShowPausePage sets the state to Pause and stops time.
					StartCoroutine(ShowPausePage());
				} else if(_btnName == "Camera") {
					_camScript.OnCameraButtonChangeCameraPoint();
				} else if(_btnName == "Controls") {
					ChangeControls();
				}
				break;

			case eGameState.Pause :
				if(_btnName == "Resume") {
					ClosePausePage();
				}
				else if(_btnName == "Menu") {
				// The menu scene loads only inside the video callback, the same way whether or not
				// the video finished, and nothing happens if GameConfigs2018.mee is missing.
				// Time.timeScale is reset first because it is global and would stay 0 from the
				// pause page after the scene load.
				if (GameConfigs2018.mee) {
							GameConfigs2018.mee.showURewardedVideoHere ((bool result) => {
								if (result) {
									
									Debug.Log ("watched Video reward give close upgrade");
									            Time.timeScale = 1f;
									StaticVariables.str_SceneToLoad = "F_Menu";
									            SceneManager.LoadScene("LoadingScene");

								} else {
									Zenritro_Utils2018.jarToast ("Not rewarded...!");
									Time.timeScale = 1f;
									StaticVariables.str_SceneToLoad = "F_Menu";
									SceneManager.LoadScene("LoadingScene");
								}
							});
						}
				}
				else if(_btnName == "Retry") {
					// ShowLFPage waits with WaitForSeconds, which runs on scaled time and would
					// not finish at timeScale 0, so time is restored first; a retry from pause
					// thus ends the run as a failure with its rewards.
					Time.timeScale = 1f;
					StartCoroutine(ShowLFPage(0.1f));
				}
				else if(_btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
				}
				break;

			case eGameState.LevelWin :
				if(_btnName == "Menu") {
				// Same video-then-menu flow as on the pause page.
				if (GameConfigs2018.mee) {
							GameConfigs2018.mee.showURewardedVideoHere ((bool result) => {
								if (result) {

									Debug.Log ("watched Video reward give close upgrade");
									            Time.timeScale = 1f;
									StaticVariables.str_SceneToLoad = "F_Menu";
									            SceneManager.LoadScene("LoadingScene");

								} else {
									Zenritro_Utils2018.jarToast ("Not rewarded...!");
									Time.timeScale = 1f;
									StaticVariables.str_SceneToLoad = "F_Menu";
									SceneManager.LoadScene("LoadingScene");
								}
							});
						}
				}
				else if(_btnName == "Play") {
					// Goes to the upgrade scene through LoadingScene.
					OnNextClick();
				}
				else if(_btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
				} else if(_btnName == "WhatsAppShare") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.WhatsAppShare);
				} else if(_btnName == "FBShare") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare);
				} else if(_btnName == "Free500") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
				} else if(_btnName == "FreeGift") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
				} else if(_btnName == "UnlockVehicles") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnInAppReturn);
				} else if(_btnName == "2X") {
					// Its result arrives as RewardVideoAds in OnInAppReturn, which doubles through
					// on2XSuccess.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RewardVideoAds, OnInAppReturn);
				}
				break;

			case eGameState.LevelFailed :
				if(_btnName == "Menu") {
				// Same video-then-menu flow as on the pause page.
				if (GameConfigs2018.mee) {
							GameConfigs2018.mee.showURewardedVideoHere ((bool result) => {
								if (result) {

									Debug.Log ("watched Video reward give close upgrade");
									            Time.timeScale = 1f;
									StaticVariables.str_SceneToLoad = "F_Menu";
									            SceneManager.LoadScene("LoadingScene");

								} else {
									Zenritro_Utils2018.jarToast ("Not rewarded...!");
									Time.timeScale = 1f;
									StaticVariables.str_SceneToLoad = "F_Menu";
									SceneManager.LoadScene("LoadingScene");
								}
							});
						}
				}
				else if(_btnName == "Retry") {
					// Retry after a failed run goes to the upgrade scene rather than reloading
					// this one.
					StaticVariables.str_SceneToLoad = "F_Upgrade";
					SceneManager.LoadScene("LoadingScene");
				}
				else if(_btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
				}
				else if(_btnName == "Free500") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
				}
				else if(_btnName == "UnlockLevels") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnInAppReturn);
				}
				else if(_btnName == "FreeGift") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_GiftBox);
				}
				break;

			case eGameState.Rate :
				if(_btnName == "RateNow") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate);
					// The scene change follows 1 s after the external rate call.
					Invoke("LoadNextScene", 1f);
				} else if(_btnName == "RateLater") {
					Invoke("LoadNextScene", 1f);
				}
				break;

			case eGameState.Share :
				if(_btnName == "ShareNow") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBShare);
					Invoke("LoadNextScene", 1f);
				} else if(_btnName == "ShareLater") {
					Invoke("LoadNextScene", 1f);
				}
				break;
		}
	}

	/// <summary>
	/// Called back with the request that succeeded; each case grants what that request was for.
	/// Coin packs add the StaticVariables amounts, e.g. a pack of 1000 takes 250 total coins to
	/// 1250.
	/// </summary>
	public void OnInAppReturn(eBUTTON_CALL_STATE mState) {
		switch(mState) {
			case eBUTTON_CALL_STATE.CharacterUnlockVideoAds :
				OnVideoSuccess();
				break;

			case eBUTTON_CALL_STATE.FBShare :
				OnShareSuccess();
				break;

			case eBUTTON_CALL_STATE.RewardVideoAds :
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Rewards Doubled Successfully..!!");
				// on2XSuccess credits rewards once more, so a page that earned 300 ends up having
				// granted 600.
				on2XSuccess();
				break;

			case eBUTTON_CALL_STATE.CoinPack1 :
				StaticVariables.iTotalCoins += StaticVariables._ShopCoin1;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin1 + " Coins Added Successfully..!!");
				break;

			case eBUTTON_CALL_STATE.CoinPack2 :
				StaticVariables.iTotalCoins += StaticVariables._ShopCoin2;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin2 + " Coins Added Successfully..!!");
				break;

			case eBUTTON_CALL_STATE.CoinPack3 :
				StaticVariables.iTotalCoins += StaticVariables._ShopCoin3;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin3 + " Coins Added Successfully..!!");
				break;

			case eBUTTON_CALL_STATE.CoinPack4 :
				StaticVariables.iTotalCoins += StaticVariables._ShopCoin4;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin4 + " Coins Added Successfully..!!");
				break;

			case eBUTTON_CALL_STATE.CoinPack5 :
				StaticVariables.iTotalCoins += StaticVariables._ShopCoin5;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._ShopCoin5 + " Coins Added Successfully..!!");
				break;

			case eBUTTON_CALL_STATE.ShopVideoAds :
				StaticVariables.iTotalCoins += StaticVariables._WatchVideoShop;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !," + StaticVariables._WatchVideoShop + " Coins Added Successfully..!!");
				break;


			case eBUTTON_CALL_STATE.UnlockAllUpgrades :
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Vehicels Unlocked Successfully..!!");
				// Copying the reference string marks every vehicle unlocked;
				// SetUnlockButtonVisibility then finds the two equal and hides the unlock buttons.
				StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
				SetUnlockButtonVisibility();
				break;

			case eBUTTON_CALL_STATE.UnlockAllLevels :
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, All Levels Unlocked Successfully..!!");
				// Setting the count to the total both unlocks every level and makes
				// SetUnlockButtonVisibility hide the unlock-levels button.
				StaticVariables.iUnlockLevels = StaticVariables.iTotalLevels;
				SetUnlockButtonVisibility();
				break;
		}
	}

	/// <summary>
	/// Only ever hides buttons, so a call after a partial unlock changes nothing.
	/// </summary>
	private void SetUnlockButtonVisibility() {
		bool isVehiclesUnlocked = false;

		 // All vehicles count as unlocked only when the string equals strUnlockedVehiclesRef
		 // exactly, character for character.
		 if(StaticVariables.strUnlockedVehicles == StaticVariables.strUnlockedVehiclesRef) {
		 	isVehiclesUnlocked = true;
		 }

		if(isVehiclesUnlocked) {
			btn_UnlockVehicles_VS.SetActive(false);
            btn_UnlockVehicles_LC.SetActive(false);

			if(StaticVariables.mGameState == eGameState.VehicleSelection) {
				// Redraws the lock panel for the current vehicle, which now reads unlocked; with
				// no vehicle reached yet, the -1 guard in OnTriggerCarEnter returns.
				OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
			}
		}

		if(StaticVariables.iUnlockLevels == StaticVariables.iTotalLevels) {
			btn_UnlockLevels_LF.SetActive(false);
		}
	}

	/// <summary>
	/// Tweens alphaVal from its current value to 1 over 0.25 s; iTween calls OnValueChange by name
	/// on each update, so renaming that method breaks both fades.
	/// </summary>
	public void FadeIn() {
		iTween.ValueTo(gameObject,iTween.Hash(
			"from",alphaVal,
			"to",1f,
			"time",0.25f,
			"easetype",iTween.EaseType.linear,
			"onupdate","OnValueChange",
			"onupdatetarget",gameObject));
	}

	/// <summary>
	/// Same as FadeIn but toward 0, leaving the image transparent.
	/// </summary>
	public void FadeOut() {
		iTween.ValueTo(gameObject,iTween.Hash(
			"from",alphaVal,
			"to",0f,
			"time",0.25f,
			"easetype",iTween.EaseType.linear,
			"onupdate","OnValueChange",
			"onupdatetarget",gameObject));
	}

	/// <summary>
	/// Keeps the image's RGB and only replaces alpha, and stores it so the next fade starts from
	/// here.
	/// </summary>
	public void OnValueChange(float valChange) {
		alphaVal = valChange;
		_img.color = new Color(_img.color.r,_img.color.g,_img.color.b,alphaVal);
	}

	/// <summary>
	/// Each button is hidden once its status call returns true and is not re-shown; the four checks
	/// are independent.
	/// </summary>
	private void SetSocialButtonVisibility() {
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_FB)) {
			btn_FC_FB.SetActive(false);
		}

		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Insta)) {
			btn_FC_INSTA.SetActive(false);
		}

		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_twitter)) {
			btn_FC_TWEET.SetActive(false);
		}

		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Youtube)) {
			btn_FC_YOUTUBE.SetActive(false);
		}
	}

	/// <summary>
	/// The parent's ButtonClickAnimation follows the button, so hiding the plus button also stops
	/// the parent's animation; the parent must carry that component.
	/// </summary>
	private void SetPlusButtonState(bool Visibility) {
		obj_PlusButton.SetActive(Visibility);
		obj_PlusButton.transform.parent.GetComponent<ButtonClickAnimation>().enabled = Visibility;
	}

	#region Shop
	/// <summary>
	/// Hides the plus button and runs the shop's entry animation with eGameState.Shop; until then
	/// the state stays None.
	/// </summary>
	IEnumerator ShowShopPage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState(false);
		obj_Shop.SetActive(true);
		StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Shop));
	}

	IEnumerator CloseShopPage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StartCoroutine(obj_Shop.GetComponent<PopUpAnimationHandler>().ExitAnimation());
	}
	#endregion Shop

	#region Pause
	/// <summary>
	/// Time.timeScale 0 freezes physics and scaled timers, including WaitForSeconds and Invoke,
	/// until ClosePausePage or a Retry or Menu button restores 1.
	/// </summary>
	IEnumerator ShowPausePage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.Pause;
		obj_Pause.SetActive(true);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Restores time first and hands input back to the GamePlay case.
	/// </summary>
	void ClosePausePage(float delay = 0f) {
		Time.timeScale = 1f;
		obj_Pause.SetActive(false);
		StaticVariables.mGameState = eGameState.GamePlay;
	}
	#endregion Pause

	#region LC
	/// <summary>
	/// Shows the page, zeroes the four labels, computes and credits the rewards at once, opens the
	/// double-coins pop-up, then after 0.5 s counts the labels up from 0 over 1.5 s. Coins are
	/// added before any animation, so leaving during it keeps them.
	/// </summary>
	public IEnumerator ShowLCPage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.None;
		obj_InGame.SetActive(false);
		Airtime_val.SetActive(false);
		obj_LC.SetActive(true);
		obj_CoinShop.SetActive(true);
		obj_Free500.SetActive(true);
		SetPlusButtonState(false);
		StartCoroutine(obj_LC.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelWin));
		txt_AirTimeLC.text = f_AirtimeVal.ToString("00.000") + " sec";

		ChangeAirTimeRewards(0);
		ChangeLevelRewards(0);
		ChangeDestructionRewards(0);
		ChangeRewards(0);



		// In Levels mode the bonus is 100 * (L - (L - 1) / 2), i.e. 50 * (L + 1): level 1 gives
		// 100, level 4 gives 250, level 9 gives 500, and level 10 would give 550 and is capped at
		// 500. Other modes keep the flat 100.
		levelRewards = 100;
		if(StaticVariables.mMode == eMODE.Levels) {
			levelRewards = Mathf.CeilToInt(100 * (StaticVariables.iCurrentLevel - (StaticVariables.iCurrentLevel - 1) / 2f));
		}
		if(levelRewards > 500) {
			levelRewards = 500;
		}

		// Air time pays 100 coins per second, rounded up (2.345 s -> 235); damage pays 2.5 per
		// point (37 -> 92.5 -> 93). On level 4 with those values the total is 235 + 250 + 93 + 650
		// = 1228.
		airtimeRewards = Mathf.CeilToInt(f_AirtimeVal * 100);
		destructionRewards = Mathf.CeilToInt(obj_SelectedVehicle.GetComponent<VehicleController>().damageVal * 2.5f);

		rewards = airtimeRewards + levelRewards + destructionRewards + i_levelScoreArray[StaticVariables.iCurrentLevel-1];
		StaticVariables.iTotalCoins += rewards;

			// The pop-up shows this total; the player then doubles it by video or skips.
			showPreLCScoreDouble ();
	
		
		yield return new WaitForSeconds(0.5f);

		// Four parallel 1.5 s tweens; iTween passes int values to the Change* callbacks named by
		// string.
		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", airtimeRewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeAirTimeRewards",
			"onupdatetarget", gameObject));

		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", levelRewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeLevelRewards",
			"onupdatetarget", gameObject));

		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", destructionRewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeDestructionRewards",
			"onupdatetarget", gameObject));

		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", rewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeRewards",
			"onupdatetarget", gameObject));

		if(SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
		}

		// Only FreeRoam tracks a best score: a higher total is stored in PlayerPrefs under
		// NEWBEST, submitted, and the banner shows.
		if((rewards > PlayerPrefs.GetInt("NEWBEST")) && StaticVariables.mMode == eMODE.FreeRoam) {
			obj_bestScore.SetActive(true);
			PlayerPrefs.SetInt("NEWBEST", rewards);
				ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, rewards);
		}

		// Unlocks the next level only when the finished level is the newest unlocked one and more
		// remain: with 5 of 15 unlocked, winning level 5 unlocks 6, while replaying level 3
		// changes nothing.
		if(StaticVariables.mMode == eMODE.Levels && StaticVariables.iUnlockLevels < StaticVariables.iTotalLevels && StaticVariables.iCurrentLevel == StaticVariables.iUnlockLevels) {
			StaticVariables.iUnlockLevels += 1;
		}

		// Submits the coin total as a score too, apart from the FreeRoam best above.
		ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, StaticVariables.iTotalCoins);
	}

    /// <summary>
    /// Shows the pop-up with the freshly computed rewards; the leading space is part of the text.
    /// </summary>
    private void showPreLCScoreDouble() {
        doubleCoinsTxt.text = " " + rewards;
		preLCScoreDoublePopup.SetActive (true);

    }

    /// <summary>
    /// On success, credits rewards a second time, tweens the page total from rewards to 2 x rewards
    /// and runs ScoreDoubleAnim on the pop-up. On failure, hides the pop-up after 0.1 s, marks the
    /// double as skipped and schedules the ad step at 0.6 s.
    /// </summary>
    public void doubleMyScoreWithVideo() {
        GameConfigs2018.mee.showURewardedVideoHere(delegate(bool result) {
            if (result) {
                Debug.Log("double watched fully..!");
				// The pop-up count starts from the single reward, and ScoreDoubleAnim climbs from
				// there.
				animatingScore = rewards;
                StaticVariables.iTotalCoins += rewards;
                iTween.ValueTo(gameObject,iTween.Hash(
                    "from", rewards,
                    "to", rewards * 2,
                    "time", 1.5f,
                    "easetype", iTween.EaseType.linear,
                    "onupdate", "ChangeRewards",
                    "onupdatetarget", gameObject));
                StartCoroutine(ScoreDoubleAnim());
            } else {
                Debug.Log("Not Watched Video No double.....");
              

                Invoke("delayHide", 0.1f);
                ShowLCPage(0.3f);
                isSkippedDouble = true;
                Invoke("ShowUR_Admob", 0.6f);
            }
        });
      
    }
    /// <summary>
    /// The score climbs by 50 per frame. Once it reaches rewards * 2, isShownDone makes the hide,
    /// page and ad steps run only once.
    /// </summary>
    private IEnumerator ScoreDoubleAnim() {
        while (true) {
            yield return waitForEndOfFrame;
            // From 1228 the count needs 25 frames (1228 / 50 = 24.56, rounded up) to pass 2456,
            // reaching 2478; the text is then set to exactly 2456.
            animatingScore += 50;
            doubleCoinsTxt.text = animatingScore.ToString();
            if ((animatingScore >= rewards * 2) && !isShownDone) {
                Debug.Log("Exists in this condition ...." + animatingScore + " _" + levelRewards);
                doubleCoinsTxt.text = string.Empty + rewards * 2;
                StopCoroutine(ScoreDoubleAnim());
			
                Invoke("delayHide", 0.1f);
                ShowLCPage(0.3f);
                isShownDone = true;
                Invoke("ShowUR_Admob", 0.6f);

            }
        }
    }

    /// <summary>
    /// Called by name through Invoke.
    /// </summary>
    private void delayHide() {
        preLCScoreDoublePopup.SetActive(false);
    }

    /// <summary>
    /// Declining the double hides the pop-up at once and schedules the ad step at 0.5 s with
    /// isSkippedDouble set, so the rewarded-ad branch runs.
    /// </summary>
    public void doubleMyScore_Skip() {
        preLCScoreDoublePopup.SetActive(false);
        ShowLCPage(0.3f);
        isSkippedDouble = true;
        Invoke("ShowUR_Admob", 0.5f);
    }

    /// <summary>
    /// After a skipped double, tries a rewarded ad for the rewardedVideo placement: if that call
    /// returns false it falls back to the level-complete ad call, and if true it logs the
    /// level-complete event and runs the rating check. After a doubled reward, only the
    /// level-complete ad call is made, and only when GameConfigs2018.mee exists.
    /// </summary>
    private void ShowUR_Admob() {
        if (isSkippedDouble) {
            Debug.Log("zenritro ads Video skipped..!");
            if (!Zenritro_UnityAdsManager.ShowUnityRewardedAd("rewardedVideo")) {
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete, StaticVariables.iCurrentLevel);
            } else {
                Zenritro_FbManager.LogLCEvent(StaticVariables.iCurrentLevel, 1f);
                GameConfigs2018.mee.checkDynamicRating();
            }
        } else {
            Debug.Log("zenritro ads Video not skipped..!");
            if(GameConfigs2018.mee) {
                ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete, StaticVariables.iCurrentLevel);
            }
        }
    }

    #endregion LC
    #region LF
    /// <summary>
    /// Same layout as ShowLCPage at lower rates, with no bonus table, best score, double pop-up or
    /// level unlock. It also hides the pause page, since Retry from pause arrives here. Unlike the
    /// level-complete page, the rewards are computed after the 0.5 s wait.
    /// </summary>
    public IEnumerator ShowLFPage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.None;
		obj_InGame.SetActive(false);
		Airtime_val.SetActive(false);
		obj_LF.SetActive(true);
		obj_CoinShop.SetActive(true);
		obj_Free500.SetActive(true);
		SetPlusButtonState(false);
		obj_Pause.SetActive(false);
		StartCoroutine(obj_LF.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.LevelFailed));
		txt_AirTimeLF.text = f_AirtimeVal.ToString("00.000") + " sec";

		ChangeAirTimeRewards_LF(0);
		ChangeLevelRewards_LF(0);
		ChangeDestructionRewards_LF(0);
		ChangeRewards_LF(0);

		yield return new WaitForSeconds(0.5f);

		// 50 * (L - (L - 1) / 2) = 25 * (L + 1), capped at 250: level 3 gives 100, level 9 reaches
		// 250; other modes get a flat 50.
		levelRewards = 50;
		if(StaticVariables.mMode == eMODE.Levels) {
			levelRewards = Mathf.CeilToInt(50 * (StaticVariables.iCurrentLevel - (StaticVariables.iCurrentLevel - 1) / 2f));
		}
		if(levelRewards > 250) {
			levelRewards = 250;
		}

		// Air time pays 50 per second and damage 1.5 per point: 2.345 s -> 118 and 37 -> 56, so
		// level 3 totals 118 + 100 + 56 = 274.
		airtimeRewards = Mathf.CeilToInt(f_AirtimeVal * 50);
		destructionRewards = Mathf.CeilToInt(obj_SelectedVehicle.GetComponent<VehicleController>().damageVal * 1.5f);

		rewards = airtimeRewards + levelRewards + destructionRewards;
		// Credited before the count-up, as on the level-complete page.
		StaticVariables.iTotalCoins += rewards;

		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", airtimeRewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeAirTimeRewards_LF",
			"onupdatetarget", gameObject));

		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", levelRewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeLevelRewards_LF",
			"onupdatetarget", gameObject));

		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", destructionRewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeDestructionRewards_LF",
			"onupdatetarget", gameObject));

		iTween.ValueTo(gameObject,iTween.Hash(
			"from", 0,
			"to", rewards,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeRewards_LF",
			"onupdatetarget", gameObject));

		if(SoundsHandler.Instance) {
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
		}
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed, StaticVariables.iCurrentLevel);
	}
	#endregion LF

	#region ETC
	/// <summary>
	/// Image.fillAmount is clamped to 0..1; the null check lets the damage image stay unassigned.
	/// </summary>
	public void UpdateDamageVal(float val) {
		if(img_DamageVal != null) {
			img_DamageVal.fillAmount = val;
		}
	}

	#region Rewards(LC)
	/// <summary>
	/// Called by iTween by name during the count-ups; the int is shown as it comes.
	/// </summary>
	void ChangeRewards(int Val) {
		txt_Rewards.text = string.Empty + Val;
	}

	void ChangeAirTimeRewards(int Val) {
		txt_AirTimeRewards.text = string.Empty + Val;
	}

	void ChangeLevelRewards(int Val) {
		txt_LevelsRewards.text = string.Empty + Val;
	}

	void ChangeDestructionRewards(int Val) {
		txt_DestructionRewards.text = string.Empty + Val;
	}
	#endregion Rewards(LC)

	#region Rewards(LF)
	/// <summary>
	/// Level-failed counterparts of the four callbacks above, also called by name from iTween.
	/// </summary>
	void ChangeRewards_LF(int Val) {
		txt_Rewards_LF.text = string.Empty + Val;
	}

	void ChangeAirTimeRewards_LF(int Val) {
		txt_AirTimeRewards_LF.text = string.Empty + Val;
	}

	void ChangeLevelRewards_LF(int Val) {
		txt_LevelsRewards_LF.text = string.Empty + Val;
	}

	void ChangeDestructionRewards_LF(int Val) {
		txt_DestructionRewards_LF.text = string.Empty + Val;
	}
	#endregion Rewards(LF)

	/// <summary>
	/// Hides 2X so the doubling can be used only once per page, credits rewards again and tweens
	/// the total label from rewards to 2 x rewards (1228 -&gt; 2456).
	/// </summary>
	void on2XSuccess() {
		_2XButton.SetActive(false);
		StaticVariables.iTotalCoins += rewards;
		iTween.ValueTo(gameObject,iTween.Hash(
			"from", rewards,
			"to", rewards * 2,
			"time", 1.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "ChangeRewards",
			"onupdatetarget", gameObject));
	}

	void OnNextClick() {
		// Sets comingFrom to 1 before loading the upgrade scene.
		StaticVariables.comingFrom = 1;
		StaticVariables.str_SceneToLoad = "F_Upgrade";
		SceneManager.LoadScene("LoadingScene");
	}

	/// <summary>
	/// In Levels mode, targets the menu with the levels page flagged; in other modes,
	/// str_SceneToLoad keeps whatever value it already had.
	/// </summary>
	void LoadNextScene() {
		if(StaticVariables.mMode == eMODE.Levels) {
			StaticVariables.isShowLevelsPage = true;
			StaticVariables.str_SceneToLoad = "F_Menu";
		}
		SceneManager.LoadScene("LoadingScene");
	}
	#endregion ETC

	#region VC(User Input)
	/// <summary>
	/// Reopens the selection page and obj_CC with the plus button shown; buttons answer again once
	/// the entry animation is handed VehicleSelection.
	/// </summary>
	IEnumerator ShowVehicleSelectionPage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState(true);
		obj_VS.SetActive(true);
		obj_CC.SetActive(true);
		StartCoroutine(obj_VS.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.VehicleSelection));
	}

	/// <summary>
	/// Sets None before the delay, so taps are dropped while the page is still visible.
	/// </summary>
	IEnumerator CloseVehicleSelectionPage(float delay = 0f) {
		StaticVariables.mGameState = eGameState.None;
		yield return new WaitForSeconds(delay);
		obj_VS.SetActive(false);
		obj_CC.SetActive(false);
	}

	/// <summary>
	/// The player is at vehicle carNo (1-based): it becomes the selected one, and its lock state
	/// shows, with the price and the videos seen for a locked one.
	/// </summary>
	public void OnTriggerCarEnter(int carNo, GameObject vehicle) {
		// SetUnlockButtonVisibility refreshes the page from Start too, before any vehicle is reached
		// (selectedCarNo -1): there is nothing to show then.
		if(carNo < 1) {
			return;
		}
		selectedCarNo = carNo;
		obj_SelectedVehicle = vehicle;
		// strUnlockedVehicles holds one char per vehicle at index carNo - 1, '1' meaning unlocked;
		// any other char counts as locked.
		bool isUnlocked = StaticVariables.strUnlockedVehicles[carNo - 1] == '1';
		obj_Unlocked.SetActive(isUnlocked);
		obj_Locked.SetActive(!isUnlocked);
		obj_BuyBtn.SetActive(!isUnlocked);
		obj_VideoUnlockBtn.SetActive(!isUnlocked);
		obj_ShareUnlockBtn.SetActive(!isUnlocked);
		txt_BuyVal.text = string.Empty + StaticVariables._BuyCost[carNo - 1];
		// Shows videos watched over videos needed, e.g. 2/5, from the per-vehicle PlayerPrefs
		// counter.
		txt_VideoVal.text = PlayerPrefs.GetInt("videoSeen_" + carNo) + "/" + StaticVariables._VideoCount[carNo - 1];
	}

	/// <summary>
	/// Hides both lock panels but keeps selectedCarNo and obj_SelectedVehicle, so Buy and the
	/// unlock callbacks still act on the last vehicle reached.
	/// </summary>
	public void OnTriggerCarExit() {
		obj_Locked.SetActive(false);
		obj_Unlocked.SetActive(false);
	}

	/// <summary>
	/// Vehicles without a _carOpenPos go straight to GamePlay. For the others, the player model
	/// stands at that point, the camera uses the car's _cameraVal[3] distance and height, the door
	/// object shows, and the door animation starts 0.5 s later.
	/// </summary>
	void OnPlayClick() {
		obj_SelectedVehicle = InGameCarHandler.instance.GetCharSelected();
		StartCoroutine(CloseVehicleSelectionPage(0f));
		obj_CoinShop.SetActive(false);
		obj_Free500.SetActive(false);
			if(obj_SelectedVehicle.GetComponent<VehicleController>()._carOpenPos == null) {
				GamePlay();
			} else {
				_Player.SetActive(true);
				_Player.transform.position = obj_SelectedVehicle.GetComponent<VehicleController>()._carOpenPos.position;
				_Player.transform.rotation = obj_SelectedVehicle.GetComponent<VehicleController>()._carOpenPos.rotation;
				_camScript.gameObject.SetActive(true);
				_camScript.UpdateCameraDistanceVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[3]._fDistance);
				_camScript.UpdateCameraHeightVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[3]._fHeight);
				_camScript.ChangeTarget(obj_SelectedVehicle.transform);
				obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR.SetActive(true);
				Invoke("PlayOpenDoorAnimation", 0.5f);
			}
	}

	/// <summary>
	/// Timeline from this call: the EntryCar trigger fires now, the door turns to 45 degrees local
	/// y between 1 s and 2 s and back to 0 between 3.5 s and 4.5 s, and GamePlay runs at 5 s, after
	/// the door has closed.
	/// </summary>
	void PlayOpenDoorAnimation() {
		_Player.GetComponent<Animator>().SetTrigger("EntryCar");
		iTween.RotateTo(obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR, iTween.Hash(
			"y", 45,
			"time", 1f,
			"islocal", true,
			"delay", 1f,
			"easetype", iTween.EaseType.linear
			));
		iTween.RotateTo(obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR, iTween.Hash(
			"y", 0,
			"time", 1f,
			"islocal", true,
			"delay", 3.5f
			));
		Invoke("GamePlay", 5f);
	}

	/// <summary>
	/// Hands control over: sets GamePlay, shows the HUD, hides the walk-in player model, enables
	/// the car controller with canControl, and moves the camera to the car's _cameraVal[2]
	/// settings.
	/// </summary>
	void GamePlay() {
		obj_SelectedVehicle = InGameCarHandler.instance.GetCharSelected();
		StaticVariables.mGameState = eGameState.GamePlay;
		ShowInGame();
		if(_Player) {
			_Player.SetActive(false);
		}

		if(obj_SelectedVehicle != null) {
			obj_SelectedVehicle.GetComponent<RCC_CarControllerV3>().enabled = true;
			obj_SelectedVehicle.GetComponent<RCC_CarControllerV3>().canControl = true;
		}
		_camScript.gameObject.SetActive(true);
		_camScript.UpdateCameraDistanceVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[2]._fDistance);
		_camScript.UpdateCameraHeightVal(obj_SelectedVehicle.GetComponent<VehicleController>()._cameraVal[2]._fHeight);
		_camScript.ChangeTarget(obj_SelectedVehicle.transform);
		ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.GamePlay, StaticVariables.iCurrentLevel);
		// The door object shows only during the walk-in and is hidden once driving starts.
		if(obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR != null) {
			obj_SelectedVehicle.GetComponent<VehicleController>()._carDOOR.SetActive(false);
		}
	}

	/// <summary>
	/// Buying needs coins at least equal to _BuyCost[carNo - 1]: with 900 coins and a cost of 800,
	/// 100 remain and the vehicle's char becomes '1'. Short of coins, the press is replayed as
	/// CoinShop, which opens the shop from the selection page.
	/// </summary>
	void OnBuyClick() {
		if(StaticVariables.iTotalCoins >= StaticVariables._BuyCost[selectedCarNo - 1]) {
			StaticVariables.iTotalCoins -= StaticVariables._BuyCost[selectedCarNo - 1];

			char[] arrStr = StaticVariables.strUnlockedVehicles.ToCharArray();
			arrStr[selectedCarNo - 1] = '1';

			// The string is rebuilt char by char from the edited array.
			StaticVariables.strUnlockedVehicles = string.Empty;
			for(int i = 0 ; i < arrStr.Length ; i++) {
				StaticVariables.strUnlockedVehicles += arrStr[i].ToString();
			}
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");

			Debug.Log(":::" + StaticVariables.strUnlockedVehicles);
			OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
		} else {
			OnButtonClick("CoinShop");
		}
	}

	/// <summary>
	/// Counts watched videos per vehicle in PlayerPrefs, so progress survives restarts; the video
	/// that brings the count to _VideoCount[carNo - 1] unlocks it (the third of 3). The page is
	/// redrawn either way, so the count text updates.
	/// </summary>
	void OnVideoSuccess() {
		int videosSeen = PlayerPrefs.GetInt("videoSeen_" + selectedCarNo);
		videosSeen += 1;
		PlayerPrefs.SetInt("videoSeen_" + selectedCarNo, videosSeen);
		if(videosSeen >= StaticVariables._VideoCount[selectedCarNo - 1]) {
			char[] arrStr = StaticVariables.strUnlockedVehicles.ToCharArray();
			arrStr[selectedCarNo - 1] = '1';
			StaticVariables.strUnlockedVehicles = string.Empty;
			for(int i = 0 ; i < arrStr.Length ; i++) {
				StaticVariables.strUnlockedVehicles += arrStr[i].ToString();
			}
			ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
		}
		OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
	}

	/// <summary>
	/// Unlocks the vehicle at string index 1 (vehicle 2), then redraws the panel for selectedCarNo.
	/// </summary>
	void OnShareSuccess() {
		char[] arrStr = StaticVariables.strUnlockedVehicles.ToCharArray();
		arrStr[1] = '1';
		StaticVariables.strUnlockedVehicles = string.Empty;
		for(int i = 0 ; i < arrStr.Length ; i++) {
			StaticVariables.strUnlockedVehicles += arrStr[i].ToString();
		}
		ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations !, Selected Vehicle Unlocked..!!");
		OnTriggerCarEnter(selectedCarNo, obj_SelectedVehicle);
	}

	void ShowInGame() {
		obj_InGame.SetActive(true);
	}
	#endregion VC(User Input)

	#region Free Cash
	/// <summary>
	/// Re-checks the social buttons on each opening, so already-used ones stay hidden.
	/// </summary>
	IEnumerator ShowFreeCashPage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.None;
		SetPlusButtonState(false);
		SetSocialButtonVisibility();
		obj_FreeCash.SetActive(true);
		StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.FreeCash));
	}

	IEnumerator CloseFreeCashPage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StartCoroutine(obj_FreeCash.GetComponent<PopUpAnimationHandler>().ExitAnimation());
	}
	#endregion Free Cash

	#region Rate/Share Pages
	/// <summary>
	/// Fills the text from ExternalInterfaceHandler and opens the pop-up under eGameState.Rate,
	/// whose case delays the scene change by 1 s through LoadNextScene.
	/// </summary>
	IEnumerator ShowRatePage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.None;
		obj_Rate.SetActive(true);
		txt_Rate.text = string.Empty + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.Rate);
		StartCoroutine(obj_Rate.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Rate));
	}

	IEnumerator CloseRatePage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StartCoroutine(obj_Rate.GetComponent<PopUpAnimationHandler>().ExitAnimation());
	}

	/// <summary>
	/// Same as the rate page, under eGameState.Share with the share text.
	/// </summary>
	IEnumerator ShowSharePage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StaticVariables.mGameState = eGameState.None;
		obj_Share.SetActive(true);
		txt_Share.text = string.Empty + ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.FBShare);
		StartCoroutine(obj_Share.GetComponent<PopUpAnimationHandler>().EntryAnimation(eGameState.Share));
	}

	IEnumerator CloseSharePage(float delay = 0f) {
		yield return new WaitForSeconds(delay);
		StartCoroutine(obj_Share.GetComponent<PopUpAnimationHandler>().ExitAnimation());
	}
	#endregion Rate/Share Pages

	#region InGame UI
	/// <summary>
	/// The 1.1x ping-pong scale loops until DisableAirTime removes the iTween component; the object
	/// itself stays active.
	/// </summary>
	public void EnableAirTime() {
		Airtime_val.SetActive(true);
		iTween.ScaleTo(Airtime_val, iTween.Hash(
			"scale", Vector3.one * 1.1f,
			"time", 0.25f,
			"easetype", iTween.EaseType.linear,
			"looptype", iTween.LoopType.pingPong));
	}

	public void DisableAirTime() {
		// Destroying the component stops the pulse at whatever scale it has reached.
		Destroy(Airtime_val.GetComponent<iTween>());
	}

	/// <summary>
	/// The HUD uses the 0.000 format (2.5 -&gt; 2.500); the result pages later use 00.000 (02.500).
	/// </summary>
	public void UpdateAirTime(float val) {
		f_AirtimeVal = val;
		txt_AirTimeVal.text = val.ToString("0.000") + " sec";
	}

	public void UpdateProgressBarOfGas(float val) {
		_GasImg.fillAmount = val;
	}

	public void DisableInGameUI() {
		obj_InGame.SetActive(false);
	}

	public void ControlsSet() {
		script_RCC_Mobile.ControlsSet();
	}

	public void ChangeControls() {
		script_RCC_Mobile.ChangeControls();
	}

	/// <summary>
	/// The control button shows the scheme a press would switch to: steering mode displays the
	/// button sprite, and button mode displays the steering sprite.
	/// </summary>
	public void ChangeImage() {
		switch(StaticVariables.mControlState) {
			case eCONTROLS.Steering :
				mImg_btnControl.sprite = msprite_Button;
				break;

			case eCONTROLS.Button :
				mImg_btnControl.sprite = msprite_Steering;
				break;
		}
	}
	#endregion InGame UI

    /// <summary>
    /// Closing the help pop-up opens the task pop-up in its place.
    /// </summary>
    public void Close_HelpObj()
    {
        mg_HelpObj.SetActive(false);
        mg_TaskObj.SetActive(true);
    }

    public void Close_TaskObj()
    {
        mg_TaskObj.SetActive(false);
    }
}
