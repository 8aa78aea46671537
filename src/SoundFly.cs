/*
 * Fades an image out while moving it along a smooth curve of serialized offsets from its starting
 * position, then destroys its object. Awake caches the Image so that Start can run both tweens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SoundFly : MonoBehaviour
{
    private Image image;
    private Vector3 initPos;

    [SerializeField]
    private Vector3[] path;
    [SerializeField]
    private float time = 1f;
    #region Unity lifecycle
    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        initPos = image.transform.localPosition;
        var imageColor = image.DOColor(new Color(1f, 1f, 1f, 0f), .5f);
        imageColor.SetEase(Ease.Linear);
        // With time = 1, the fade waits 0.5s and runs 0.5s, so the object is destroyed at 1s while
        // the 1.5s path is still under way.
        imageColor.SetDelay(time-.5f).OnComplete(() =>
        {
            Destroy(gameObject);
        });

        image.transform.localPosition = initPos;
        for (int i = 0; i < path.Length; i++)
        {
            // Adds the start position in place, turning the instance's offsets into local
            // positions.
            path[i] += initPos;
        }
        var tween = image.transform.DOLocalPath(path, time + .5f,PathType.CatmullRom,PathMode.Ignore,10,null);
        tween.SetEase(Ease.Linear);
    }
    #endregion
}	
