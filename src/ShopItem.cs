/*
 * One cell of the skin shop grid. Awake caches the child images, texts, button and the FrameAni on
 * the skin image by child name. ShopMgr then calls SetData once per cell right after instantiating
 * it, and later calls SetUnlockItem, SetUseItem and ChangeColor as purchases and selections
 * happen. Clicks are forwarded to ShopMgr.Instance, which uses mIndex to decide what the click
 * means. Skin sprites come from ImageLib under the key img_{index}_{frame}, with frame 0 as the
 * still picture and frames 0 to 2 as the in-use animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopItem : MonoBehaviour {

    private Image bg;
    private Image image;
    private Image lockImage;
    private Text text;
    private Text text2;
    private FrameAni frameAni;

    private Image coin;
    private Image star;
    private Image watchAd;

    /// <summary>
    /// Index of this skin in GlobalData's shopType and shopPrice arrays and in ShopMgr's item list;
    /// ShopMgr reads it in ShopBtnsClick.
    /// </summary>
    public int mIndex;
    private bool mUnlock;

    private Button button;

    /// <summary>
    /// Assumes the prefab has children named BG, Image, Text, Text2, Lock, Coin, Star, WatchAd and
    /// Button; if one is missing, GetComponent on the null result throws. Unity runs Awake during
    /// Instantiate for an active prefab, so SetData can be called directly afterwards.
    /// </summary>
    void Awake () {
        bg = transform.Find("BG").GetComponent<Image>();

        image = transform.Find("Image").GetComponent<Image>();
        text = transform.Find("Text").GetComponent<Text>();
        text2 = transform.Find("Text2").GetComponent<Text>();
        lockImage = transform.Find("Lock").GetComponent<Image>();
        coin = transform.Find("Coin").GetComponent<Image>();
        star = transform.Find("Star").GetComponent<Image>();
        watchAd = transform.Find("WatchAd").GetComponent<Image>();
        button = transform.Find("Button").GetComponent<Button>();
        frameAni = image.GetComponent<FrameAni>();
    }

    public void SetData(int index, bool unlock, int type, int price, bool isUse = false)
    {
        mIndex = index;
        mUnlock = unlock;
        // The listener captures this cell, so ShopMgr receives the exact item that was clicked.
        button.onClick.AddListener(() =>
        {
            ShopMgr.Instance.ShopBtnsClick(this);
        });
        if(mUnlock)
        {
            image.enabled = true;
            image.sprite = MonoSingleton<ImageLib>.Instance.GetPlayerImg(string.Format("img_{0}_{1}",index,0));
            image.SetNativeSize();
            // The skin currently in use gets its three frames loaded into FrameAni and starts
            // animating.
            if(isUse)
            {
                Sprite[] sprites = new Sprite[3];
                for (int i = 0; i < 3; i++)
                {
                    sprites[i] = MonoSingleton<ImageLib>.Instance.GetPlayerImg(string.Format("img_{0}_{1}", index, i));
                }
                frameAni.SetSprites(sprites);
                frameAni.isPlay = true;
                bg.color = new Color(1f, 1f, 1f, 0.7f);
            }
        }
        else
        {
            lockImage.enabled = true;
            if(type == 0)
            {
                text2.text = string.Format("最佳纪录\n{0}分",price);
            }
            else if(type == 1)
            {
                coin.enabled = true;
                text.text = price.ToString();
            }
            else if(type == 2)
            {
                star.enabled = true;
                text.text = price.ToString();
            }
            else if(type == 3)
            {
                watchAd.enabled = true;
            }

            bg.color = new Color(0.2f, 0.2f, 0.2f, 0.2f);
        }
    }

    /// <summary>
    /// Turns a locked cell into an unlocked, unused one in place by showing frame 0 and hiding the
    /// lock and every price icon and text. It does not start the animation; selecting the skin is a
    /// separate SetUseItem call.
    /// </summary>
    public void SetUnlockItem()
    {
        mUnlock = true;
        image.enabled = true;
        image.sprite = MonoSingleton<ImageLib>.Instance.GetPlayerImg(string.Format("img_{0}_{1}", mIndex, 0));
        image.SetNativeSize();
        lockImage.enabled = false;
        coin.enabled = false;
        star.enabled = false;
        watchAd.enabled = false;
        text.text = string.Empty;
        text2.text = string.Empty;
        bg.color = new Color(1f, 1f, 1f, 0.2f);
    }

    /// <summary>
    /// Rejection flash: the button image is set to half-transparent red and then faded to fully
    /// transparent over half a second.
    /// </summary>
    public void ChangeColor()
    {
        button.GetComponent<Image>().color = new Color(1,0,0,0.5f);
        button.GetComponent<Image>().DOFade(0,0.5f);
    }

    public void SetUseItem(bool use)
    {
        if (use)
        {
            Sprite[] sprites = new Sprite[3];
            for (int i = 0; i < 3; i++)
            {
                sprites[i] = MonoSingleton<ImageLib>.Instance.GetPlayerImg(string.Format("img_{0}_{1}", mIndex, i));
            }
            frameAni.SetSprites(sprites);
            frameAni.isPlay = true;
            bg.color = new Color(1f, 1f, 1f, 0.6f);
        }
        else
        {
            // FrameAni is stopped before its sprite is replaced with frame 0, so the cell rests on
            // the still picture.
            frameAni.isPlay = false;
            frameAni.SetSprite(MonoSingleton<ImageLib>.Instance.GetPlayerImg(string.Format("img_{0}_{1}", mIndex, 0)));
            bg.color = new Color(1f, 1f, 1f, 0.2f);
        }
    }

}
