/*
 * Platform that sinks 0.5 units every 0.2 seconds while the player stays on it and stops once the
 * player leaves.
 */
using UnityEngine;
using DG.Tweening;

public class TrapPlatform : TrapBase {
	private bool isDown;

	public override void OnTriggerEnter2D(Collider2D col){
		if (col.CompareTag (Tags.PLAYER)) {
			isDown = true;
			MoveTrap ();
		}
	}

	public override void OnTriggerExit2D(Collider2D col){
		if (col.CompareTag (Tags.PLAYER)) {
			isDown = false;
		}
	}

	void MoveTrap() {
		// Each step schedules the next one, so the chain ends at the first step after isDown is
		// cleared.
		if (!isDown) {
			return;
		}
		itemTrans.DOMoveY (itemTrans.position.y - 0.5f, 0.2f).OnComplete (() => {
			MoveTrap();
		});
	}
}
