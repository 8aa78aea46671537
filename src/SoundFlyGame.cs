/*
 * Animates one spawned note. It picks a random sprite, scales the note up and back, flashes its
 * alpha, and sends it along one of three serialized offset paths chosen at random. The object is
 * destroyed when the 1.2s path ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SoundFlyGame : MonoBehaviour
{
    private Image image;

    public Sprite[] sprites;

    private Vector3 initPos;

    [SerializeField]
    private Vector3[] path;
    [SerializeField]
    private Vector3[] path2;
    [SerializeField]
    private Vector3[] path3;

    private Vector3[] Endpath;
    private float time = 1.2f;
    #region Unity lifecycle
    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        initPos = image.transform.localPosition;
        image.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];
        image.SetNativeSize();
        image.transform.localScale = Vector3.one * 0.2f;
        // Scale rises from 0.2 to 0.7 in 0.3s, then returns to 0.2 by 0.8s.
        image.transform.DOScale(0.7f, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
        {
            image.transform.DOScale(0.2f, 0.5f).SetEase(Ease.Linear);
        });
        image.color = new Color(1f, 1f, 1f, 0f);
        // Alpha rises to 0.7 in 0.1s, holds for 0.5s, then fades to 0 by 0.8s, before the path
        // ends.
        var imageColor = image.DOColor(new Color(1f, 1f, 1f, .7f), .1f);
        imageColor.SetEase(Ease.Linear).OnComplete(() =>
        {
            image.DOColor(new Color(1f, 1f, 1f, 0f), .2f).SetEase(Ease.Linear).SetDelay(0.5f);
        });

        image.transform.localPosition = initPos;
        // The integer Range excludes its maximum, so x is 0, 1 or 2 and one path is always chosen.
        int x = UnityEngine.Random.Range(0, 3);
        if (x == 0)
        {
            Endpath = path;
        }
        else if (x == 1)
        {
            Endpath = path2;
        }
        else if (x == 2)
        {
            Endpath = path3;
        }

        for (int i = 0; i < Endpath.Length; i++)
        {
            // Offsets become local positions by adding initPos, which changes the chosen array in
            // place.
            Endpath[i] += initPos;
        }
        var tween = image.transform.DOLocalPath(Endpath, time, PathType.CatmullRom, PathMode.Ignore, 10, null);
        tween.SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
    #endregion
}	
