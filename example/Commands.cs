// The example's commands, one a line: what a player does to the running scene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Torronor;

public static class Commands
{
	public static void Run(string line)
	{
		string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return;
		string arg = parts.Length > 1 ? parts[1] : "";
		try
		{
			Run(parts[0], arg);
		}
		catch (Exception e)
		{
			// As in the engine, what a button or notification throws is logged and the game goes on.
			Engine.Log("Exception: " + (e.InnerException ?? e).Message);
		}
	}

	static void Run(string command, string arg)
	{
		switch (command)
		{
			case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "key": Engine.Press(Enum.Parse<KeyCode>(arg)); break;
			case "release": Engine.Release(Enum.Parse<KeyCode>(arg)); break;
			case "click": Click(arg); break;
			case "tap":
				float[] xy = arg.Split(' ').Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				Engine.Tap(xy[0], xy[1]);
				break;
			case "type": Engine.Type(arg); break;
			case "notify": OneSignal.Notify(arg); break;
			case "show": Show(); break;
			case "prefs": foreach (var p in Engine.Prefs) Engine.Log("pref " + p.Key + " = " + p.Value); break;
			default: Engine.Log("unknown command: " + command); break;
		}
	}

	/// <summary>
	/// click OBJECT [METHOD]: what a tap on OBJECT reaches. "down"/"up" raise a tk2dButton's or ETCButton's
	/// down or up event, no METHOD raises both; any other METHOD is sent to every component that has it as a
	/// button (see Button). Anything else answers that the object has no such button.
	/// </summary>
	static void Click(string arg)
	{
		string[] parts = arg.Split(' ');
		Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => t.name == parts[0]);
		if (target == null)
		{
			Engine.Log("no active object " + parts[0]);
			return;
		}
		string method = parts.Length > 1 ? parts[1] : null;
		bool found = false;
		if (method == null || method == "down" || method == "up")
		{
			tk2dButton button = target.GetComponent<tk2dButton>();
			ETCButton etcButton = target.GetComponent<ETCButton>();
			found = button != null || etcButton != null;
			if (method == null || method == "down")
			{
				if (button != null && button.ButtonDownEvent != null) button.ButtonDownEvent(button);
				if (etcButton != null) etcButton.onDown.Invoke();
			}
			if (method == null || method == "up")
			{
				if (button != null && button.ButtonUpEvent != null) button.ButtonUpEvent(button);
				if (etcButton != null) etcButton.onUp.Invoke();
			}
		}
		else
		{
			foreach (Component c in target.GetComponents<Component>())
			{
				MethodInfo m = Button(c, method);
				if (m == null) continue;
				found = true;
				m.Invoke(c, null);
			}
		}
		if (!found) Engine.Log(parts[0] + " has no button" + (method == null ? "" : " " + method));
	}

	/// <summary>
	/// The component's method that a tap reaches, or null: NGUI's OnClick message (private or public), the
	/// game's public OnClick... handlers, and the public methods of the example's own input stand-ins
	/// (components whose class is in this assembly, e.g. ScrollSwipe.Next, RenbeDorDialogs.ShareDialog).
	/// </summary>
	static MethodInfo Button(Component c, string method)
	{
		MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m == null) return null;
		if (method == "OnClick") return m;
		if (!m.IsPublic) return null;
		return method.StartsWith("OnClick") || m.DeclaringType.Assembly == typeof(Commands).Assembly ? m : null;
	}

	/// <summary>
	/// False for what the game parks far off screen to hide it (popups at 1500 or 2000, the shop's coin
	/// panel at x -1500): 1000 or beyond on either side.
	/// </summary>
	static bool Shown(Component c)
	{
		for (Transform t = c.transform; t != null; t = t.parent)
			if (Mathf.Abs(t.localPosition.x) >= 1000 || Mathf.Abs(t.localPosition.y) >= 1000) return false;
		return true;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// Prints the screen: labels, text meshes, sprites, textures, what OnGUI drew and the music.
	/// </summary>
	public static void Show()
	{
		Engine.Log("scene " + Engine.CurrentScene);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(Shown)) Engine.Log("label " + Path(l.transform) + ": " + l.text);
		foreach (tk2dTextMesh t in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>().Where(Shown)) Engine.Log("text " + Path(t.transform) + ": " + t.text);
		foreach (UISprite s in UnityEngine.Object.FindObjectsOfType<UISprite>().Where(Shown)) Engine.Log("sprite " + Path(s.transform) + ": " + s.spriteName);
		foreach (tk2dSprite s in UnityEngine.Object.FindObjectsOfType<tk2dSprite>().Where(Shown)) Engine.Log("sprite " + Path(s.transform) + ": " + s.CurrentSpriteName);
		foreach (UITexture t in UnityEngine.Object.FindObjectsOfType<UITexture>().Where(Shown)) Engine.Log("texture " + Path(t.transform) + ": " + (t.mainTexture == null ? "none" : t.mainTexture.name));
		foreach (string g in Engine.Gui) Engine.Log("gui " + g);
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying)) Engine.Log("music " + a.clip.name);
	}
}
