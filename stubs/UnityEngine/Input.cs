// Stand-in for Unity's engine (Unity is not rebuilt): Input (keys held and released by Engine.Press/Release),
// KeyCode, and PlayerPrefs as a real int store, kept in Engine.PrefsFile when one is set.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, A = 97, S = 115, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		// -1, 0 or 1 from the arrow keys.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
			return 0;
		}

		// Presses and releases since the last frame count as down/up during this frame only.
		internal static void BeginFrame()
		{
			down.UnionWith(nextDown); up.UnionWith(nextUp);
			nextDown.Clear(); nextUp.Clear();
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; Write(); }
		public static void DeleteKey(string key) { ints.Remove(key); Write(); }
		public static void DeleteAll() { ints.Clear(); Write(); }

		static void Write()
		{
			if (Engine.PrefsFile != null)
				File.WriteAllLines(Engine.PrefsFile, ints.OrderBy(kv => kv.Key, System.StringComparer.Ordinal).Select(kv => kv.Key + "=" + kv.Value));
		}
	}
}
