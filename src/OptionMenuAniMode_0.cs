/*
 * Runs the run-mode level-select panel. At start it sets off looping chicken, spineTrans and coin
 * animations, spawns a timed stream of note objects, builds a fixed 25-button level grid from a
 * prefab, and styles each button from GlobalData.Instance.UnLockLevelOfMode0. Button styling must
 * come after grid creation, because both styling and click listeners read the levelBtns array that
 * creation fills. A click maps the button back to its index, stores the level number and run mode
 * in GlobalData, then switches context. When this object is destroyed, every DOTween tween is
 * killed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OptionMenuAniMode_0 : MonoBehaviour
{
    [SerializeField]
    private Image chickenImg;
    /// <summary>
    /// Index 0 is shown while the chicken moves down and index 1 while it moves up, so at least two
    /// sprites are needed.
    /// </summary>
    public Sprite[] chickenSprites;
    [SerializeField]
    private Image coinImg;
    /// <summary>
    /// Played in order as a looping frame animation. Each frame also resizes the image to that
    /// sprite's native size.
    /// </summary>
    public Sprite[] coinSprites;

    [SerializeField]
    private Transform spineTrans;
    /// <summary>
    /// Only elements 0 and 1 are used, and ShowSoundFly spawns them alternately.
    /// </summary>
    public GameObject[] soundFlys;

    /// <summary>
    /// The prefab root needs children named Button, Star, Text, BG and Mask. The button is found by
    /// name and the others are reached as its siblings.
    /// </summary>
    public GameObject levelBtnPre;

    private GameObject levelBtnTmp;

    /// <summary>
    /// The grid always has 25 levels. The progress fill and text both count against this length.
    /// </summary>
    private Button[] levelBtns = new Button[25];

    private Transform levelBtnContent;

    private Image progressStar;

    private Text progressText;
    #region Unity lifecycle
    void Start()
    {
        ChickenAniUp();
        RotateSpine();
        CoinAni();
        CreateLevelBtns();
        InitLevelBtns();
        StartCoroutine(ShowSoundFly());

        progressStar = transform.Find("Star").GetComponent<Image>();
        progressText = transform.Find("Text").GetComponent<Text>();
        // The cleared count is the unlocked level minus one, so UnLockLevelOfMode0 = 6 fills the
        // star 5/25 = 0.2 and the text shows 5/25. The float cast stops the division truncating to
        // zero.
        progressStar.fillAmount = (float)(GlobalData.Instance.UnLockLevelOfMode0 - 1) / levelBtns.Length;
        progressText.text = string.Format("{0}/{1}", GlobalData.Instance.UnLockLevelOfMode0 - 1, levelBtns.Length);
    }
    #endregion


    private void CreateLevelBtns()
    {
        levelBtnContent = transform.Find("Levels/Mask/Content/Grid");
        for (int i = 0; i < levelBtns.Length; i++)
        {
            levelBtnTmp = Instantiate(levelBtnPre);
            // SetParent keeps the world transform by default, which can change local scale under
            // the grid, so scale is reset to one straight after.
            levelBtnTmp.transform.SetParent(levelBtnContent);
            levelBtnTmp.transform.localScale = Vector3.one;
            // Stores the child Button rather than the prefab root. InitLevelBtns reaches the
            // root's other children through this button's parent.
            levelBtns[i] = levelBtnTmp.transform.Find("Button").GetComponent<Button>();
        }
    }

    /// <summary>
    /// 小鸡跳动动画
    /// </summary>
    void ChickenAniUp()
    {
        // Rises to local y 53 over 0.4s and on completion calls ChickenAniDown, which calls back
        // here. The two make an endless bounce with a new tween each half-cycle, and the sprite
        // changes as each tween starts.
        Tweener tweener = chickenImg.transform.DOLocalMoveY(53, 0.4f).SetEase(Ease.Linear);
        tweener.OnComplete(ChickenAniDown);
        chickenImg.sprite = chickenSprites[1];
    }

    /// <summary>
    /// 小鸡蹲下动画
    /// </summary>
    void ChickenAniDown()
    {
        Tweener tweener = chickenImg.transform.DOLocalMoveY(30f, 0.4f).SetEase(Ease.Linear);
        tweener.OnComplete(ChickenAniUp);
        chickenImg.sprite = chickenSprites[0];
    }

    /// <summary>
    /// 钱币动画
    /// </summary>
    void CoinAni()
    {
        int index = 0;
        int index2 = 0;
        float time = 0.7f;
        // Tweens an integer from 0 to the last sprite index over 0.7s and restarts forever. index2
        // holds the last frame shown, so the sprite only changes when the rounded value moves;
        // with 8 sprites it steps through 0..7 about every 0.1s. On the first pass index2 already
        // equals 0, so frame 0 is not applied until the first restart.
        DOTween.To(() => index, x => index = x, coinSprites.Length - 1, time).SetEase(Ease.Linear).OnUpdate(() =>
        {
            if (index2 != index)
            {
                index2 = index;
                ChangeCoin(index);
            }
        }).SetLoops(-1);
    }

    void ChangeCoin(int value)
    {
        coinImg.sprite = coinSprites[value];
        coinImg.SetNativeSize();
    }

    void OnDestroy()
    {
        // Kills every active DOTween tween, including the infinite loops and star wobbles started
        // here, so none keep driving destroyed transforms.
        DOTween.KillAll();
    }

    /// <summary>
    /// 鸡腿旋转动画
    /// </summary>
    void RotateSpine()
    {
        // After a 0.2s delay, adds 45° to the current z angle over 0.3s. OnComplete restarts from
        // the new angle, so spineTrans turns in 45° steps every 0.5s indefinitely.
        Tweener tweener = spineTrans.DOLocalRotate(spineTrans.localEulerAngles + Vector3.forward * 45f, 0.3f)
        .SetEase(Ease.Linear)
        .SetDelay(0.2f);
        tweener.OnComplete(RotateSpine);
    }

    //音符飞动
    IEnumerator ShowSoundFly()
    {
        GameObject soundFly = null;
        while (true)
        {
            // Each cycle waits 1s, spawns note 0 at scale 0.6, waits 0.5s, spawns note 1 at scale
            // 0.4, then waits 1s, so a pair appears every 2.5s while the coroutine runs.
            yield return new WaitForSeconds(1f);
            soundFly = GameObject.Instantiate(soundFlys[0]);
            // Parenting to this panel makes the fixed local positions relative to the panel.
            soundFly.transform.SetParent(transform);
            soundFly.transform.localScale = Vector3.one * 0.6f;
            soundFly.transform.localPosition = new Vector3(-255, 36, 0);
            yield return new WaitForSeconds(0.5f);
            soundFly = GameObject.Instantiate(soundFlys[1]);
            soundFly.transform.SetParent(transform);
            soundFly.transform.localScale = Vector3.one * 0.4f;
            soundFly.transform.localPosition = new Vector3(-211, 40, 0);
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// 初始化按钮
    /// </summary>
    private void InitLevelBtns()
    {
        for (int i = 0; i < levelBtns.Length; i++)
        {
            // With c = unlock level − 1, indices below c are cleared and get a star, index c is
            // the current level and shows its number, and the rest are locked. For example, unlock
            // level 6 stars levels 1–5, shows "6" on level 6, and locks levels 7–25.
            if ((GlobalData.Instance.UnLockLevelOfMode0 - 1) > i)
            {
                levelBtns[i].transform.parent.Find("Star").gameObject.SetActive(true);
                // Swings the star to 10° and back forever using Yoyo looping.
                levelBtns[i].transform.parent.Find("Star").DOLocalRotate(Vector3.forward * 10, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
            else if ((GlobalData.Instance.UnLockLevelOfMode0 - 1) == i)
            {
                levelBtns[i].transform.parent.Find("Text").gameObject.SetActive(true);
                levelBtns[i].transform.parent.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
            }
            else
            {
                // Disabling the Button component stops it reacting to clicks, so the listener
                // added below never fires for locked levels.
                levelBtns[i].enabled = false;
                levelBtns[i].transform.parent.Find("BG").GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
                levelBtns[i].transform.parent.Find("Mask").gameObject.SetActive(false);
                levelBtns[i].transform.parent.Find("Text").gameObject.SetActive(true);
                levelBtns[i].transform.parent.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
                levelBtns[i].transform.parent.Find("Text").GetComponent<Text>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
            }
        }
        foreach (Button item in levelBtns)
        {
            // Copying into a local on each iteration lets every lambda pass its own button.
            var go = item.gameObject;
            item.onClick.AddListener(() => LevelBtnsClick(go));
        }
    }

    private void LevelBtnsClick(GameObject go)
    {
        // Finds the index by comparing against each stored button. The level number is index + 1.
        for (int i = 0; i < levelBtns.Length; i++)
        {
            if (go == levelBtns[i].gameObject)
            {
                Debug.Log("LevelBtnsClick:" + i);
                GlobalData.Instance.curLevelNum = i + 1;
                GlobalData.Instance.gameMode = GameMode.runMode;
                // Level 1 opens Guide1Context instead of RunModeContext.
                if (GlobalData.Instance.curLevelNum == 1)
                {
                    ContextManager.Instance.SwitchWithAni(new Guide1Context());
                }
                else
                {
                    ContextManager.Instance.SwitchWithAni(new RunModeContext());
                }
                break;
            }
        }
    }
}	
