/*
 * Saw whose Rotate component spins at rotateSpeed from Start, and which moves back and forth along
 * path, relative to its start, after timeStart seconds.
 */
using UnityEngine;
using DG.Tweening;

public class TrapSaw : TrapBase {
	[Header("Thời gian di chuyển của bẫy")]
	public float speed;
	public Holoville.HOTween.Path.HOPath path;
	public Rotate rotate;
	[Header("Tốc độ quay của lưỡi cưa")]
	public float rotateSpeed = 3.0f;
	[Space(8)]
	public DG.Tweening.Ease easyType = DG.Tweening.Ease.Linear;
		
	private void Start () {
		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
		seq.AppendInterval(timeStart).AppendCallback(() => {
			// A speed of zero or less keeps the saw in place while it still spins.
			if(speed > 0){
				itemTrans.DOPath(path.Points, speed, DG.Tweening.PathType.Linear, DG.Tweening.PathMode.TopDown2D, 10).SetEase(easyType).SetRelative().SetLoops(-1, DG.Tweening.LoopType.Yoyo);
			}
		});

		rotate.UpdateSpeed(rotateSpeed);
	}
}
