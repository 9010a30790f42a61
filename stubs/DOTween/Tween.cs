// Stand-in for DOTween's tweens (DG.Tweening.Tween, Tweener, Sequence), not the real library: a tween waits
// its delay, then plays its loops (Restart or Yoyo, -1 = forever) over Time.deltaTime (unscaled time after
// SetUpdate(true)); easing is linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);

	/// <summary>
	/// Only Linear exists here, while DOTween's Ease has many curves.
	/// </summary>
	public enum Ease { Linear }
	public enum LoopType { Restart, Yoyo }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Full3D, TopDown2D }

	public abstract class Tween
	{
		internal float delay, duration, waited, loopTime;
		internal int loops = 1, doneLoops;
		internal LoopType loopType;
		internal bool relative, playing = true, started, complete, killed, independent;
		internal Sequence parent;
		internal TweenCallback onStart, onStepComplete, onComplete;

		/// <summary>Length of all loops (forever counts as one) without the delay.</summary>
		internal float Span { get { return duration * Math.Max(1, loops); } }

		internal virtual bool TargetGone { get { return false; } }
		internal virtual object Target { get { return null; } }
		internal abstract void Startup();
		/// <summary>Shows position p (0..duration) of one loop.</summary>
		internal abstract void Render(float p, bool callbacks);

		internal static void Fire(TweenCallback cb)
		{
			if (cb == null) return;
			try { cb(); }
			catch (Exception e) { Debug.LogWarning("DOTween: a tween callback failed: " + e); }
		}

		void Begin()
		{
			started = true;
			Startup();
			if (duration <= 0) loops = 1;
			Fire(onStart);
		}

		bool Backward { get { return loopType == LoopType.Yoyo && doneLoops % 2 == 1; } }

		/// <summary>One frame of a top-level tween.</summary>
		internal void Update(float dt)
		{
			if (killed || !playing) return;
			if (TargetGone) { killed = true; return; }
			if (!started)
			{
				waited += dt;
				if (waited < delay) return;
				dt = waited - delay;
				Begin();
			}
			while (!killed && !complete)
			{
				if (loopTime + dt < duration)
				{
					loopTime += dt;
					Render(Backward ? duration - loopTime : loopTime, true);
					return;
				}
				dt -= duration - loopTime;
				Render(Backward ? 0 : duration, true);
				doneLoops++;
				Fire(onStepComplete);
				if (loops >= 0 && doneLoops >= loops) { Finish(); return; }
				loopTime = 0;
				if (loopType == LoopType.Restart) Render(0, false);
			}
		}

		void Finish()
		{
			if (complete) return;
			complete = true;
			playing = false;
			Fire(onComplete);
			killed = true;
		}

		/// <summary>Jumps to the end of the last loop (not for endless ones) and fires OnComplete.</summary>
		internal void Complete()
		{
			if (killed || complete || loops < 0) return;
			if (!started) Begin();
			bool yoyoBack = loopType == LoopType.Yoyo && loops % 2 == 0;
			Render(yoyoBack ? 0 : duration, false);
			Finish();
		}

		/// <summary>A tween inside a sequence, shown at its local time (0..Span).</summary>
		internal void RenderNested(float local)
		{
			if (TargetGone) return;
			if (!started) Begin();
			int loop = duration > 0 ? Math.Min((int)(local / duration), Math.Max(1, loops) - 1) : 0;
			float p = local - loop * duration;
			Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - p : p, true);
			if (local >= Span && !complete) { complete = true; Fire(onComplete); }
		}
	}

	public class Tweener : Tween
	{
		internal enum Kind { Value, Rotation, Path, Shake }
		internal Transform target;
		internal Kind kind;
		internal Func<Vector3> getter;
		internal Action<Vector3> setter;
		internal Vector3 from, to;
		internal Vector3[] path;
		internal float[] lengths;
		internal int vibrato, waypoint = -1;
		internal TweenCallback<int> onWaypointChange;

		internal override bool TargetGone { get { return target == null; } }
		internal override object Target { get { return target; } }

		internal override void Startup()
		{
			from = getter();
			if (kind == Kind.Path)
			{
				Vector3[] points = new Vector3[path.Length + 1];
				points[0] = from;
				for (int i = 0; i < path.Length; i++) points[i + 1] = relative ? from + path[i] : path[i];
				path = points;
				lengths = new float[path.Length];
				for (int i = 1; i < path.Length; i++) lengths[i] = lengths[i - 1] + Distance(path[i - 1], path[i]);
			}
			else if (kind != Kind.Shake)
			{
				if (relative) to = from + to;
				else if (kind == Kind.Rotation) to = new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
			}
		}

		internal override void Render(float p, bool callbacks)
		{
			if (target == null) return;
			// t goes straight into Lerp with no easing curve, unlike DOTween, where the tween's
			// ease shapes it.
			float t = duration > 0 ? Math.Min(1f, Math.Max(0f, p / duration)) : 1f;
			if (kind == Kind.Path) setter(PathPoint(t, callbacks));
			else if (kind == Kind.Shake)
			{
				float wave = t >= 1 ? 0 : (1 - t) * (float)Math.Sin(t * vibrato * 2 * Math.PI);
				setter(from + to * wave);
			}
			else setter(Vector3.Lerp(from, to, t));
		}

		Vector3 PathPoint(float t, bool callbacks)
		{
			float total = lengths[lengths.Length - 1], d = t * total;
			int i = 1;
			while (i < path.Length - 1 && lengths[i] < d) i++;
			if (callbacks && onWaypointChange != null && i - 1 != waypoint)
			{
				waypoint = i - 1;
				try { onWaypointChange(waypoint); }
				catch (Exception e) { Debug.LogWarning("DOTween: a tween callback failed: " + e); }
			}
			if (path.Length < 2 || total <= 0) return path[path.Length - 1];
			float seg = lengths[i] - lengths[i - 1];
			return Vector3.Lerp(path[i - 1], path[i], seg > 0 ? (d - lengths[i - 1]) / seg : 1);
		}

		static float Distance(Vector3 a, Vector3 b)
		{
			float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
			return (float)Math.Sqrt(x * x + y * y + z * z);
		}

		static float DeltaAngle(float a, float b)
		{
			float d = (b - a) % 360f;
			if (d > 180) d -= 360;
			if (d < -180) d += 360;
			return d;
		}
	}

	public class Sequence : Tween
	{
		class Item { public float at; public Tween tween; public TweenCallback callback; }
		readonly List<Item> items = new List<Item>();
		float shown = -1;

		internal void Add(Tween t, TweenCallback cb)
		{
			items.Add(new Item { at = duration, tween = t, callback = cb });
			if (t == null) return;
			t.parent = this;
			DOTween.active.Remove(t);
			duration += t.delay + t.Span;
		}

		internal override void Startup() { }

		internal override void Render(float p, bool callbacks)
		{
			bool forward = p >= shown;
			float lo = Math.Min(p, shown), hi = Math.Max(p, shown);
			for (int k = 0; k < items.Count; k++)
			{
				Item item = items[forward ? k : items.Count - 1 - k];
				if (item.tween == null)
				{
					if (callbacks && forward && item.at > shown && item.at <= p) Fire(item.callback);
					continue;
				}
				Tween t = item.tween;
				float s = item.at + t.delay;
				if (s > hi || s + t.Span < lo || (!forward && !t.started) || (forward && p < s)) continue;
				t.RenderNested(Math.Min(t.Span, Math.Max(0, p - s)));
			}
			shown = p;
			if (!callbacks && p == 0) shown = -1;
		}
	}
}
