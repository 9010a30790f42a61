// Stand-in for DOTween's manager, settings and Transform shortcuts (DG.Tweening), not the real library:
// tweens start on the next frame and are advanced by a hidden DontDestroyOnLoad updater's Update.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween>();
		static DOTweenUpdater updater;

		internal static T Add<T>(T t) where T : Tween
		{
			if (updater == null)
			{
				// A destroyed updater (Engine.Reset) leaves tweens of a past run: drop them.
				if ((object)updater != null) active.Clear();
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				updater = go.AddComponent<DOTweenUpdater>();
			}
			active.Add(t);
			return t;
		}

		internal static void Advance(DOTweenUpdater from, float dt, float unscaledDt)
		{
			if (from != (object)updater) return;
			foreach (Tween t in active.ToArray()) t.Update(t.independent ? unscaledDt : dt);
			active.RemoveAll(t => t.killed);
		}

		/// <summary>
		/// Empty body that ignores all three arguments, whereas DOTween's Init applies the
		/// recycling, safe-mode and log settings it is given.
		/// </summary>
		public static void Init(bool? recycleAllByDefault, bool? useSafeMode, object logBehaviour) { }

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		public static int Kill(object target, bool complete = false)
		{
			List<Tween> found = active.FindAll(t => !t.killed && Equals(t.Target, target));
			foreach (Tween t in found) t.Kill(complete);
			return found.Count;
		}

		public static int KillAll(bool complete = false)
		{
			List<Tween> all = new List<Tween>(active);
			if (complete) foreach (Tween t in all) t.Complete();
			all = new List<Tween>(active);
			foreach (Tween t in all) t.killed = true;
			active.Clear();
			return all.Count;
		}
	}

	/// <summary>The hidden object whose Update advances every tween by the scaled (or unscaled) frame time.</summary>
	public class DOTweenUpdater : MonoBehaviour
	{
		void Update() { DOTween.Advance(this, Time.deltaTime, Time.unscaledDeltaTime); }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || t.killed) return;
			if (complete) t.Complete();
			t.killed = true;
		}

		public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }

		public static T Play<T>(this T t) where T : Tween
		{
			if (!t.killed && !t.complete) t.playing = true;
			return t;
		}

		public static bool IsPlaying(this Tween t) { return !t.killed && t.playing; }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		/// <summary>
		/// Both SetEase overloads ignore the ease or curve, so every tween here moves linearly
		/// rather than with DOTween's easing (OutQuad by default).
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { return t; }
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }

		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		public static Tweener OnWaypointChange(this Tweener t, TweenCallback<int> action) { t.onWaypointChange = action; return t; }
		/// <summary>
		/// Ignores lookAhead, so the target is never turned along its path as DOTween's SetLookAt
		/// does.
		/// </summary>
		public static Tweener SetLookAt(this Tweener t, float lookAhead) { return t; }

		public static Sequence Append(this Sequence s, Tween t) { s.Add(t, null); return s; }
		public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Add(null, callback); return s; }
	}

	public static class ShortcutExtensions
	{
		static Tweener To(Transform target, float duration, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 to)
		{
			return DOTween.Add(new Tweener { target = target, duration = duration, getter = getter, setter = setter, to = to });
		}

		/// <summary>
		/// Snapping is ignored in every move shortcut here, whereas DOTween rounds values to whole
		/// numbers when it is true.
		/// </summary>
		public static Tweener DOMove(this Transform t, Vector3 to, float duration, bool snapping = false)
		{
			return To(t, duration, () => t.position, v => t.position = v, to);
		}

		public static Tweener DOMoveY(this Transform t, float to, float duration, bool snapping = false)
		{
			return To(t, duration, () => t.position, v => { Vector3 p = t.position; p.y = v.y; t.position = p; }, new Vector3(0, to, 0));
		}

		public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false)
		{
			return To(t, duration, () => t.localPosition, v => t.localPosition = v, to);
		}

		public static Tweener DOLocalMoveX(this Transform t, float to, float duration, bool snapping = false)
		{
			return To(t, duration, () => t.localPosition, v => { Vector3 p = t.localPosition; p.x = v.x; t.localPosition = p; }, new Vector3(to, 0, 0));
		}

		public static Tweener DOLocalMoveY(this Transform t, float to, float duration, bool snapping = false)
		{
			return To(t, duration, () => t.localPosition, v => { Vector3 p = t.localPosition; p.y = v.y; t.localPosition = p; }, new Vector3(0, to, 0));
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
		{
			Tweener tw = To(t, duration, () => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue);
			tw.kind = Tweener.Kind.Rotation;
			return tw;
		}

		public static Tweener DOScale(this Transform t, float to, float duration)
		{
			return To(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(to, to, to));
		}

		public static Tweener DOScaleY(this Transform t, float to, float duration)
		{
			return To(t, duration, () => t.localScale, v => { Vector3 s = t.localScale; s.y = v.y; t.localScale = s; }, new Vector3(0, to, 0));
		}

		/// <summary>Shakes around the start position, fading out, and ends back on it.</summary>
		public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false)
		{
			// Randomness and snapping are ignored; the offset is one fading sine along the
			// strength vector, not DOTween's random directions.
			Tweener tw = To(t, duration, () => t.position, v => t.position = v, new Vector3(strength, strength, 0));
			tw.kind = Tweener.Kind.Shake;
			tw.vibrato = vibrato;
			return tw;
		}

		public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
		{
			Tweener tw = To(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(strength, strength, strength));
			tw.kind = Tweener.Kind.Shake;
			tw.vibrato = vibrato;
			return tw;
		}

		/// <summary>Moves from the current position through the points at an even speed (straight lines, also for
		/// CatmullRom); with SetRelative the points are offsets from the start.</summary>
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// pathMode, resolution and gizmoColor are ignored.
			Tweener tw = To(t, duration, () => t.position, v => t.position = v, Vector3.zero);
			tw.kind = Tweener.Kind.Path;
			tw.path = (Vector3[])path.Clone();
			return tw;
		}

		public static int DOKill(this Transform t, bool complete = false)
		{
			return DOTween.Kill(t, complete);
		}
	}
}
