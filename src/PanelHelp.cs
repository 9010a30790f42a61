/*
 * Shows a help message by moving a singleton text panel onto the screen, and hides it by moving
 * the panel further down. The isShow flag makes repeated Show or Hide calls do nothing.
 */
using UnityEngine;

public class PanelHelp : Torronor.SingletonGame<PanelHelp> {

	public tk2dTextMesh txtHelp;
	private Transform trans;
	private bool isShow;

	private void Awake() {
		trans = transform;
	}

	public void Show(string message) {
		if (!isShow) {
			txtHelp.text = message;
			trans.localPosition = new Vector3 (0, -2.76f, 10f);

			isShow = true;
		}
	}

	public void Hide() {
		if (isShow) {
			isShow = false;
			trans.localPosition = new Vector3 (0, -10f, 10f);
		}
	}
}
