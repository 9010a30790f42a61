/*
 * Shows a banner texture with wrapped text at the top centre of the screen. It slides down, stays,
 * slides back up and then removes this component. The caller sets the text and total duration
 * through SetParameters, and the time that Update accumulates drives the position computed in
 * OnGUI.
 */
using UnityEngine;

public class BFNotification : MonoBehaviour
{
	private Texture2D tNotification;
	private float notiW, notiH;
	private float time;
	private string text;
	private float showTime = 2f;
	private float FLOAT_TIME = 0.5f;
	private Font font;

	void Start()
	{
		time = 0f;
		float min = Mathf.Min(Screen.width,Screen.height);
		tNotification = (Texture2D)Resources.Load("RenbeDor/Sprites/InputName/box_name", typeof(Texture2D));
		notiW = min*2f/3f;
		notiH = notiW*tNotification.height/tNotification.width;
		font = (Font)Resources.Load ("RenbeDor/Fonts/TAHOMABD", typeof(Font));

	}

	void OnGUI()
	{
		float y = -notiH;
		if (time < FLOAT_TIME) {
			// Slide-in: with notiH 100 and time 0.25, y = 100*0.25/0.5 - 100 = -50, so the banner
			// is halfway down.
			y = notiH*time/FLOAT_TIME - notiH;
		} else if (time < showTime - FLOAT_TIME) {
			y = 0f;
		} else if (time < showTime) {
			y = notiH*(showTime - time)/FLOAT_TIME - notiH;
		} else {
			Destroy(this);
		}
		Rect rect = new Rect((Screen.width - notiW)/2, y, notiW, notiH);
		GUI.DrawTexture(rect, tNotification);

		GUIStyle style = new GUIStyle(GUI.skin.label);
		style.wordWrap = true;
		style.alignment = TextAnchor.MiddleCenter;
		style.font = font;
		style.fontSize = (int)(18f*notiW/320f);
		GUI.Label(rect, text,style);
	}

	void Update()
	{
		time += Time.deltaTime;
	}

	public void SetParameters(float time, string text) {
		showTime = time;
		this.text = text;
	}


}
