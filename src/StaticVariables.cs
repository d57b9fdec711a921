/// <summary>
/// Static fields, so their values outlast scene loads for the whole run; Game.Show prints several
/// of them.
/// </summary>
public class StaticVariables {
	public static eGameState mGameState = eGameState.None;
	public static eMODE mMode = eMODE.Levels;
	public static eDEVICEQUALITY mDeviceQuality;
	public static eCONTROLS mControlState = eCONTROLS.Steering;

	public static int iTotalCoins = 0;
	public static int iSoundStatus = 1;
	public static int iCurrentLevel = 1;
	/// <summary>
	/// Levels start with one unlocked out of 15.
	/// </summary>
	public static int iUnlockLevels = 1;
	public static int iTotalLevels = 15;
	public static int iTotalAttempt = 0;
	public static int comingFrom = 0;

	public static bool isShowLevelsPage = false;
	public static string str_SceneToLoad = "F_Menu";

	// One char a vehicle, '1' = unlocked.
	public static string strUnlockedVehicles = "10000";
	public static string strUnlockedVehiclesRef = "11111";
	/// <summary>
	/// Indexed per vehicle in the order of strUnlockedVehicles; for example, index 2 costs 4000
	/// coins.
	/// </summary>
	public static int[] _BuyCost = new int[]{0,2000,4000,6000,8000};
	public static int[] _VideoCount = new int[]{0,2,3,4,5};

	public static int _ShopCoin1 = 1000;
	public static int _ShopCoin2 = 2500;
	public static int _ShopCoin3 = 6000;
	public static int _ShopCoin4 = 15000;
	public static int _ShopCoin5 = 40000;
	public static int _WatchVideoShop = 500;
}
