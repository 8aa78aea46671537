/*
 * Drives the options menu: Start fills a level progress label and the coin counter from
 * GlobalData, and the screen also has a rewarded-ad button, two expandable level lists and a shop
 * button. The two lists act as an accordion: opening one closes the other. While any list is open,
 * the second mode header and the shop button slide down by moveOffset and the scroll content grows
 * to match. Ad rewards go through AddCoinForWatchAds, which shares the "WatchAdsTimes" PlayerPrefs
 * counter with the shop screen, so both screens enforce the same limit of ten.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OptionMenuViews : MonoBehaviour {

    [SerializeField]
    private Transform mainContent;
    [SerializeField]
    private Transform levelContent_0;
    [SerializeField]
    private Transform levelContent_1;
    [SerializeField]
    private Transform modeTrans_1;
    [SerializeField]
    private Transform shopBtnTrans;
    [SerializeField]
    private Transform watchAdsBtn;

    /// <summary>
    /// Open flags for the two level lists; ModeLevelBtnClick_0 and _1 keep at most one of them
    /// true.
    /// </summary>
    private bool isModeLevelOpen_0 = false;
    private bool isModeLevelOpen_1 = false;
    /// <summary>
    /// Slide distance in local units, shared by every list, header and shop-button tween; it equals
    /// the 400 difference between the 1400 and 1000 content heights set below.
    /// </summary>
    private float moveOffset = 400;
    private float moveTime = 0.3f;

    /// <summary>
    /// Rest positions captured in Start, so slide targets are always measured from the original
    /// layout y and not from wherever a running tween left the transform.
    /// </summary>
    private Vector3 initModeTransPos_1;
    private Vector3 initShopBtnPos;

    public Text coinText;
    private Text progressText;

    void Start () {
        initModeTransPos_1 = modeTrans_1.localPosition;
        initShopBtnPos = shopBtnTrans.localPosition;
        progressText = transform.Find("Progress/Text").GetComponent<Text>();
        // The two mode unlock counters are summed and 2 is subtracted: with both counters at 1 the
        // label reads "0/50", and with 12 and 8 it reads "18/50". ShopMgr uses the same sum for
        // star-priced skins.
        progressText.text = (GlobalData.Instance.UnLockLevelOfMode0 + GlobalData.Instance.UnLockLevelOfMode1 - 2) + "/50";
        coinText.text = GlobalData.Instance.coinValue.ToString();
        // Greys out and disables the ad button when ten views are already recorded; the counter is
        // reset only by ShopMgr.Start on a new day.
        if(PlayerPrefs.GetInt("WatchAdsTimes",0) >= 10)
        {
            watchAdsBtn.Find("Button").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            watchAdsBtn.Find("Button").GetComponent<Button>().enabled = false;
        }
    }
    
    public void WatchAdsBtnClick()
    {
        // The limit is checked again on click because the button state is only refreshed in Start
        // and after a reward. Rewarded video is tried first; if it is not ready, an interstitial
        // is shown instead and pays the same 10 coins when its callback reports true. If neither
        // is ready, the click only logs.
        if (PlayerPrefs.GetInt("WatchAdsTimes", 0) < 10)
        {
            if (TJSingleton<TJSDK>.Instance.IsIncentReady())
            {
                TJSingleton<TJSDK>.Instance.ShowIncent((bool result) =>
                {
                    if(result)
                    {
                        AddCoinForWatchAds(10);
                    }
                });
            }
            else
            {
                Debug.Log("没有视频，转插屏");
                if (TJSingleton<TJSDK>.Instance.IsInsertReady())
                {
                    Debug.Log("没有视频，转插屏，插屏准备好了");
                    TJSingleton<TJSDK>.Instance.ShowInsert((bool b) =>
                    {
                        if (b)
                        {
                            AddCoinForWatchAds(10);
                        }
                    });
                }
                else
                {
                    Debug.Log("没有视频，转插屏，插屏也没有准备好");
                }
            }
        }
    }

    private void AddCoinForWatchAds(int value)
    {
        // GlobalData is credited at once, while the tween counts a local copy from the old total
        // to the new one over one second for the label; from 35 coins the label counts 35, 36 …
        // 45. OnComplete rewrites the label from GlobalData so it ends on the real balance even if
        // coins changed during the tween.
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
        // Each reward bumps the shared counter; the tenth one disables the button right away
        // instead of waiting for the next Start.
        PlayerPrefs.SetInt("WatchAdsTimes", PlayerPrefs.GetInt("WatchAdsTimes", 0) + 1);

        if (PlayerPrefs.GetInt("WatchAdsTimes", 0) >= 10)
        {
            watchAdsBtn.Find("Button").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            watchAdsBtn.Find("Button").GetComponent<Button>().enabled = false;
        }
    }

    public void ModeLevelBtnClick_0()
    {
        // An open list slides to y = moveOffset and a closed one to y = 0; the flag is flipped
        // only after this choice, so the test reads the state from before the click.
        if (isModeLevelOpen_0)
        {
            levelContent_0.transform.DOLocalMoveY(moveOffset, moveTime, false).SetEase(Ease.Linear);
        }
        else
        {
            levelContent_0.transform.DOLocalMoveY(0, moveTime, false).SetEase(Ease.Linear);
        }
        
        isModeLevelOpen_0 = !isModeLevelOpen_0;

        // Only the second mode header follows list 0, sitting 400 below its rest position while
        // list 0 is open.
        if (isModeLevelOpen_0)
        {
            modeTrans_1.transform.DOLocalMoveY(initModeTransPos_1.y - moveOffset, moveTime, false).SetEase(Ease.Linear);
        }
        else
        {
            modeTrans_1.transform.DOLocalMoveY(initModeTransPos_1.y, moveTime, false).SetEase(Ease.Linear);
        }

        // Any click on list 0 also closes list 1 if it was open, keeping the accordion rule.
        if(isModeLevelOpen_1)
        {
            isModeLevelOpen_1 = false;
            levelContent_1.transform.DOLocalMoveY(moveOffset, moveTime, false).SetEase(Ease.Linear);
        }


        // The shop button position and content height depend on whether any list is still open
        // after the changes above.
        if(isModeLevelOpen_0 || isModeLevelOpen_1)
        {
            shopBtnTrans.transform.DOLocalMoveY(initShopBtnPos.y - moveOffset, moveTime, false).SetEase(Ease.Linear);
            mainContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 1400);
        }
        else
        {
            shopBtnTrans.transform.DOLocalMoveY(initShopBtnPos.y, moveTime, false).SetEase(Ease.Linear);
            mainContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 1000);
        }
    }

    public void ModeLevelBtnClick_1()
    {
        if (isModeLevelOpen_1)
        {
            levelContent_1.transform.DOLocalMoveY(moveOffset, moveTime, false).SetEase(Ease.Linear);
        }
        else
        {
            levelContent_1.transform.DOLocalMoveY(0, moveTime, false).SetEase(Ease.Linear);
        }

        isModeLevelOpen_1 = !isModeLevelOpen_1;

        // Closing list 0 here also returns the second mode header to its rest y, because it was
        // pushed down when list 0 opened.
        if (isModeLevelOpen_0)
        {
            modeTrans_1.transform.DOLocalMoveY(initModeTransPos_1.y, moveTime, false).SetEase(Ease.Linear);
            isModeLevelOpen_0 = false;
            levelContent_0.transform.DOLocalMoveY(moveOffset, moveTime, false).SetEase(Ease.Linear);
        }

        if (isModeLevelOpen_0 || isModeLevelOpen_1)
        {
            shopBtnTrans.transform.DOLocalMoveY(initShopBtnPos.y - moveOffset, moveTime, false).SetEase(Ease.Linear);
            mainContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 1400);
        }
        else
        {
            shopBtnTrans.transform.DOLocalMoveY(initShopBtnPos.y, moveTime, false).SetEase(Ease.Linear);
            mainContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 1000);
        }
    }

    public void ShopBtnClick()
    {
        // Hands the screen change to ContextManager with a new ShopContext.
        MonoSingleton<ContextManager>.Instance.SwitchWithAni(new ShopContext());
    }
}
