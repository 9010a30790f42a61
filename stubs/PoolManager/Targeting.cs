// Stand-in for Target Pro's detection (PathologicalGames.TargetTracker, Targetable), not the real plug-in:
// each frame an enabled tracker finds the active Targetables within range.x of its position plus
// perimeterPositionOffset (distance in x and y) and tells those that came in and those that left.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class Targetable : MonoBehaviour
	{
		public delegate void OnDetectedDelegate(TargetTracker source);
		public delegate void OnNotDetectedDelegate(TargetTracker source);

		internal static readonly List<Targetable> enabledOnes = new List<Targetable>();
		OnDetectedDelegate detected;
		OnNotDetectedDelegate notDetected;

		public void AddOnDetectedDelegate(OnDetectedDelegate del) { detected += del; }
		public void AddOnNotDetectedDelegate(OnNotDetectedDelegate del) { notDetected += del; }

		internal void OnDetected(TargetTracker source) { if (detected != null) detected(source); }
		internal void OnNotDetected(TargetTracker source) { if (notDetected != null) notDetected(source); }

		void OnEnable() { enabledOnes.Add(this); }
		void OnDisable() { enabledOnes.Remove(this); }
	}

	public class TargetTracker : MonoBehaviour
	{
		/// <summary>The detection radius is range.x; zero detects nothing.</summary>
		public Vector3 range;
		public Vector3 perimeterPositionOffset;

		readonly List<Targetable> inRange = new List<Targetable>();

		void Update()
		{
			Vector3 centre = transform.position + perimeterPositionOffset;
			List<Targetable> now = new List<Targetable>();
			foreach (Targetable t in Targetable.enabledOnes)
			{
				if (t == null) continue;
				float dx = t.transform.position.x - centre.x, dy = t.transform.position.y - centre.y;
				if (range.x > 0 && dx * dx + dy * dy <= range.x * range.x) now.Add(t);
			}
			foreach (Targetable t in inRange.ToArray())
			{
				if (now.Contains(t)) continue;
				inRange.Remove(t);
				if (t != null) t.OnNotDetected(this);
			}
			foreach (Targetable t in now)
			{
				if (inRange.Contains(t)) continue;
				inRange.Add(t);
				t.OnDetected(this);
			}
		}

		void OnDisable() { inRange.Clear(); }
	}
}
