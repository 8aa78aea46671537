using UnityEngine;

/// <summary>
/// The game's state. Properties are read from and written to PlayerPrefs on every use, under their
/// own names, so they last between runs; plain fields hold the current run only.
/// </summary>
public class GlobalData : Singleton<GlobalData>
{
    public int curLevelNum;
    public GameMode gameMode;
    public bool isSuccess;
    public bool IsMusicOn = true;
    public bool IsSoundOn = true;

    /// <summary>
    /// How each skin is unlocked: 0 best score, 1 coins, 2 cleared levels, 3 watching an ad.
    /// Skin 0 is unlocked from the start.
    /// </summary>
    public int[] shopType = { 0, 0, 1, 2, 3 };

    /// <summary>
    /// What each skin's unlock type needs: the best score, the coins to pay, the cleared levels.
    /// </summary>
    public int[] shopPrice = { 0, 20, 50, 10, 0 };

    public int coinValue
    {
        get { return PlayerPrefs.GetInt("coinValue", 0); }
        set { PlayerPrefs.SetInt("coinValue", value); }
    }

    public int bestScore
    {
        get { return PlayerPrefs.GetInt("bestScore", 0); }
        set { PlayerPrefs.SetInt("bestScore", value); }
    }

    /// <summary>
    /// The first level of mode 0 not yet cleared.
    /// </summary>
    public int UnLockLevelOfMode0
    {
        get { return PlayerPrefs.GetInt("UnLockLevelOfMode0", 1); }
        set { PlayerPrefs.SetInt("UnLockLevelOfMode0", value); }
    }

    public int UnLockLevelOfMode1
    {
        get { return PlayerPrefs.GetInt("UnLockLevelOfMode1", 1); }
        set { PlayerPrefs.SetInt("UnLockLevelOfMode1", value); }
    }

    public int curUsePlayerIndex
    {
        get { return PlayerPrefs.GetInt("curUsePlayerIndex", 0); }
        set { PlayerPrefs.SetInt("curUsePlayerIndex", value); }
    }

    public bool isRemoveAds
    {
        get { return PlayerPrefs.GetInt("isRemoveAds", 0) == 1; }
        set { PlayerPrefs.SetInt("isRemoveAds", value ? 1 : 0); }
    }

    public bool IsShopItemUnlock(int index)
    {
        return PlayerPrefs.GetInt("ShopItemUnlock" + index, index == 0 ? 1 : 0) == 1;
    }

    public void SetShopItemUnlock(int index)
    {
        PlayerPrefs.SetInt("ShopItemUnlock" + index, 1);
    }
}
