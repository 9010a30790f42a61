/*
 * Column saw: after timeStart seconds the saw moves back and forth along path, relative to its
 * start, while the Rotate component spins at rotateSpeed from the first frame.
 */
using UnityEngine;
using DG.Tweening;

public class TrapColumnSaw : TrapBase {
	[Header("Thời gian di chuyển của bẫy")]
	public float speed;
	public Holoville.HOTween.Path.HOPath path;
	public Transform saw;
	public Rotate rotate;
	[Header("Tốc độ quay của lưỡi cưa")]
	public float rotateSpeed = 3.0f;
	[Space(8)]
	public DG.Tweening.Ease easyType = DG.Tweening.Ease.Linear;

	private void Start () {
		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
		seq.AppendInterval(timeStart).AppendCallback(() => {
			saw.DOPath(path.Points, speed, DG.Tweening.PathType.Linear, DG.Tweening.PathMode.TopDown2D, 10).SetEase(easyType).SetRelative().SetLoops(-1, DG.Tweening.LoopType.Yoyo);
		});

		// This call sits outside the delayed callback, so the spinning does not wait for
		// timeStart.
		rotate.UpdateSpeed(rotateSpeed);
	}
}
