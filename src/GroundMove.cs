/*
 * Moves the platform back and forth forever between its start x and start x plus distance, taking
 * time seconds each way. It also tags its ground child MoveGround.
 */
using DG.Tweening;
using UnityEngine;

public class GroundMove : MonoBehaviour
{
    [Header("移动距离: ")]
    [SerializeField] public float distance = 150;

    [Header("移动时间: ")]
    [SerializeField] public float time = 3;

    private float iniPos;

    void Start()
    {
        iniPos = transform.localPosition.x;
        transform.Find("ground").tag = "MoveGround";
        SpringAni();
    }

    /// <summary>
    /// 弹力动画(往右移动)
    /// </summary>
    private void SpringAni()
    {
        transform.DOLocalMoveX(iniPos + distance, time).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }
}
