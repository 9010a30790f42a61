/*
 * Column trap whose type, applied after timeStart seconds, selects one motion: the saw moves along
 * eyePath, the whole body moves along bodyPath, or the body swings between +angle and -angle.
 * These paths use CatmullRom, so the motion curves smoothly through the points instead of
 * following straight segments.
 */
using UnityEngine;
using DG.Tweening;

public class TrapColumnEye : TrapBase {
	public TrapEyeType type;
	[Header("Tốc độ di chuyển của traps")]
	public float speed;
	[Header("Góc quay của dây")]
	public float angle;
	public AnimationCurve curve;
	public Holoville.HOTween.Path.HOPath eyePath;
	public Holoville.HOTween.Path.HOPath bodyPath;
	public Transform saw;
	[Space(8)]
	public DG.Tweening.Ease easyType = DG.Tweening.Ease.Linear;

	private void Start () {
		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
		seq.AppendInterval(timeStart).AppendCallback(() => {
			if (type == TrapEyeType.EyeMove) {
				saw.DOPath(eyePath.Points, speed, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.TopDown2D, 10).SetEase(easyType).SetRelative().SetLoops(-1, DG.Tweening.LoopType.Yoyo);
			} else if(type == TrapEyeType.Move) {
				// The path is relative to the start position and plays forward and backward
				// forever, each pass taking speed seconds.
				itemTrans.DOPath(bodyPath.Points, speed, DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.TopDown2D, 10).SetEase(easyType).SetRelative().SetLoops(-1, DG.Tweening.LoopType.Yoyo);
			} else if(type == TrapEyeType.RotateRopeMove) {
				DG.Tweening.Sequence rotateSeq = DG.Tweening.DOTween.Sequence();
				itemTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
				RotateAngle();
			}
		});
	}

	/// <summary>
	/// Pendulum swing: each half swing lasts speed seconds and starts the next one through
	/// OnComplete, which keeps it going indefinitely.
	/// </summary>
	private void RotateAngle() {
		itemTrans.DORotate(new Vector3(0, 0, -angle), speed).OnComplete(() => {
			itemTrans.DORotate(new Vector3(0, 0, angle), speed).OnComplete(() => {
				RotateAngle();
			}).SetEase(curve);
		}).SetEase(curve);
	}
}
