/*
 * Trigger zone that shows its message on the shared help panel while the player is inside and
 * hides the panel when the player leaves.
 */
using UnityEngine;

public class TableHelp : MonoBase {
	public string message;

	public override void OnTriggerEnter2D(Collider2D col){
		if (col.CompareTag (Tags.PLAYER)) {
			PanelHelp.Instance.Show (message);
		}
	}

	public override void OnTriggerExit2D(Collider2D col){
		if (col.CompareTag (Tags.PLAYER)) {
			PanelHelp.Instance.Hide ();
		}
	}
}
