/// <summary>
/// Named states and options that the scripts share. SoundsHandler indexes its clip arrays by the
/// numeric values of eBGSoundSource and eEffectSoundSource, so member order decides which clip
/// plays.
/// </summary>
public enum eGameState {
	None, Menu, Settings, Store, Shop, Rate, Share, ModeSelection, LevelSelection, FreeCash,
	VehicleSelection, GamePlay, Pause, LevelWin, LevelFailed
}

public enum eMODE { Levels, FreeRoam }

public enum eDEVICEQUALITY { Low }

public enum eCONTROLS { Steering, Button }

public enum eADS_STATE { Menu, GamePlay, LevelComplete, LevelFailed }

/// <summary>
/// Game creates one clip per name here, so adding a member also adds a clip.
/// </summary>
public enum eBGSoundSource { Menu, GamePlay }

public enum eEffectSoundSource { Button, ArrowHit, LevelComplete, LevelFail }

public enum eBUTTON_CALL_STATE {
	SignIn, ShowLeaderboard, ShowAchievement, SubmitScore,
	CoinPack1, CoinPack2, CoinPack3, CoinPack4, CoinPack5, ShopVideoAds, CoinVideoAds, RewardVideoAds,
	CharacterUnlockVideoAds, UnlockAllLevels, UnlockAllUpgrades, UnlockAllLevelsAndUpgrades, NoAds, Discount,
	MoreGames, PromoCode, Rate, FBShare, WhatsAppShare,
	FreeCash_FB, FreeCash_Insta, FreeCash_twitter, FreeCash_Youtube, FreeCash_GiftBox
}
