/*
 * Builds an endless course by chaining level prefabs loaded from Resources under a shared
 * LevelContent, and picks a random background theme. Start finds the content and player, hands the
 * content to the player's ChickenSoungCtrl2, creates the first level, then sets the background.
 * Each level's hidden Finish child marks where the next piece attaches. Update spawns that piece
 * once the player is within 630 units of the marker. Instance is set in Awake and cleared on
 * destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class EndlessMapMgr : MonoBehaviour
{
	public static EndlessMapMgr Instance;
    Transform levelContent;
    Transform levelTrans;
    Transform finishTrans;
    Transform playerTrans;
    /// <summary>
    /// Levels 1 to 3 are drawn without repeats until mapList1 is empty. After that every pick comes
    /// from mapList2, and its levels can repeat.
    /// </summary>
    List<int> mapList1 = new List<int>() { 1, 2, 3 };
    List<int> mapList2 = new List<int>() { 5, 6, 7 };

    void Awake () {
        Instance = this;
    }

    void OnDestroy () {
        Debug.Log("OnDestroy");
        Instance = null;
    }

    // Use this for initialization
    void Start () {
        levelContent = transform.Find("LevelContent");
        playerTrans = transform.Find("ChickenSound");
        playerTrans.GetComponent<ChickenSoungCtrl2>().SetLevelTrans(levelContent);
        CreateLevel();

        SwitchBG();
	}

    void CreateLevel () {
        int index = 0;
        if (mapList1.Count > 0) {
            index = mapList1[UnityEngine.Random.Range(0, mapList1.Count)];
            mapList1.Remove(index);
        } else {
            index = mapList2[UnityEngine.Random.Range(0, mapList2.Count)];
        }
        GameObject go = Instantiate(Resources.Load("MapEndless/Level" + index)) as GameObject;
        levelTrans = go.transform;
        levelTrans.SetParent(levelContent);
        levelTrans.localScale = Vector3.one;
        if (finishTrans == null) {
            levelTrans.localPosition = Vector3.zero;
        } else {
            // The new level starts 630 units past the previous Finish, measured in LevelContent
            // space. For example, Finish at 1000 inside a level at 2000 places the new level at
            // 3630.
            levelTrans.localPosition = Vector3.right * (finishTrans.localPosition.x + finishTrans.parent.localPosition.x + 630);
        }
        // This must come after the placement above, which still needs the old Finish.
        finishTrans = levelTrans.Find("Finish");
        finishTrans.gameObject.SetActive(false);
        // Moving it to the first sibling draws the new level behind earlier ones.
        levelTrans.transform.SetSiblingIndex(0);

        // Only y changes: the player is set 60 above the new level's first child.
        playerTrans.localPosition = new Vector3(playerTrans.localPosition.x, (levelTrans.GetChild(0).localPosition.y + 60), playerTrans.localPosition.z);
    }

    public Transform GetLevelTrans () {
        return levelContent;
    }

    // Update is called once per frame
    void Update () {
        if (finishTrans != null) {
            // Adding the level and content offsets puts Finish in the player's space. With a sum
            // of 1500, a new level spawns once the player's x passes 870.
            if (finishTrans.localPosition.x + finishTrans.parent.localPosition.x + levelContent.localPosition.x - 630 < playerTrans.localPosition.x) {
                CreateLevel();
            }
        }
    }

    void SwitchBG () {
        List<int> randomList = new List<int>() {2, 3, 4, 5};
        List<Color> randomColorListA = new List<Color>() {
            new Color(46f / 255f, 178f / 255f, 143f / 255f, 1),
            new Color(194f / 255f, 83f / 255f, 56f / 255f, 1),
            new Color(42f / 255f, 63f / 255f, 107f / 255f, 1),
            new Color(120f / 255f, 61f / 255f, 81f / 255f, 1)
        };

        List<Color> randomColorListB = new List<Color>() {
            new Color(85 / 255f, 209 / 255f, 179 / 255f, 1),
            new Color(255 / 255f, 214 / 255f, 148 / 255f, 1),
            new Color(90 / 255f, 150 / 255f, 225 / 255f, 1),
            new Color(255 / 255f, 157 / 255f, 131 / 255f, 1)
        };

        var bg0 = transform.root.Find("EndlessModeView/Panel/BG0").GetComponent<Image>();
        var bg1 = bg0.transform.Find("bg1").GetComponent<Image>();
        var bg2 = bg0.transform.Find("bg2").GetComponent<Image>();
        // One index picks the sprite and both tint colours, so they stay matched. Its value, 2 to
        // 5, then chooses which sun or moon decoration to show and where.
        int rInt = UnityEngine.Random.Range(0, randomList.Count);
        bg0.sprite = ImageLib.Instance.GetUIImg("bg_" + randomList[rInt]);
        bg1.color = randomColorListA[rInt];
        bg2.color = randomColorListB[rInt];

        if (randomList[rInt] == 2) {
            var taiyang = bg0.transform.Find("Taiyang1");
            taiyang.gameObject.SetActive(true);
            taiyang.localPosition = new Vector3(230, 369, 0);
        } else if (randomList[rInt] == 3) {
            var taiyang = bg0.transform.Find("Taiyang2");
            taiyang.gameObject.SetActive(true);
            taiyang.localPosition = new Vector3(230, 270,0);
            var center = taiyang.Find("Center").GetComponent<Image>();
            center.sprite = ImageLib.Instance.GetUIImg("taiyang2");
        } else if (randomList[rInt] == 4) {
            var yueliang = bg0.transform.Find("Yueliang");
            yueliang.gameObject.SetActive(true);
        } else if (randomList[rInt] == 5) {
            var taiyang = bg0.transform.Find("Taiyang2");
            taiyang.gameObject.SetActive(true);
            taiyang.localPosition = new Vector3(230, 224,0);
            var center = taiyang.Find("Center").GetComponent<Image>();
            center.sprite = ImageLib.Instance.GetUIImg("taiyang1");
        }
    }
}
