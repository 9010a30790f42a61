/*
 * Hedgehog trap that attacks every timeAttack seconds, beginning timeStart seconds after Start.
 * During an attack the collider turns on and the attack animation plays for half that period; then
 * Idle disables the collider and plays the idle animation. Both animation names are prefixAnim
 * followed by _Attack or _Idle.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TrapHedgehog : TrapBase {
	[Header("Thời gian tấn công")]
	public float timeAttack;
	public string prefixAnim;
	public bool scale;

	private tk2dSpriteAnimator anim;
	private bool isPlay;

	private void Start () {
		anim = GetComponent<tk2dSpriteAnimator> ();
		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
		seq.AppendInterval (timeStart).AppendCallback(() => {
			StartCoroutine("TrapAttack");
		});
		// The trap starts harmless, with its collider off until the first attack.
		Idle ();
	}

	IEnumerator TrapAttack() {
		while (true) {
			yield return new WaitForSeconds (timeAttack);
			Attack ();
		}
	}

	void Attack() {
		if (!isPlay) {
			collider2D.enabled = true;
			anim.Play (prefixAnim + "_Attack");
			if (scale) {
				// Each scale leg lasts 0.02 seconds less than half the period, so growing and
				// shrinking finish before the next attack; with timeAttack 2 each leg takes 0.98
				// seconds.
				itemTrans.DOScale (1.4f, timeAttack / 2 - 0.02f).SetEase (DG.Tweening.Ease.Linear).OnComplete (() => {
					itemTrans.DOScale (1, timeAttack / 2 - 0.02f).SetEase (DG.Tweening.Ease.Linear);
				});
			}
			DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence();
			seq.AppendInterval (timeAttack / 2).AppendCallback(() => {
				Idle();
			});
			// isPlay blocks a new attack until Idle clears it.
			isPlay = true;
		}
	}

	void Idle() {
		collider2D.enabled = false;
		isPlay = false;
		anim.Play (prefixAnim + "_Idle");
	}
}
