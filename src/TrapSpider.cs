/*
 * Runs a spider trap with two modes. After timeStart, the Action type starts its loop at once. The
 * DetectMove type instead runs a line cast every 0.1 s and starts the loop on the first hit. The
 * loop yoyo-scales the rope and moves the spider in step, repeating forever.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System;

public class TrapSpider : TrapBase
{
    public SpiderType type;
    [Header("Tốc độ của nhện và khoảng cách nhện di chuyển")]
    public float speed;
    public float scaleRope;
    public float timeDelay;
    [Header("Điểm phát hiện của nhện")]
    public Transform begin;
    public Transform end;
    public LayerMask layerMask;
    public Transform rope;
    public Transform spider;

    [Header("Other")]
    public Ease easyType = Ease.Linear;
    private Tweener ropeTween;
    private Tweener spiderTween;

    void Start()
    {
        // Any other SpiderType does nothing here.
        if (type == SpiderType.Action)
        {
            DOTween.Sequence().AppendInterval(timeStart).AppendCallback(delegate
            {
                Move();
            });
        }
        else if (type == SpiderType.DetectMove)
        {
            DOTween.Sequence().AppendInterval(timeStart).AppendCallback(delegate
            {
                StartCoroutine("CastStart");
            });
        }
    }

    void Move()
    {
        // Stops any tweens targeting the rope and spider before the new loops are built.
        DOTween.Kill(rope);
        DOTween.Kill(spider);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(rope.DOScaleY(scaleRope, speed).SetDelay(timeDelay / 2).SetEase(easyType)).SetLoops(-1, LoopType.Yoyo);

        Sequence sequences = DOTween.Sequence();
        // The spider's target y is its current y times scaleRope. With y = -1 and scaleRope = 3 it
        // yoyos between -1 and -3.
        sequences.Append(spider.transform.DOLocalMoveY(scaleRope * spider.transform.localPosition.y, speed).SetDelay(timeDelay / 2).SetEase(easyType)).SetLoops(-1, LoopType.Yoyo);
    }

    IEnumerator CastStart()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            bool cast = Physics2D.Linecast(begin.position, end.position, layerMask);
            if (cast) Action();
        }
    }

    void Action()
    {
        Move();
        // Stopping the coroutine by name ends the polling, so detection triggers the loop only
        // once.
        StopCoroutine("CastStart");
    }
}
