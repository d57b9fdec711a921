/*
 * Rule checks grouped by area: rewards and unlocks on the result pages, shop purchases, vehicle
 * selection, driving triggers and free-roam completion. Each class sets its starting state either
 * in a constructor, which xUnit runs afresh for every test, or by setting StaticVariables and
 * PlayerPrefs before the scene starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardRuleTests : GameTest {
	[Fact]
	public void LevelCompleteCapsTheLevelRewardAddsTheTableBonusAndUnlocksNoFurtherThanTheLast() {
		StaticVariables.iUnlockLevels = 15;
		Play(15);
		Assert.False(UI.mg_HelpObj.activeSelf);
		Run("hit Untagged", "hit Finish", "wait 6");
		// 50 * 16 for level 15 is capped at 500; 5 for two hits; 1500 from the table.
		Assert.Equal("500", UI.txt_LevelsRewards.text);
		Assert.Equal(500 + 5 + 1500, StaticVariables.iTotalCoins);
		Assert.Equal(15, StaticVariables.iUnlockLevels);
	}

	[Fact]
	public void LevelFailedCapsTheLevelReward() {
		StaticVariables.iUnlockLevels = 15;
		Play(10);
		Run("trigger LevelFail", "wait 3");
		// At level 10 the failed reward is capped at 250, half the 500 win cap; with no hits and
		// no table bonus the total equals it.
		Assert.Equal("250", UI.txt_LevelsRewards_LF.text);
		Assert.Equal(250, StaticVariables.iTotalCoins);
	}

	[Fact]
	public void ReplayingALowerLevelUnlocksNothing() {
		StaticVariables.iUnlockLevels = 3;
		Play(2);
		Assert.Equal(2, StaticVariables.iCurrentLevel);
		Run("hit Finish", "wait 6");
		Assert.Equal(3, StaticVariables.iUnlockLevels);
	}
}

public class ShopRuleTests : GameTest {
	[Theory]
	[InlineData(null, eGameState.Menu)]
	[InlineData("Settings", eGameState.Settings)]
	[InlineData("Play", eGameState.LevelSelection)]
	[InlineData("Modes", eGameState.ModeSelection)]
	public void ShopBackReturnsToThePageThatOpenedIt(string page, eGameState opener) {
		Run("wait 2");
		// The mode page is reached by setting the state directly; a null page means the menu
		// opened the shop.
		if (page == "Modes") StaticVariables.mGameState = eGameState.ModeSelection;
		else if (page != null) Run("click " + page, "wait 1");
		Run("click CoinShop", "wait 1");
		Assert.Equal(eGameState.Shop, State);
		Run("click Back", "wait 1");
		Assert.Equal(opener, State);
	}

	[Fact]
	public void PaidPurchasesAreCreditedAndHideTheUnlockButtons() {
		Run("wait 2");
		// With purchases marked paid, each shop pack credits its coin value, so the total is the
		// sum of the five.
		ExternalInterfaceHandler.Instance.isPurchasePaid = true;
		Run("click CoinShop", "wait 1", "click Buy1", "click Buy2", "click Buy3", "click Buy4", "click Buy5");
		Assert.Equal(StaticVariables._ShopCoin1 + StaticVariables._ShopCoin2 + StaticVariables._ShopCoin3
			+ StaticVariables._ShopCoin4 + StaticVariables._ShopCoin5, StaticVariables.iTotalCoins);
		Run("click Back", "wait 1", "click Store", "wait 1", "click Levels");
		Assert.Equal(15, StaticVariables.iUnlockLevels);
		Assert.False(Menu.btn_UnlockLevels_Store.activeSelf || Menu.btn_UnlockLevels.activeSelf);
		// Unlocking levels alone hides the level unlock buttons but leaves Unlock All, which hides
		// only once vehicles are bought too.
		Assert.True(Menu.btn_UnlockAll.activeSelf && Menu.btn_UnlockVehicles_Store.activeSelf);
		Run("click Vehicles");
		Assert.Equal(StaticVariables.strUnlockedVehiclesRef, StaticVariables.strUnlockedVehicles);
		Assert.False(Menu.btn_UnlockAll.activeSelf || Menu.btn_UnlockVehicles_Store.activeSelf);
	}

	[Fact]
	public void InGameUnlockButtonsAreHiddenWhenAllIsUnlocked() {
		StaticVariables.iUnlockLevels = 15;
		StaticVariables.strUnlockedVehicles = StaticVariables.strUnlockedVehiclesRef;
		Play();
		Assert.Equal(eGameState.GamePlay, State);
		Assert.False(UI.btn_UnlockVehicles_VS.activeSelf || UI.btn_UnlockVehicles_LC.activeSelf || UI.btn_UnlockLevels_LF.activeSelf);
	}
}

public class VehicleSelectionRuleTests : GameTest {
	public VehicleSelectionRuleTests() {
		// xUnit builds a new instance per test, so every test here starts on the vehicle selection
		// page of the Levels scene.
		game.Load("Levels");
	}

	[Fact]
	public void BuyWithEnoughCoinsUnlocksTheVehicle() {
		StaticVariables.iTotalCoins = 2500;
		game.Touch(game.vehicles[1], "OnTriggerEnter", "MyChar");
		Run("click Buy");
		// Buying vehicle 1 costs 2000, 2500 − 2000 = 500, and sets its character in the unlock
		// string, 10000 → 11000.
		Assert.Equal(500, StaticVariables.iTotalCoins);
		Assert.Equal("11000", StaticVariables.strUnlockedVehicles);
		Assert.True(UI.obj_Unlocked.activeSelf && !UI.obj_Locked.activeSelf && !UI.obj_BuyBtn.activeSelf);
		game.Touch(game.vehicles[1], "OnTriggerExit", "MyChar");
		Assert.False(UI.obj_Unlocked.activeSelf);
	}

	[Fact]
	public void VideoUnlockCountsVideosUpToTheVehiclesCount() {
		game.Touch(game.vehicles[2], "OnTriggerEnter", "MyChar");
		Run("click VideoUnlock", "click VideoUnlock");
		// Vehicle 2 needs three videos, where vehicle 1 needs two: after two the label reads 2/3
		// and it stays locked; the third unlocks it.
		Assert.Equal("2/3", UI.txt_VideoVal.text);
		Assert.True(UI.obj_Locked.activeSelf);
		Run("click VideoUnlock");
		Assert.Equal("10100", StaticVariables.strUnlockedVehicles);
		Assert.True(UI.obj_Unlocked.activeSelf);
	}

	[Fact]
	public void ShareUnlockAndFreeCashSocialActions() {
		game.Touch(game.vehicles[3], "OnTriggerEnter", "MyChar");
		Run("click ShareUnlock");
		Assert.Equal("11000", StaticVariables.strUnlockedVehicles);
		Run("click FreeCash", "wait 1", "click FreeCashLike", "click FreeCashVideo", "wait 1.1");
		Assert.Equal(eGameState.FreeCash, State);
		// Liking takes away the Facebook button but leaves Instagram, and the video credits
		// _WatchVideoShop from zero.
		Assert.False(UI.btn_FC_FB.activeSelf);
		Assert.True(UI.btn_FC_INSTA.activeSelf);
		Assert.Equal(StaticVariables._WatchVideoShop, StaticVariables.iTotalCoins);
		Run("click Back", "wait 1");
		Assert.Equal(eGameState.VehicleSelection, State);
	}

	[Fact]
	public void PlayGoesThroughTheDoorSceneToDriving() {
		GameObject door = game.vehicles[0].GetComponent<VehicleController>()._carDOOR;
		Run("click Play", "wait 3.5");
		Assert.True(UI._Player.activeSelf && door.activeSelf);
		// 3.5 s after Play the door shows turned to 45°; three seconds later driving starts with
		// it hidden and back at 0.
		Assert.Equal(45f, door.transform.localEulerAngles.y);
		Run("wait 3");
		Assert.Equal(eGameState.GamePlay, State);
		Assert.False(UI._Player.activeSelf || door.activeSelf);
		Assert.Equal(0f, door.transform.localEulerAngles.y);
	}

	[Fact]
	public void MenuGoesBackToTheMenu() {
		Run("click Menu", "wait 0.1");
		Assert.Equal("F_Menu", EngineLoop.sceneName);
	}
}

public class DrivingRuleTests : GameTest {
	public DrivingRuleTests() {
		// Each driving test starts in a running level, as xUnit makes a new instance per test.
		Play();
	}

	[Fact]
	public void TriggersRetuneTheCarAndTheSpeedBoostsApplyOnce() {
		float min = Car.minEngineRPM, max = Car.maxEngineRPM, torque = Car.engineTorque;
		// Triggers set values from the starting RPM and torque rather than the current ones: ramp
		// exit 300 and ×2, circle 500 and ×4, circle exit back to ×2, jump entry the starting
		// values.
		Run("trigger RampExitCamera");
		Assert.Equal((300f, min * 2, max * 2, torque * 2), (Car.maxspeed, Car.minEngineRPM, Car.maxEngineRPM, Car.engineTorque));
		Run("trigger CircelEntry");
		Assert.Equal((500f, min * 4, torque * 4), (Car.maxspeed, Car.minEngineRPM, Car.engineTorque));
		Assert.Equal(CameraSmoothFollow.eCameraMode.RotationCamera, UI._camScript.mCameraMode);
		Run("trigger CircelExit");
		Assert.Equal((300f, min * 2, torque * 2), (Car.maxspeed, Car.minEngineRPM, Car.engineTorque));
		Assert.Equal(CameraSmoothFollow.eCameraMode.MoveCamera, UI._camScript.mCameraMode);
		Run("trigger JumpEntryCamera");
		Assert.Equal((200f, min, max, torque), (Car.maxspeed, Car.minEngineRPM, Car.maxEngineRPM, Car.engineTorque));
		Assert.Equal(Vc._cameraVal[2]._fDistance + 10f, UI._camScript.distance);
		Run("trigger JumpEntryCamera");
		Assert.Equal((200f, torque), (Car.maxspeed, Car.engineTorque));
		Run("trigger CameraGoAway_Speed_Max_300");
		Assert.Equal((300f, max * 2, torque * 2), (Car.maxspeed, Car.maxEngineRPM, Car.engineTorque));
		Assert.Equal(Vc._cameraVal[4]._fDistance, UI._camScript.distance);
		Run("trigger CameraGoAway_Speed_Max_300", "trigger CameraGoAway_Speed_Max_400");
		Assert.Equal((400f, torque * 4), (Car.maxspeed, Car.engineTorque));
		// Each CameraGoAway trigger is used up on entry, so the second 300 trigger is absent and
		// the 400 one sets torque ×4.
		Assert.Contains("CameraGoAway_Speed_Max_300 is not there", Output);
		Run("trigger JumpExitCamera");
		Assert.Equal(Vc._cameraVal[2]._fDistance, UI._camScript.distance);
		Assert.True(UI.obj_InGame.activeSelf);
	}

	[Fact]
	public void DamageStopsAtOneHundred() {
		Run(Enumerable.Repeat("hit Untagged", 105).ToArray());
		// 105 hits of one point each stop at 100, a full bar.
		Assert.Equal(100f, Vc.damageVal);
		Assert.Equal(1f, UI.img_DamageVal.fillAmount);
	}

	[Fact]
	public void AShortHopPlaysTheHitSoundOnceAndKeepsCounting() {
		Run("trigger JumpEntryCamera", "hit Untagged");
		Assert.Equal("ArrowHit", SoundsHandler.Instance._effectSource.clip.name);
		SoundsHandler.Instance._effectSource.clip = null;
		Run("hit Untagged", "wait 0.5");
		// A second contact right after take-off plays no sound and does not end the count, which
		// reaches 0.500.
		Assert.Null(SoundsHandler.Instance._effectSource.clip);
		Assert.Equal("0.500 sec", UI.txt_AirTimeVal.text);
	}

	[Fact]
	public void FailAndFinishActOnlyDuringPlay() {
		Run("click Pause", "wait 0.1", "trigger LevelFail", "hit Finish", "click Resume", "wait 5");
		Assert.Equal(eGameState.GamePlay, State);
		Assert.False(Vc.obj_Fire.activeSelf || UI.obj_LC.activeSelf);
	}
}

public class FreeRoamRuleTests : GameTest {
	[Fact]
	public void FreeRoamCompletesFiveSecondsAfterTheJumpAndKeepsAHigherBestOnly() {
		PlayerPrefs.SetInt("NEWBEST", 1000);
		StaticVariables.mMode = eMODE.FreeRoam;
		StaticVariables.str_SceneToLoad = "Game";
		game.Load("LoadingScene");
		// The run is still on 4.8 s after the jump exit and over by 5.2 s, when the state is None;
		// the win page follows within five more seconds.
		Run("wait 0.1", "speed 50", "trigger JumpExitCamera", "wait 4.8");
		Assert.Equal(eGameState.GamePlay, State);
		Run("wait 0.4");
		Assert.Equal(eGameState.None, State);
		Run("wait 5");
		Assert.True(UI.obj_LC.activeSelf && !UI.obj_bestScore.activeSelf);
		// A stored best of 1000 beats this run's score, so it is kept and the best-score page
		// stays hidden.
		Assert.Equal(1000, PlayerPrefs.GetInt("NEWBEST"));
	}
}
