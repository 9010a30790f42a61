/*
 * After timeStart seconds, turns the trap to 180 degrees around z and back to 0, forever. Each
 * turn waits timeDelay seconds and then takes timeRotation seconds.
 */
using UnityEngine;
using DG.Tweening;

public class TrapSawRotation : TrapBase {
	[Header("Thời gian bắt đầu xoay bẫy")]
	public float timeDelay;
	public float timeRotation;
	
	private void Start () {
		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
		seq.AppendInterval(timeStart).AppendCallback(() => {
			DG.Tweening.Sequence rotateSeq = DG.Tweening.DOTween.Sequence();
			// Restart loops replay from the beginning; the second turn ends at 0, so each new
			// first turn starts where the last one ended.
			rotateSeq.Append(itemTrans.DORotate(new Vector3(0, 0, 180), timeRotation).SetDelay(timeDelay)).Append(itemTrans.DORotate(new Vector3(0, 0, 0), timeRotation).SetDelay(timeDelay)).SetLoops(-1, DG.Tweening.LoopType.Restart);
		});
	}
}
