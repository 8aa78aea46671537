/*
 * Registers itself in LanguageManager.LPItems for its lifetime and shows the sprite indexed by the
 * current language id.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguagePictureItem : MonoBehaviour
{
    public Sprite[] sprites;
    private Image image;

    void Awake()
    {
        LanguageManager.LPItems.Add(this);
        image = GetComponent<Image>();
    }

    void OnDestroy()
    {
        LanguageManager.LPItems.Remove(this);
    }

    void Start()
    {
        RefreshUI();
    }

    public void RefreshUI()
    {
        // sprites needs an entry for every language id, or this index is out of range.
        image.overrideSprite = sprites[LanguageManager.LanguageId];
        image.SetNativeSize();
    }
}
