/*
 * Club trap that waits timeStart seconds and then either follows bodyPath back and forth forever
 * or swings like a pendulum between +angle and -angle degrees around z. Here speed is the duration
 * in seconds of one pass or one swing, not a rate.
 */
using UnityEngine;
using DG.Tweening;

public class TrapClubBig : TrapBase {
	public TrapClubType type;
	[Header("Tốc độ di chuyển của traps")]
	public float speed;
	[Header("Góc quay của dây")]
	public float angle;
	public AnimationCurve curve;
	public Holoville.HOTween.Path.HOPath bodyPath;
	private static DG.Tweening.TweenCallback<int> asb;
	[Space(8)]
	public DG.Tweening.Ease easyType = DG.Tweening.Ease.Linear;
	
	private void Start () {
		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
		seq.AppendInterval(timeStart).AppendCallback(() => {
			if(type == TrapClubType.Move) {
				// SetRelative treats the path points as offsets from the current position, and -1
				// Yoyo loops play the path forward and then backward without end.
				itemTrans.DOPath(bodyPath.Points, speed, DG.Tweening.PathType.Linear, DG.Tweening.PathMode.TopDown2D, 10).SetEase(easyType).SetRelative().SetLoops(-1, DG.Tweening.LoopType.Yoyo)
				.OnWaypointChange((int point) => {
					
				});
			} else if(type == TrapClubType.RotateRopeMove) {
				DG.Tweening.Sequence rotateSeq = DG.Tweening.DOTween.Sequence();
				itemTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
				RotateAngle();
			}
		});
	}

	/// <summary>
	/// Each swing starts the next one from its completion callback, so the pendulum runs until its
	/// tweens are killed; with angle 30 it alternates between -30 and 30 degrees.
	/// </summary>
	private void RotateAngle() {
		itemTrans.DORotate(new Vector3(0, 0, -angle), speed).OnComplete(() => {
			itemTrans.DORotate(new Vector3(0, 0, angle), speed).OnComplete(() => {
				RotateAngle();
			}).SetEase(curve);
		}).SetEase(curve);
	}
}
