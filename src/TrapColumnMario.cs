/*
 * After timeStart seconds, moves the column along path, relative to its start position, with a 1
 * second wait before each pass and a timeDelay wait after it. The whole sequence then plays
 * forward and backward forever.
 */
using UnityEngine;
using DG.Tweening;

public class TrapColumnMario : TrapBase {
	public float timeDelay;
	public float speed;
	public Holoville.HOTween.Path.HOPath path;
	public DG.Tweening.Ease easyType;

	private void Start () {
		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
		seq.AppendInterval(timeStart).AppendCallback(() => {
			DG.Tweening.Sequence seq2 = DG.Tweening.DOTween.Sequence();
			// Because the whole sequence yoyos, the waits mirror too: the return trip waits
			// timeDelay first and 1 second at the end.
			seq2.AppendInterval(1).Append(itemTrans.DOPath(path.Points, speed, DG.Tweening.PathType.Linear, DG.Tweening.PathMode.TopDown2D, 10).SetEase(easyType).SetRelative()).AppendInterval(timeDelay).SetLoops(-1, DG.Tweening.LoopType.Yoyo);
		});
	}
}
