/*
 * Big saw with two modes. UpDown moves the saw back and forth along path after timeStart seconds
 * with linear easing and keeps the blade still. Rotate only spins the blade at rotateSpeed.
 */
using UnityEngine;
using DG.Tweening;

public class TrapColumnSawBig : TrapBase {
	public enum TrapBigType
	{
		UpDown,
		Rotate
	}
	public TrapBigType type;
	[Header("Thời gian di chuyển của bẫy")]
	public float speed;
	[Header("Tốc độ quay của lưỡi cưa")]
	public float rotateSpeed;

	public bool rotateReverse;
	[Space(5)]

	public Transform saw;
	public Holoville.HOTween.Path.HOPath path;
	public Rotate rotate;

	private void Start () {
		if (type == TrapBigType.UpDown) {
			DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence ();
			seq.AppendInterval (timeStart).AppendCallback (() => {
				saw.DOPath (path.Points, speed, DG.Tweening.PathType.Linear, DG.Tweening.PathMode.TopDown2D, 10).SetEase (DG.Tweening.Ease.Linear).SetRelative ().SetLoops (-1, DG.Tweening.LoopType.Yoyo);
			});

			// A speed of zero pauses the Rotate coroutine, since Rotate only turns for positive
			// speeds.
			rotate.UpdateSpeed (0);
		} else {
			// A negative rotateSpeed also leaves the blade still, because Rotate ignores speeds at
			// or below zero.
			rotate.UpdateSpeed (rotateSpeed);
		}
	}
}
