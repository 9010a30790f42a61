// Stand-in for Unity's engine (Unity is not rebuilt): immediate-mode GUI. Drawn items are recorded in Engine.Gui;
// Button answers Engine.Tap and TextField answers Engine.Type during the next frame's OnGUI.
namespace UnityEngine
{
	public enum TextAnchor { MiddleLeft, MiddleCenter }

	public class GUIStyleState { public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize; font = other.font; alignment = other.alignment; wordWrap = other.wordWrap;
			normal.background = other.normal.background; hover.background = other.hover.background; active.background = other.active.background;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static int depth { get; set; }

		// The first button drawn under the tap takes it, as IMGUI hands the click to the first control.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Gui.Add("Button '" + text + "' at " + position);
			if (Engine.tap == null || !position.Contains(Engine.tap.Value)) return false;
			Engine.tap = null;
			return true;
		}
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Gui.Add("Label '" + text + "' at " + position); }
		public static void DrawTexture(Rect position, Texture image) { Engine.Gui.Add("Texture " + (image ? image.name : "null") + " at " + position); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (Engine.typed != null) text = Engine.typed.Length > maxLength ? Engine.typed.Substring(0, maxLength) : Engine.typed;
			Engine.Gui.Add("TextField '" + text + "' at " + position);
			return text;
		}
		public static void SetNextControlName(string name) { }
	}

	public static class Screen
	{
		public static int width { get { return Engine.screenWidth; } }
		public static int height { get { return Engine.screenHeight; } }
		public static bool fullScreen { get; set; }
	}
}
