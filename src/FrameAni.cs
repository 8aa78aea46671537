/*
 * Cycles an Image through a sprite array while isPlay is set, resizing it to each sprite's native
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameAni : MonoBehaviour
{
    [SerializeField]
    private Sprite[] aniSprites;
    private Image image;
    private float aniDelta;
    private int IdleIndex
    {
        get { return idleIndex; }
        // Wraps to 0 once the index reaches the array length, so the frames loop.
        set
        {
            if (value >= aniSprites.Length)
                value = 0;
            idleIndex = value;
        }
    }

    public int idleIndex = 0;
    public float aniFPS = 10;
    public bool isPlay = true;

    void Start()
    {
        image = GetComponent<Image>();
    }

    public void SetSprites(Sprite[] sprites)
    {
        aniSprites = sprites;
    }

    public void SetSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }

    void Update()
    {
        if (isPlay)
        {
            aniDelta += Time.deltaTime;
            // At aniFPS 10, a frame changes once more than 0.1 s has built up. Resetting to 0
            // drops the overshoot, so the real rate runs slightly under aniFPS.
            if (aniDelta > 1 / aniFPS)
            {
                aniDelta = 0;
                image.sprite = aniSprites[IdleIndex];
                image.SetNativeSize();
                ++IdleIndex;
            }
        }
    }
}
