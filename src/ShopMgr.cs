/*
 * Runs the skin shop screen: it builds one ShopItem per entry of GlobalData.shopType, handles
 * in-app payments and rewarded ads through the TJSDK singleton, and switches the skin in use.
 * Start must run CreateShopItems before anything indexes shopItemList, because list position i
 * holds skin index i, which UnlockAllSkin and ShopBtnsClick rely on. Coins, unlock state and the
 * current skin live in GlobalData, while the daily ad counter lives in PlayerPrefs and is shared
 * with the options menu. Coin gains are animated on coinText; spending updates it directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopMgr : MonoBehaviour {

    public ShopItem shopItemPre;
    private ShopItem shopItemTmp;
    private Transform shopItemContent;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so ShopItem clicks reach whichever shop screen is
    /// alive; it is null while none exists.
    /// </summary>
    public static ShopMgr Instance;

    public Text coinText;

    public Button buyCoinBtn;
    public Button buyAllSkinBtn;
    public Button removeAdsBtn;
    public Transform watchAdsBtn;
    public Transform restoreBtn;

    private List<ShopItem> shopItemList = new List<ShopItem>();

    void Awake () {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Start () {
        coinText.text = GlobalData.Instance.coinValue.ToString();
        CreateShopItems();
        CheckAllSkinBuy();
        // Counts whole days since DateTime's zero point for today's local date, so the value
        // changes once per calendar day. When it differs from the stored day, the ad counter
        // restarts at zero; this runs before the check below, so a new day re-enables the ad
        // button.
        int today = (int)(System.DateTime.Today.Ticks / System.TimeSpan.TicksPerDay);
        if (PlayerPrefs.GetInt("WatchAdsDay", 0) != today)
        {
            //如果当前为新的一天
            PlayerPrefs.SetInt("WatchAdsDay", today);
            PlayerPrefs.SetInt("WatchAdsTimes", 0);
        }
        if (PlayerPrefs.GetInt("WatchAdsTimes", 0) >= 10)
        {
            watchAdsBtn.Find("Button").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            watchAdsBtn.Find("Button").GetComponent<Button>().enabled = false;
        }

        buyCoinBtn.transform.parent.Find("InfoText").GetComponent<Text>().text = "购买 80 金币";
        buyCoinBtn.transform.parent.Find("PriceText").GetComponent<Text>().text = "1 元";
    }

    private void CheckAllSkinBuy()
    {
        // Returns at the first locked skin; the buy-all button is greyed out and disabled only
        // when every skin is unlocked. With an empty shopType array the loop is skipped and the
        // button is disabled.
        for (int i = 0; i < GlobalData.Instance.shopType.Length; i++)
        {
            if (GlobalData.Instance.IsShopItemUnlock(i) == false)
            {
                return;
            }
        }
        buyAllSkinBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        buyAllSkinBtn.enabled = false;
    }

    public void WatchAdsBtnClick()
    {
        // There is no interstitial fallback here: if no rewarded video is ready, the click does
        // nothing.
        if (PlayerPrefs.GetInt("WatchAdsTimes", 0) < 10)
        {
            Debug.Log("maimai + +++++++++++++++");
            if (TJSingleton<TJSDK>.Instance.IsIncentReady())
            {
                TJSingleton<TJSDK>.Instance.ShowIncent(delegate (bool b)
                {
                    if (b)
                    {
                        AddCoinForWatchAds(10);
                    }
                });
            }
        }
    }

    private void AddCoinForWatchAds(int value)
    {
        // Credits GlobalData at once and counts the label up over one second, then records the
        // view and disables the ad button at the tenth.
        int startValue = GlobalData.Instance.coinValue;

        int endValue = startValue + value;

        GlobalData.Instance.coinValue += value;

        DOTween.To(() => startValue, x => startValue = x, endValue, 1).SetEase(Ease.Linear).OnUpdate(() =>
        {
            coinText.text = startValue.ToString();
        }).OnComplete(() =>
        {
            coinText.text = GlobalData.Instance.coinValue.ToString();
        });
        PlayerPrefs.SetInt("WatchAdsTimes", PlayerPrefs.GetInt("WatchAdsTimes", 0) + 1);

        if (PlayerPrefs.GetInt("WatchAdsTimes", 0) >= 10)
        {
            watchAdsBtn.Find("Button").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            watchAdsBtn.Find("Button").GetComponent<Button>().enabled = false;
        }
    }

    public void BuyCoinBtnClick()
    {
        Debug.Log("购买金币按钮点击");
        // Coins are added only when the payment callback reports true; on failure nothing changes.
        TJSingleton<TJSDK>.Instance.PayAndroid("1", "购买80金币", "1RMB购买80金币", delegate (bool b)
		{ 
			if (b)
			{
				AddCoinsForBuy(80);
			}
		});
    }

    private void AddCoinsForBuy(int value)
    {
        // Same count-up as the ad reward, but the daily ad counter is left untouched.
        int startValue = GlobalData.Instance.coinValue;

        int endValue = startValue + value;

        GlobalData.Instance.coinValue += value;

        DOTween.To(() => startValue, x => startValue = x, endValue, 1).SetEase(Ease.Linear).OnUpdate(() =>
        {
            coinText.text = startValue.ToString();
        }).OnComplete(() =>
        {
            coinText.text = GlobalData.Instance.coinValue.ToString();
        });
    }

    public void UnlockAllSkinBtnClick()
    {
        TJSingleton<TJSDK>.Instance.PayAndroid("18", "解锁所有皮肤", "18RMB解锁所有皮肤", delegate (bool b)
        { 
            if (b)
            {
                // The button is disabled before the coroutine starts, so it cannot be pressed
                // again while skins are being revealed.
                buyAllSkinBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                buyAllSkinBtn.enabled = false;
                StartCoroutine(UnlockAllSkin());
            }
        });
    }

	/// <summary>
	/// Unlocks still-locked skins one by one, waiting 0.1 s after each so the cells change in
	/// sequence; skins that are already unlocked are skipped without a wait. With three locked
	/// skins the whole run takes about 0.3 s.
	/// </summary>
	private IEnumerator UnlockAllSkin() 
	{
		for (int i = 0; i < GlobalData.Instance.shopType.Length; i++)
		{
			if (GlobalData.Instance.IsShopItemUnlock(i) == false)
			{
				GlobalData.Instance.SetShopItemUnlock(i);
				shopItemList[i].SetUnlockItem();
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

    public void RestorBtnClick()
    {
    }

	/// <summary>
	/// Called for each restored purchase. numId -1 marks the end of a restore and re-enables the
	/// restore button. Id 3 repeats the remove-ads effects and id 2 the unlock-all effects; any
	/// other id, including -1, falls to default and changes nothing more.
	/// </summary>
	public void RestoreResult(int numId, bool result)
	{
		//numId 为-1 表示恢复购买过程结束
		if (numId == -1)
		{
			restoreBtn.Find ("Button").GetComponent<Button> ().enabled = true;	
		}

		switch (numId)
		{
			case 3:
				Debug.Log("*****恢复购买移除广告*****");
				removeAdsBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				removeAdsBtn.enabled = false;
				GlobalData.Instance.isRemoveAds = true;
				TJSingleton<TJSDK>.Instance.CloseBanner();
                TJSingleton<TJSDK>.Instance.SetAwakeTime(999);
                TJSingleton<TJSDK>.Instance.RemoveAd();
				break;
			case 2:
				Debug.Log("*****恢复购买解锁皮肤*****");
				buyAllSkinBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				buyAllSkinBtn.enabled = false;
				StartCoroutine(UnlockAllSkin());
				break;
			default:
				break;
		}
	}

    public void RemoveAdsBtnClick()
    {
        TJSingleton<TJSDK>.Instance.PayAndroid("6", "移除所有广告", "6RMB移除所有广告", delegate (bool b)
		{ 
			if (b)
			{
				// On success the button is disabled, the flag is set in GlobalData, and the banner
				// is closed through the SDK.
				removeAdsBtn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				removeAdsBtn.enabled = false;
				GlobalData.Instance.isRemoveAds = true;
				TJSingleton<TJSDK>.Instance.CloseBanner();
                TJSingleton<TJSDK>.Instance.RemoveAd();
                TJSingleton<TJSDK>.Instance.SetAwakeTime(999);
            }
		});
    }

    private void CreateShopItems()
    {
        // The first pass auto-unlocks skins whose goal is already met: type 0 when the best score
        // reaches the price, and type 2 when combined level progress reaches it. For example, mode
        // counters 7 and 5 give progress 10, which unlocks a type 2 skin priced 10. Coin and ad
        // types are never unlocked here.
        for (int i = 0; i < GlobalData.Instance.shopType.Length; i++)
        {
            if (!GlobalData.Instance.IsShopItemUnlock(i))
            {
                if (GlobalData.Instance.shopType[i] == 0)
                {
                    if (GlobalData.Instance.bestScore >= GlobalData.Instance.shopPrice[i])
                    {
                        GlobalData.Instance.SetShopItemUnlock(i);
                    }
                }
                else if (GlobalData.Instance.shopType[i] == 2)
                {
                    if (GlobalData.Instance.UnLockLevelOfMode0 + GlobalData.Instance.UnLockLevelOfMode1 - 2 >= GlobalData.Instance.shopPrice[i])
                    {
                        GlobalData.Instance.SetShopItemUnlock(i);
                    }
                }
            }
        }

        // The second pass creates cells in index order; localScale is reset after SetParent
        // because keeping world position can alter the local scale when the grid is scaled.
        shopItemContent = transform.Find("Grid");
        for (int i = 0; i < GlobalData.Instance.shopType.Length; i++)
        {
            shopItemTmp = Instantiate(shopItemPre);
            shopItemTmp.transform.SetParent(shopItemContent);
            shopItemTmp.transform.localScale = Vector3.one;
            shopItemTmp.GetComponent<ShopItem>().SetData(i,
                                                        GlobalData.Instance.IsShopItemUnlock(i),
                                                        GlobalData.Instance.shopType[i],
                                                        GlobalData.Instance.shopPrice[i],
                                                        GlobalData.Instance.curUsePlayerIndex == i);
            shopItemList.Add(shopItemTmp);
        }
    }

    public void ShopBtnsClick(ShopItem item)
    {
        // A locked coin skin is bought when the balance covers the price; otherwise
        // CoinHintContext is pushed and the cell flashes. Other locked types only flash, since
        // they unlock through the goals in CreateShopItems.
        if (!GlobalData.Instance.IsShopItemUnlock(item.mIndex))
        {
            if (GlobalData.Instance.shopType[item.mIndex] == 1)
            {
                if (GlobalData.Instance.coinValue >= GlobalData.Instance.shopPrice[item.mIndex])
                {
                    GlobalData.Instance.coinValue -= GlobalData.Instance.shopPrice[item.mIndex];
                    coinText.text = GlobalData.Instance.coinValue.ToString();
                    GlobalData.Instance.SetShopItemUnlock(item.mIndex);
                    item.SetUnlockItem();
                    SoundMgr.Instance.PlaySound(SoundMgr.shopUnlockName);
                }
                else
                {
                    MonoSingleton<ContextManager>.Instance.Push(new CoinHintContext());
                    item.ChangeColor();
                }
            }
            else
            {
                item.ChangeColor();
            }
        }
        else
        {
            // An unlocked skin becomes the one in use and the previous one is switched off;
            // shopItemList[curUsePlayerIndex] requires the stored index to be within the list.
            if (GlobalData.Instance.curUsePlayerIndex != item.mIndex)
            {
                //当使用的和要使用的不是同一个时
                //先改变要使用状态
                item.SetUseItem(true);
                //把原来使用的更改为为使用
                shopItemList[GlobalData.Instance.curUsePlayerIndex].SetUseItem(false);

                GlobalData.Instance.curUsePlayerIndex = item.mIndex;
            }
            //延迟返回主菜单
            StopCoroutine("WaitForBack");
            StartCoroutine("WaitForBack");
        }
    }

    private IEnumerator WaitForBack()
    {
        yield return new WaitForSeconds(0.3f);
        MonoSingleton<ContextManager>.Instance.SwitchWithAni(new MainMenuContext());
    }
}
