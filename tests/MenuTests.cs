/*
 * Checks the main menu and its pages after the opening delay: each test waits for the menu, clicks
 * through pages with Run commands and reads state, page objects and the logged calls. Purchases
 * are logged as not paid unless a test marks them paid, so store clicks here credit nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void OpeningShowsTheMenuAndOffersTheDailyBonusOnce() {
		StaticVariables.iTotalCoins = 120;
		Run("wait 1.5");
		Assert.Equal(eGameState.Menu, State);
		Assert.True(Menu.obj_Menu.activeSelf);
		// After 1.5 s the fade image is fully transparent and the menu music and menu ad call are
		// in place.
		Assert.Equal(0f, Menu._img.color.a);
		Assert.Equal("Menu", SoundsHandler.Instance._bgSource.clip.name);
		Assert.Contains("Ads call: Menu 0", Output);
		Assert.True(Menu.spr_SignIn.activeSelf && !Menu.spr_SignOut.activeSelf);
		Assert.True(Menu.btn_Rate.activeSelf && Menu.btn_UnlockAll.activeSelf);
		Text coins = Menu.obj_PlusButton.transform.parent.GetComponent<Text>();
		Assert.Equal("120", coins.text);
		StaticVariables.iTotalCoins = 300;
		// The coin label follows the total within 0.1 s, without any click.
		Run("wait 0.1");
		Assert.Equal("300", coins.text);
		Assert.True(Menu.obj_DailyBonus.activeSelf);
		Run("click DailyBonusClose", "wait 0.6", "click Settings", "wait 1", "click Back", "wait 2");
		// Once closed, the daily bonus does not return when the menu is shown again after
		// Settings.
		Assert.False(Menu.obj_DailyBonus.activeSelf);
	}

	[Fact]
	public void LevelPagePlaysOnlyAnUnlockedLevel() {
		Run("wait 1", "click Play", "wait 1", "click Back", "wait 1");
		Assert.Equal(eGameState.Menu, State);
		Assert.False(Menu.obj_LevelSelect.activeSelf);
		Run("click Play", "wait 1", "swipe 1", "wait 0.1");
		// Swiping to level 2, which is locked, disables Play and dims it to half alpha, and a
		// click stays on the level page.
		Assert.False(Menu.obj_PlayBtn.GetComponent<Button>().interactable);
		Assert.Equal(0.5f, Menu.obj_PlayBtn.GetComponent<Image>().color.a);
		Run("click Play", "wait 1");
		Assert.Equal(eGameState.LevelSelection, State);
		Run("swipe 0", "wait 0.1", "click Play", "wait 1");
		Assert.Equal("Levels", EngineLoop.sceneName);
		Assert.Equal(eMODE.Levels, StaticVariables.mMode);
		Assert.True(UI._Levels[0].activeSelf);
	}

	[Fact]
	public void SettingsSwitchSoundOffAndOn() {
		Run("wait 1", "click Settings", "wait 1", "click Sounds", "wait 0.2");
		Assert.Equal(0, StaticVariables.iSoundStatus);
		// Sound off is stored as 0 and mutes the AudioListener; switching it on restores volume 1.
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Menu.txt_SoundOff.activeSelf && !Menu.txt_SoundOn.activeSelf);
		Run("click Sounds", "wait 0.2", "click Promo", "click Back", "wait 1");
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Menu.txt_SoundOn.activeSelf && !Menu.txt_SoundOff.activeSelf);
		Assert.Contains("External call: PromoCode", Output);
		Assert.Equal(eGameState.Menu, State);
	}

	[Fact]
	public void StorePurchasesAreUnpaidAndCreditNothing() {
		Run("wait 1", "click Store", "wait 1", "click Levels", "click Vehicles", "click All", "click NoAds");
		Assert.Equal(4, Count("not paid"));
		Assert.Equal(1, StaticVariables.iUnlockLevels);
		Assert.Equal("10000", StaticVariables.strUnlockedVehicles);
		Run("click Back", "wait 1");
		Assert.Equal(eGameState.Menu, State);
	}

	[Fact]
	public void CoinShopCreditsTheFreeVideoOnlyAndGoesBackToItsOpener() {
		Run("wait 1", "click Store", "wait 1", "click CoinShop", "wait 1");
		Assert.False(Menu.obj_PlusButton.activeSelf);
		Run("click Buy1", "click Buy2", "click Buy3", "click Buy4", "click Buy5", "click FreeVideo");
		// Of the six shop buttons only the free video credits, by _WatchVideoShop coins from zero.
		Assert.Equal(StaticVariables._WatchVideoShop, StaticVariables.iTotalCoins);
		Run("click Back", "wait 1");
		// Back goes to the Store because the shop was opened from there.
		Assert.Equal(eGameState.Store, State);
		Assert.True(Menu.obj_Store.activeSelf && !Menu.obj_Shop.activeSelf);
	}

	[Fact]
	public void Free500AndMoreGamesWorkOnEveryPage() {
		Run("wait 1");
		foreach (string page in new[] { "Settings", "Store", "Play", "CoinShop" }) {
			Run("click Free500", "click MoreGames", "click " + page, "wait 1");
		}
		Run("click Free500", "click MoreGames");
		// The menu and four pages each log one of both calls, five in all.
		Assert.Equal(5, Count("External call: CoinVideoAds"));
		Assert.Equal(5, Count("External call: MoreGames"));
	}

	[Fact]
	public void PlayGamesSignInSwapsTheSprites() {
		Run("wait 1", "click SignIn", "click LB", "click Ach");
		Assert.True(Menu.spr_SignOut.activeSelf && !Menu.spr_SignIn.activeSelf);
		Assert.Contains("Play Games call: ShowLeaderboard", Output);
		Assert.Contains("Play Games call: ShowAchievement", Output);
	}

	[Fact]
	public void RateButtonHidesOnlyOnceRated() {
		Run("wait 1", "click Rate", "wait 0.5", "click RateNo", "wait 0.5");
		Assert.Equal(eGameState.Menu, State);
		Run("click Rate", "wait 0.5", "click RateYes", "wait 0.5", "click RateLater", "wait 0.5");
		// RateLater after RateYes closes the second rate page but keeps the Rate button; only
		// RateNow hides it.
		Assert.True(Menu.btn_Rate.activeSelf && !Menu.obj_Rate2.activeSelf);
		Run("click Rate", "wait 0.5", "click RateYes", "wait 0.5");
		Assert.True(Menu.obj_Rate2.activeSelf && !Menu.obj_Rate1.activeSelf);
		Run("click RateNow", "wait 1");
		Assert.Equal(eGameState.Menu, State);
		Assert.False(Menu.btn_Rate.activeSelf);
	}

	[Fact]
	public void DiscountIsUnpaidAndCancelCloses() {
		Run("wait 1", "click Discount", "click DiscountCancel", "wait 1");
		Assert.Contains("Billing: Discount not paid", Output);
		Assert.Equal("10000", StaticVariables.strUnlockedVehicles);
		// Cancel closes the discount offer, whose purchase went unpaid and unlocked no vehicle.
		Assert.False(Menu.obj_Discount.activeSelf);
	}

	[Fact]
	public void LanguageChangeIsLogged() {
		Run("wait 1", "lang 2");
		Assert.Contains("VAL ::2::: Spanish", Output);
	}

	[Fact]
	public void ModesPageOpensTheLevelsPage() {
		Run("wait 2");
		StaticVariables.mGameState = eGameState.ModeSelection;
		Run("click Levels", "wait 1");
		Assert.Equal(eGameState.LevelSelection, State);
	}
}
