/*
 * Bridge segment that falls once the player has stayed on it for timeDrop seconds; leaving earlier
 * cancels the pending fall. A falling segment also drops each child segment, and each segment is
 * destroyed half a second after it falls.
 */
using UnityEngine;
using DG.Tweening;

public class TrapBridge : TrapBase {
	[Header("Thời gian cầu rơi khi va chạm")]
	public float timeDrop;
	private bool isDrop;
	private DG.Tweening.Sequence seq;

	private void Start () {
		// Copies this delay to each child, so every child must carry a TrapBridge or GetComponent
		// returns null here.
		foreach (Transform child in itemTrans) {
			child.GetComponent<TrapBridge> ().timeDrop = timeDrop;
		}
	}

	public override void OnTriggerEnter2D(Collider2D col){
		// Nếu đối tượng va chạm có tag là player
		if(col.CompareTag(Tags.PLAYER) && !isDrop){ 
			seq = DG.Tweening.DOTween.Sequence ();
			seq.AppendInterval (timeDrop).AppendCallback(() => {
				Drop();
			});
		}
	}

	public override void OnTriggerExit2D(Collider2D col){
		// Nếu đối tượng va chạm có tag là player
		if(col.CompareTag(Tags.PLAYER) && !isDrop){
			// Killing the pending sequence means the timeDrop delay starts again from zero on the
			// next entry.
			DG.Tweening.TweenExtensions.Kill (seq);
		}
	}

	private void Drop() {
		// Guards against a second drop, since a segment can be reached both from its parent and
		// from its own timer.
		if (isDrop) {
			return;
		}
		isDrop = true;
		// Turns the segment into a solid body that falls under gravity and spins.
		rigid2D.gravityScale = 1;
		rigid2D.isKinematic = false;
		rigid2D.AddTorque (15f);
		collider2D.isTrigger = false;

		foreach (Transform child in itemTrans) {
			child.GetComponent<TrapBridge> ().Drop();
		}

		DG.Tweening.Sequence seq = DG.Tweening.DOTween.Sequence ();
		seq.AppendInterval (0.5f).AppendCallback(() => {
			Destroy(gameObject);
		});
	}
}
