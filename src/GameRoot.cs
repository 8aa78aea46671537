/*
 * Startup sequence. It sets up UIManager and ContextManager, pushes the main menu as the first
 * screen, then sets up the SDK and music and keeps the screen awake. Finally it shows a health
 * hint over the canvas. The hint fades after 2 s, then its mask fades, and both are then
 * destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class GameRoot : MonoBehaviour
{
    public void Start()
    {
        Singleton<UIManager>.Instance.Setup();
        MonoSingleton<ContextManager>.Instance.Setup();
        MonoSingleton<ContextManager>.Instance.Push(new MainMenuContext());
        TJSingleton<TJSDK>.Instance.Setup();
        SoundMgr.Instance.PlayMusic(true);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        ShowHealthHint();
    }

    private void ShowHealthHint()
    {
        GameObject healthHintMask = Instantiate(Resources.Load("HealthHintMask"), GameObject.Find("Canvas").transform, false) as GameObject;
        GameObject healthHint = Instantiate(Resources.Load("HealthHint"), GameObject.Find("Canvas").transform, false) as GameObject;//游戏场景的提醒
        healthHint.transform.GetComponent<Image>().DOFade(0, 0.5f).SetEase(Ease.Linear).SetDelay(2f).OnComplete(() =>
        {
            healthHintMask.transform.GetComponent<Image>().DOFade(0, 0.8f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Destroy(healthHint);
                Destroy(healthHintMask);
            });
        });
    }

    void OnApplicationPause(bool pause)
    {        
        // The interstitial is shown only on resume, when Escape went down in that frame and the ad
        // is ready.
        if(!pause && Input.GetKeyDown(KeyCode.Escape) && TJSingleton<TJSDK>.Instance.IsInsertReady())
        {
            TJSingleton<TJSDK>.Instance.ShowInsert(null);
        }
    }
}
