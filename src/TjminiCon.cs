/*
 * Shows the TJ insert ad and icon ad once StartShow is called. StartShow launches two coroutines
 * that each poll every 0.1 seconds until TJMain reports its ad ready. Each ad is then displayed
 * only if TJSDK reports the ad location state as Open. StopCon cancels both coroutines by name.
 * The insert path also sets ContextManager.tjmini to 1, and the icon path starts an endless pulse
 * tween.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using DG.Tweening;
using TJMiniAd;
using UnityEngine;
using UnityEngine.UI;

public class TjminiCon : MonoBehaviour
{
    public Image parentImage;
    public Image tjminiIcon;
    public Image insterImage;
    public Transform start;
    public static TjminiCon instance;
    public Button tjminiButton;
    public Button closeIcon;
    public Button closeInsterBtn;
    public Button insterBtn;
    void Awake()
    {

    }

    void OnEnable()
    {
    }

    void OnDestroy()
    {
    }

    public void StartShow()
    {
        // The coroutines are started by string name because StopCoroutine with a string stops only
        // coroutines that were started by that same name.
        StartCoroutine("CheckState");
        StartCoroutine("CheckStateIcon");
    }

    public void StopCon()
    {

        StopCoroutine("CheckState");
        StopCoroutine("CheckStateIcon");
    }

    System.Collections.IEnumerator CheckState()
    {
        // There is no timeout, so if the insert never becomes ready, this waits until StopCon runs
        // or the object is disabled.
        while (!TJMain.Instance.isInsertReady())
        {
            yield return new WaitForSeconds(0.1f);
        }
        // If the state is not Open, nothing is shown and the coroutine ends without retrying.
        if (TJSingleton<TJSDK>.Instance.GetAdLocState() == AdLocation.AdLocState.Open && TJMain.Instance.isInsertReady())
        {
			ContextManager.tjmini = 1;
            insterImage.gameObject.SetActive(true);
            insterImage.enabled = true;
            insterImage.sprite = TJMain.Instance.GetInsertData().insertSprite_portrait;
            TJMain.Instance.ShowInsertEvent();
        }
    }

    public IEnumerator CheckStateIcon()
    {

        while (!TJMain.Instance.isIconReady())
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (TJMain.Instance.isIconReady()&& TJSingleton<TJSDK>.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            tjminiIcon.gameObject.SetActive(true);
            parentImage.enabled = true;
            tjminiIcon.sprite = TJMain.Instance.GetIconData().iconSprite;
            TJMain.Instance.ShowIconEvent();
            // The icon scale runs to 0.9 over 0.5 seconds and back, repeating forever (-1 loops,
            // Yoyo), after a 0.2 second delay.
            tjminiIcon.transform.DOScale(0.9f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);


        }
    }
}
