// Stand-in for Unity's engine (Unity is not rebuilt): Time, yield instructions, Application, Resources, Debug.
using System;
using System.Collections;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, unscaled; // scaled and unscaled simulated seconds
		internal static float frameDelta, unscaledDelta;
		internal static bool inFixed;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal double until;
		internal int lastFrame;
		internal bool done;
		internal Coroutine waiter;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.pendingScene = name; } // loaded at the end of the frame
		/// <summary>
		/// Only logged in this stub; Unity asks the system to open the URL, and Quit below closes
		/// the player.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
		public static void Quit() { Engine.Log("Quit"); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resources.TryGetValue(path, out var o) ? o : null; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			var o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		/// <summary>
		/// Both overloads draw nothing here, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
