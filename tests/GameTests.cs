/*
 * Plays level 1 or free roam through to its result page. Each test opens a level or scene and
 * drives it with Run commands (wait, click, trigger, hit, call, speed). It then reads the outcome
 * from the UI, Car and Vc objects, StaticVariables and the logged Output. Several results come
 * only after a delay, so assertions sit behind waits long enough for them, such as the six seconds
 * after the finish before the rewards are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest {
	[Fact]
	public void LevelStartsWithItsOverlaysTheVehicleAndTheCamera() {
		Play(1);
		Assert.Equal(eGameState.GamePlay, State);
		Assert.Equal(1, StaticVariables.iCurrentLevel);
		Assert.True(UI._Levels[0].activeSelf && !UI._Levels[1].activeSelf);
		Assert.Contains(UI._mat.mainTexture, UI._textures);
		Assert.True(Car.enabled && Car.canControl);
		Assert.Equal(game.Vehicle.transform, UI._camScript.target);
		// A level starts at the camera distance of entry 2 in the vehicle's camera table, the same
		// distance the jump exit restores.
		Assert.Equal(Vc._cameraVal[2]._fDistance, UI._camScript.distance);
		Assert.Equal("GamePlay", SoundsHandler.Instance._bgSource.clip.name);
		Assert.Contains("Ads call: GamePlay 1", Output);
		// Help comes up first; closing it opens the task page, and closing that leaves neither
		// page up.
		Assert.True(UI.mg_HelpObj.activeSelf);
		Run("call Close_HelpObj");
		Assert.True(UI.mg_TaskObj.activeSelf && !UI.mg_HelpObj.activeSelf);
		Run("call Close_TaskObj");
		Assert.False(UI.mg_TaskObj.activeSelf);
	}

	[Fact]
	public void DrivingRetunesTheCarAndCountsAirTimeAndDamage() {
		Play();
		Run("trigger RampEntryCamera", "trigger Boosters_on");
		Assert.Equal(120f, Car.maxspeed);
		Assert.Equal(Vc._cameraVal[0]._fDistance, UI._camScript.distance);
		Assert.True(Vc.mpart_Booster.All(p => p.isPlaying));
		Run("trigger JumpEntryCamera", "wait 1");
		Assert.True(UI.Airtime_val.activeSelf);
		Assert.Equal("1.000 sec", UI.txt_AirTimeVal.text);
		// A contact one second into the jump ends the count, so the extra second leaves 1.000; the
		// hit adds one damage point, 0.01 of the bar.
		Run("hit Untagged", "wait 1");
		Assert.Equal("1.000 sec", UI.txt_AirTimeVal.text);
		Assert.Equal(0.01f, UI.img_DamageVal.fillAmount);
		Run("hit Untagged");
		Assert.Equal("ArrowHit", SoundsHandler.Instance._effectSource.clip.name);
		// A second jump counts from 0, and its take-off contact does not end it.
		Run("trigger JumpEntryCamera", "hit Untagged", "wait 0.5");
		Assert.Equal("0.500 sec", UI.txt_AirTimeVal.text);
	}

	[Fact]
	public void FinishCreditsTheRewardsUnlocksTheNextLevelAndOffersTheDouble() {
		Play();
		Run("trigger JumpEntryCamera", "wait 1", "hit Untagged", "hit Finish");
		Assert.True(game.Vehicle.GetComponent<VehicleController>().mpart_Booster.All(p => !p.isPlaying));
		Assert.True(GameObject.FindGameObjectWithTag("FinishCam").GetComponent<ParticleSystem>().isPlaying);
		Run("wait 6");
		// 100 a second of air time, 100 for level 1, 2.5 a point of damage, 500 from the table.
		Assert.Equal(100 + 100 + 5 + 500, StaticVariables.iTotalCoins);
		Assert.Equal(eGameState.LevelWin, State);
		// The total 705 is the shown reward, the win page pads air time to two digits of seconds,
		// and finishing level 1 unlocks level 2.
		Assert.Equal("705", UI.txt_Rewards.text);
		Assert.Equal("01.000 sec", UI.txt_AirTimeLC.text);
		Assert.Equal(2, StaticVariables.iUnlockLevels);
		Assert.Contains("Play Games call: SubmitScore 705", Output);
		Assert.True(UI.preLCScoreDoublePopup.activeSelf);
		// Doubling by video takes effect late: the popup is still up 0.2 s on, and the doubled
		// 1410 (705 × 2) is in place one second later.
		Run("call doubleMyScoreWithVideo", "wait 0.2");
		Assert.True(UI.preLCScoreDoublePopup.activeSelf);
		Run("wait 1");
		Assert.Equal(1410, StaticVariables.iTotalCoins);
		Assert.False(UI.preLCScoreDoublePopup.activeSelf);
		Assert.Contains("Ads call: LevelComplete 1", Output);
	}

	[Fact]
	public void FailingShowsTheFailedPageAndCreditsItsRewards() {
		Play();
		// Two hits give 2 damage points before the fail trigger.
		Run("hit Untagged", "hit Untagged", "trigger LevelFail", "wait 3");
		Assert.True(Vc.obj_Fire.activeSelf);
		Assert.Equal(eGameState.LevelFailed, State);
		Assert.True(UI.obj_LF.activeSelf && !UI.obj_InGame.activeSelf);
		// 50 for level 1 and 1.5 a point of damage; no table bonus.
		Assert.Equal(50 + 3, StaticVariables.iTotalCoins);
		Assert.Equal("53", UI.txt_Rewards_LF.text);
	}

	[Fact]
	public void PauseHoldsTheGameUntilResumeRetryOrMenu() {
		Play();
		// Air time is read 0.1 s into a paused jump; more paused time must leave it unchanged, and
		// resuming must move it on.
		Run("trigger JumpEntryCamera", "click Pause", "wait 0.1");
		string airTime = UI.txt_AirTimeVal.text;
		Run("wait 1", "click MoreGames");
		Assert.Equal(eGameState.Pause, State);
		Assert.True(UI.obj_Pause.activeSelf);
		Assert.Equal(airTime, UI.txt_AirTimeVal.text);
		Assert.Contains("External call: MoreGames", Output);
		Run("click Resume", "wait 0.5");
		Assert.Equal(eGameState.GamePlay, State);
		Assert.NotEqual(airTime, UI.txt_AirTimeVal.text);
		Run("click Pause", "wait 0.1", "click Retry", "wait 1");
		Assert.Equal(eGameState.LevelFailed, State);
		Assert.False(UI.obj_Pause.activeSelf);
	}

	[Fact]
	public void PauseMenuGoesToTheMenuAfterTheVideo() {
		Play();
		Run("click Pause", "wait 0.1", "click Menu", "wait 1");
		Assert.Equal("F_Menu", EngineLoop.sceneName);
		// Leaving through the pause menu must put the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Ads: rewarded video shown", Output);
	}

	[Fact]
	public void CameraAndControlsButtonsSwitch() {
		Play();
		Assert.Equal(UI.msprite_Button, UI.mImg_btnControl.sprite);
		Run("click Camera");
		Assert.Equal(UI._camScript._cameraPoints[1]._fDistance, UI._camScript.distance);
		Run("click Controls");
		Assert.Equal(eCONTROLS.Button, StaticVariables.mControlState);
		Assert.Equal(UI.msprite_Steering, UI.mImg_btnControl.sprite);
		// After one Controls click the toggle shows the steering sprite and only the button panel
		// is active.
		Assert.True(UI.script_RCC_Mobile.obj_Buttons.activeSelf && !UI.script_RCC_Mobile.obj_Steering.activeSelf);
	}

	[Fact]
	public void AfterAWinTheButtonsWork() {
		Play();
		Run("hit Finish", "wait 6", "call doubleMyScore_Skip", "wait 1");
		int coins = StaticVariables.iTotalCoins;
		Assert.False(UI.preLCScoreDoublePopup.activeSelf);
		Assert.Contains("Ads: Unity rewarded ad shown", Output);
		// 2X is clicked twice: the first click doubles the total and hides the button, so the
		// second is reported as not on the screen.
		Run("click 2X", "wait 2", "click 2X", "click WhatsAppShare", "click FBShare", "click FreeGift", "click Free500", "click MoreGames", "click UnlockVehicles");
		Assert.Equal(2 * coins, StaticVariables.iTotalCoins);
		Assert.False(UI._2XButton.activeSelf);
		Assert.Contains("2X is not on the screen", Output);
		Assert.Equal((2 * coins).ToString(), UI.txt_Rewards.text);
		Assert.Contains("Billing: UnlockAllUpgrades not paid", Output);
		Assert.Equal(6, Count("External call:") - 1);
		Run("click Play", "wait 0.1");
		Assert.Equal(1, StaticVariables.comingFrom);
		Assert.Equal("F_Upgrade", EngineLoop.sceneName);
	}

	[Fact]
	public void AfterAFailTheButtonsWork() {
		Play();
		Run("trigger LevelFail", "wait 3", "click UnlockLevels", "click FreeGift", "click Free500", "click MoreGames");
		Assert.Contains("Billing: UnlockAllLevels not paid", Output);
		Assert.Equal(1, StaticVariables.iUnlockLevels);
		Assert.Equal(4, Count("External call:"));
		Run("click Retry", "wait 0.1");
		Assert.Equal("F_Upgrade", EngineLoop.sceneName);
	}

	[Fact]
	public void FreeRoamCompletesOnceTheCarSlowsAndKeepsTheBestScore() {
		Run("wait 2");
		// The mode page is reached by setting the game state directly once the menu is up.
		StaticVariables.mGameState = eGameState.ModeSelection;
		Run("click FreeRoam", "wait 1");
		Assert.Equal("Game", EngineLoop.sceneName);
		Assert.Equal(eMODE.FreeRoam, StaticVariables.mMode);
		// At speed 50 the jump exit does not complete the run; slowing to 10 and waiting does.
		Run("speed 50", "trigger JumpExitCamera", "wait 1");
		Assert.False(UI.obj_InGame.activeSelf);
		Assert.Equal(eGameState.GamePlay, State);
		Run("speed 10", "wait 6");
		Assert.True(UI.obj_LC.activeSelf && UI.obj_bestScore.activeSelf);
		// 100 for free roam, 500 from the table at level 1.
		Assert.Equal(600, PlayerPrefs.GetInt("NEWBEST"));
		Assert.Contains("Play Games call: SubmitScore 600", Output);
		Assert.Equal(1, StaticVariables.iUnlockLevels);
	}

	[Fact]
	public void VehicleSelectionShowsALockedVehicleAndSendsShortCoinsToTheShop() {
		game.Load("Levels");
		Assert.Equal(eGameState.VehicleSelection, State);
		game.Touch(game.vehicles[1], "OnTriggerEnter", "MyChar");
		Assert.True(UI.obj_Locked.activeSelf && !UI.obj_Unlocked.activeSelf);
		Assert.True(UI.obj_BuyBtn.activeSelf && UI.obj_VideoUnlockBtn.activeSelf && UI.obj_ShareUnlockBtn.activeSelf);
		Assert.Equal("2000", UI.txt_BuyVal.text);
		Assert.Equal("0/2", UI.txt_VideoVal.text);
		// Short of the 2000, Buy opens the shop, and the unlock string, one character per vehicle,
		// keeps only the first vehicle.
		Run("click Buy", "wait 1");
		Assert.Equal(eGameState.Shop, State);
		Assert.True(UI.obj_Shop.activeSelf);
		Assert.Equal("10000", StaticVariables.strUnlockedVehicles);
	}
}
