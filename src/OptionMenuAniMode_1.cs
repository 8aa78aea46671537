/*
 * Runs the jump-mode level-select panel. At start it sets off a swinging spring, two alternating
 * chicken sprites, a frame-stepped coin, and a timed stream of note objects. It then builds a
 * fixed 25-button level grid from a prefab and styles each entry from
 * GlobalData.Instance.UnLockLevelOfMode1. Grid creation must run before styling, because styling
 * and click listeners read the levelBtns array it fills. A click recovers the button's index,
 * records the level and jump mode in GlobalData, then switches context.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OptionMenuAniMode_1 : MonoBehaviour
{
    [SerializeField]
    private Image chickenImg_red;
    [SerializeField]
    private Image chickenImg_white;
    /// <summary>
    /// Both chicken sprite arrays use indices 0 and 1 only, and are swapped in step by ChickenAni.
    /// </summary>
    public Sprite[] chickenRedSprites;
    public Sprite[] chickenWhiteSprites;
    [SerializeField]
    private Image coinImg;
    /// <summary>
    /// Played in order as a looping frame animation, with the image resized to each sprite's native
    /// size.
    /// </summary>
    public Sprite[] coinSprites;

    [SerializeField]
    private Transform spring;
    /// <summary>
    /// ShowSoundFly spawns elements 0 and 1 in turn.
    /// </summary>
    public GameObject[] soundFlys;

    /// <summary>
    /// The prefab root must hold children named Button, Star, Text, BG and Mask. The button is
    /// located by name and the rest are reached through its parent.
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
        SpringAni();
        ChickenAni();
        CoinAni();
        CreateLevelBtns();
        InitLevelBtns();
        StartCoroutine(ShowSoundFly());
        StartCoroutine(ChickenAni());

        //进度
        progressStar = transform.Find("Star").GetComponent<Image>();
        progressText = transform.Find("Text").GetComponent<Text>();
        // The cleared count is the unlocked level minus one; for example, UnLockLevelOfMode1 = 11
        // gives a fill of 10/25 = 0.4 and text 10/25. The float cast prevents integer division.
        progressStar.fillAmount = (float)(GlobalData.Instance.UnLockLevelOfMode1 - 1) / levelBtns.Length;
        progressText.text = string.Format("{0}/{1}", GlobalData.Instance.UnLockLevelOfMode1 - 1, levelBtns.Length);
    }
    #endregion

    private void CreateLevelBtns()
    {
        levelBtnContent = transform.Find("Levels/Mask/Content/Grid");
        for (int i = 0; i < levelBtns.Length; i++)
        {
            levelBtnTmp = Instantiate(levelBtnPre);
            // SetParent keeps world transform by default, so local scale is reset to one
            // afterwards to match the grid.
            levelBtnTmp.transform.SetParent(levelBtnContent);
            levelBtnTmp.transform.localScale = Vector3.one;
            // Keeps the child Button. Sibling objects are later found from its parent.
            levelBtns[i] = levelBtnTmp.transform.Find("Button").GetComponent<Button>();
        }
    }

    /// <summary>
    /// 小鸡动画
    /// </summary>
    IEnumerator ChickenAni()
    {
        // Every 0.3s both chickens switch together between sprite 1 and sprite 0, giving a 0.6s
        // two-frame cycle.
        while (true)
        {
            yield return new WaitForSeconds(0.3f);
            chickenImg_red.sprite = chickenRedSprites[1];
            chickenImg_white.sprite = chickenWhiteSprites[1];
            yield return new WaitForSeconds(0.3f);
            chickenImg_red.sprite = chickenRedSprites[0];
            chickenImg_white.sprite = chickenWhiteSprites[0];
        }
    }

    /// <summary>
    /// 弹簧动画
    /// </summary>
    void SpringAni()
    {
        // Moves the spring to local x −24 over 1.2s and back, easing in and out, forever.
        spring.DOLocalMoveX(-24, 1.2f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// 钱币动画
    /// </summary>
    void CoinAni()
    {
        int index = 0;
        int index2 = 0;
        float time = 0.7f;
        // Steps an integer from 0 to the last sprite index over 0.7s and loops forever. index2
        // records the last shown frame so the sprite changes only when the rounded value changes.
        // Frame 0 first appears at the first restart, because index2 starts at 0.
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

    //音符飞动
    IEnumerator ShowSoundFly()
    {
        GameObject soundFly = null;
        while (true)
        {
            // Each cycle waits 1s, spawns note 0 at scale 0.6, waits 0.4s, spawns note 1 at scale
            // 0.4, then waits 0.5s, so a pair appears every 1.9s.
            yield return new WaitForSeconds(1f);
            soundFly = GameObject.Instantiate(soundFlys[0]);
            // Parenting to this panel makes the fixed local positions relative to the panel.
            soundFly.transform.SetParent(transform);
            soundFly.transform.localScale = Vector3.one * 0.6f;
            soundFly.transform.localPosition = new Vector3(54, 33.4f, 0);
            yield return new WaitForSeconds(0.4f);
            soundFly = GameObject.Instantiate(soundFlys[1]);
            soundFly.transform.SetParent(transform);
            soundFly.transform.localScale = Vector3.one * 0.4f;
            soundFly.transform.localPosition = new Vector3(-176, 34.5f, 0);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// 初始化按钮
    /// </summary>
    private void InitLevelBtns()
    {
        for (int i = 0; i < levelBtns.Length; i++)
        {
            // With c = unlock level − 1, indices below c are cleared and get a dark background and
            // a star, and index c gets the same background plus its number. Later indices are
            // locked and greyed. For example, unlock level 3 stars levels 1–2, shows "3", and
            // locks levels 4–25.
            if ((GlobalData.Instance.UnLockLevelOfMode1 - 1) > i)
            {
                levelBtns[i].transform.parent.Find("BG").GetComponent<Image>().color = new Color(0.192f, 0.192f, 0.192f, 1f);
                levelBtns[i].transform.parent.Find("Star").gameObject.SetActive(true);
                // Rocks the star to 10° and back forever using Yoyo looping.
                levelBtns[i].transform.parent.Find("Star").DOLocalRotate(Vector3.forward * 10, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            }
            else if ((GlobalData.Instance.UnLockLevelOfMode1 - 1) == i)
            {
                levelBtns[i].transform.parent.Find("BG").GetComponent<Image>().color = new Color(0.192f, 0.192f, 0.192f, 1f);
                levelBtns[i].transform.parent.Find("Text").gameObject.SetActive(true);
                levelBtns[i].transform.parent.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
            }
            else
            {
                // Disabling the Button component means it ignores clicks, so locked levels never
                // reach LevelBtnsClick.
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
            // A per-iteration local gives each lambda its own button object.
            var go = item.gameObject;
            item.onClick.AddListener(() => LevelBtnsClick(go));
        }
    }

    private void LevelBtnsClick(GameObject go)
    {
        // Matches the clicked object against each stored button to get its index. The level is
        // index + 1.
        for (int i = 0; i < levelBtns.Length; i++)
        {
            if (go == levelBtns[i].gameObject)
            {
                Debug.Log("LevelBtnsClick:" + i);
                GlobalData.Instance.curLevelNum = i + 1;
                GlobalData.Instance.gameMode = GameMode.jumpMode;
                // Level 1 opens Guide2Context instead of JumpModeContext.
                if (GlobalData.Instance.curLevelNum == 1)
                {
                    ContextManager.Instance.SwitchWithAni(new Guide2Context());
                }
                else
                {
                    ContextManager.Instance.SwitchWithAni(new JumpModeContext());
                }
                break;
            }
        }
    }
}	
