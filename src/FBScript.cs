/*
 * Builds a modal share panel over the game. Start lays out every rectangle from the screen size
 * and loads the textures, then a coroutine captures the screen into tScreenShot. OnGUI draws
 * nothing until that capture exists. After that it shows a fade, the panel, a close button, a
 * message field with placeholder text, a send button and the captured image. Sending with text
 * passes the message and image to RenbeDorFB and removes the component, while close or Escape
 * destroys the image first.
 */
using UnityEngine;
using System.Collections;
using System;
using RenbeDor;

public class FBScript : MonoBehaviour 
{
	private Texture2D tFade;
	private Font font;
	private Rect rectScreenShot;
	private Texture2D tScreenShot;
	private Rect rectBg;
	private Texture2D tBg;
	private Rect rectBgScreenShot;
	private Texture2D tBgScreenShot;
	private Rect rectTextBox;
	private Rect rectBtShare;
	private Texture2D tBtShare;
	private string contentText = string.Empty;
	private string NULL_TEXT = "Type your message here...";
	private Texture2D tClose;
	private Rect rectClose;
	private Texture2D tbBg;

	private bool showBt = true;

	private float screenW, screenH;

	void Start()
	{
		screenW = Screen.width;
		screenH = Screen.height;
		tFade = (Texture2D)Resources.Load("RenbeDor/Sprites/Common/fade",typeof(Texture2D));

		font = (Font)Resources.Load("RenbeDor/Fonts/TAHOMABD",typeof(Font));

		// The borders pad the panel by a thirtieth of each screen side, so on a 960x640 screen the
		// panel starts at x 160-32=128 and is 640+64=704 wide.
		float widthBorder = screenW/30f;
		float heightBorder = screenH/30f;
		rectBg = new Rect(screenW/6f - widthBorder, screenH/9f - heightBorder, 2f*screenW/3f + 2f*widthBorder, screenH*7/9f + 2f*heightBorder);
		tBg = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/bg_help",typeof(Texture2D));

		float widthButton = Mathf.Min(rectBg.width,rectBg.height)/10f;
		// The close button overhangs the panel's top-right corner by a third of its size.
		rectClose = new Rect(rectBg.x + rectBg.width - widthButton*2f/3f, rectBg.y - widthButton/3f, widthButton, widthButton);
		
		rectTextBox = new Rect(screenW/6f, rectBg.y + rectBg.height/50f, screenW*2f/3f - screenW/8f, rectBg.height/8f);

		rectBgScreenShot = new Rect(screenW/6f - 2, screenH*2f/9f - 2, screenW*2f/3f + 4, screenH*2f/3f + 4);
		tBtShare = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/send",typeof(Texture2D));
		tBgScreenShot = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/bg_small_help",typeof(Texture2D));
		rectScreenShot = new Rect(screenW/6f, screenH*2f/9f, screenW*2f/3f, screenH*2f/3f);

		tClose = (Texture2D)Resources.Load("RenbeDor/Sprites/Topup/button_exit",typeof(Texture2D));
		
		// The send button fills the row to the right of the text box. Its width is what remains of
		// the panel after the box, two thirds of the close button and one border.
		rectBtShare = new Rect(rectTextBox.x + rectTextBox.width + rectTextBox.width/40f, rectTextBox.y, rectBg.width - rectTextBox.width - rectClose.width*2f/3f - widthBorder, rectTextBox.height);

		tbBg = (Texture2D)Resources.Load("RenbeDor/Sprites/Facebook/texbox",typeof(Texture2D));

		StartCoroutine(MakeScreenshot());
	}
	void Update()
	{
		if (Input.GetKey(KeyCode.Escape)) {
			Destroy(tScreenShot);
			DestroySelf();
		}
	}
	void OnGUI()
	{
		if (tScreenShot == null) {
			return;
		}
		
		GUIStyle fieldStyle = new GUIStyle(GUI.skin.textField);
		fieldStyle.font = font;
		fieldStyle.fontSize = (int)(16f*rectBg.height/480f);
		GUIStyle bStyle = new GUIStyle(GUI.skin.button);
		bStyle.normal.background = null;
		bStyle.hover.background = null;
		bStyle.font = font;
		
		GUI.depth = 4;
		GUI.DrawTexture(new Rect(0, 0, screenW, screenH), tFade);
		GUI.DrawTexture(rectBg, tBg);
		GUI.DrawTexture(rectClose, tClose);
		if (GUI.Button(rectClose, string.Empty, bStyle)) {
			Destroy(tScreenShot);
			DestroySelf();
		}
	
		GUIStyle bStyle2 = new GUIStyle(GUI.skin.button);
		bStyle2.normal.background = null;
		bStyle2.hover.background = null;
		bStyle2.font = font;
		bStyle2.alignment = TextAnchor.MiddleLeft;
		
		
		GUIStyle labelBoxStyle = new GUIStyle(GUI.skin.label);
		labelBoxStyle.wordWrap = true;
		labelBoxStyle.alignment = TextAnchor.MiddleCenter;
		labelBoxStyle.font = font;
		labelBoxStyle.fontSize = (int)(12f*rectBg.width/320f);
		labelBoxStyle.alignment = TextAnchor.MiddleLeft;
		// The placeholder label is drawn under the text field only while the field is empty.
		if (contentText.Length <= 0) {
			GUI.SetNextControlName("label");	
			GUI.Label(rectTextBox, NULL_TEXT, labelBoxStyle);
		}
		
		GUI.SetNextControlName("text");
		contentText = GUI.TextField(rectTextBox, contentText, 1000, fieldStyle);

		DrawTexture(rectBtShare, tBtShare);
		if (GUI.Button(rectBtShare, "", bStyle)) {
			if (contentText.Length <= 0) {
				GUI.SetNextControlName("label");
				// Sending with an empty field only changes the placeholder wording, and nothing is
				// shared.
				NULL_TEXT = "Please type something...";
			} else {
				RenbeDorFB.Instance.ShareScreenShot(contentText, tScreenShot);
				DestroySelf();
			}
		}
		
		GUI.DrawTexture(rectBgScreenShot, tBgScreenShot);
		GUI.DrawTexture(rectScreenShot, tScreenShot);
		
		GUIStyle labelBStyle = new GUIStyle(GUI.skin.button);
		labelBStyle.normal.background = null;
		labelBStyle.hover.background = null;
		labelBStyle.active.background = null;
		// A full-screen button with no background and no action, drawn last so it covers the
		// screen behind the panel.
		if (GUI.Button(new Rect(0, 0, screenW, screenH), "", labelBStyle)) {
		}
	}

	private void DrawTexture(Rect rect, Texture2D texture) {
		// Fits the texture inside rect, keeping its aspect ratio, and centres it. Here height
		// holds the drawn width and width the drawn height, so a 200x100 texture in a 100x100 rect
		// is drawn 100x50 and offset 25 down.
		float height = rect.height * texture.width / texture.height;
		float width;
		if (height > rect.width) {
			height = rect.width;
			width = height * texture.height/texture.width;
		} else {
			width = rect.height;
			height = width * texture.width/texture.height;
		}
		GUI.DrawTexture (new Rect (rect.x + (rect.width - height)/2f, rect.y + (rect.height - width)/2f, height, width), texture);
	}

	public IEnumerator MakeScreenshot()
	{

		// Waits for the end of the frame so the frame is fully rendered before ReadPixels copies
		// it from the screen.
		yield return new WaitForEndOfFrame();
		
		Screen.fullScreen = true;
		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f,0f,width,height),0,0);
		tex.Apply();
		this.tScreenShot = tex;


	}

	private void DestroySelf() {
		// Removes the FBScript component found on RenbeDorMain's GameObject.
		Destroy(RenbeDorMain.Instance.gameObject.GetComponent<FBScript>());
	}
}
