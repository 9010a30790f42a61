/*
 * Platform that falls timeDrop seconds after the player touches it. After timeAppear more seconds
 * it is frozen again and returned to the position it had at Start.
 */
using UnityEngine;
using DG.Tweening;

public class TrapPlatformDrop : TrapBase {
	private Vector3 _currentPos;
	public float timeDrop = 1;
	public float timeAppear = 4;

	void Start () {
		_currentPos = itemTrans.position;
	}

	public override void OnTriggerEnter2D(Collider2D col){
		if (col.CompareTag (Tags.PLAYER)) {
			DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence ();
			seq.AppendInterval (timeDrop).AppendCallback (() => {
				rigid2D.isKinematic = false;
				// With its collider off, the falling platform passes through everything, the
				// player included.
				collider2D.enabled = false;
				rigid2D.gravityScale = 1;
				DG.Tweening.Sequence seq1 = DG.Tweening.DOTween.Sequence ();
				seq1.AppendInterval (timeAppear).AppendCallback (() => {
					rigid2D.isKinematic = true;
					collider2D.enabled = true;
					rigid2D.gravityScale = 0;
					// Clearing the velocity keeps the leftover fall speed from carrying into the
					// restored platform.
					rigid2D.velocity = Vector2.zero;
					itemTrans.position = _currentPos;
				});
				
			});
		}
	}
}
