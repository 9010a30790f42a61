/*
 * When IsMove is set, waits timeStart and then moves the spikes along the HOPath points. The path
 * is a Catmull-Rom curve relative to the spikes' current position, and speed is the duration of
 * one pass. The movement yoyos back and forth forever.
 */
using DG.Tweening;
using Holoville.HOTween.Path;
using UnityEngine;

public class TrapSpikes : TrapBase
{
    [Header("Cấu hình Spikes")]
    public bool IsMove;
    public float speed;
    public float timeDelay;
    public HOPath path;

    public Ease easyType = Ease.Linear;

    private void Start()
    {
        if (IsMove)
        {
            DOTween.Sequence().AppendInterval(timeStart).AppendCallback(delegate
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(itemTrans.DOPath(path.Points, speed, PathType.CatmullRom, PathMode.TopDown2D)
                                            .SetRelative().SetEase(easyType).SetDelay(timeDelay)).SetLoops(-1, LoopType.Yoyo);
                });
        }
    }
}
