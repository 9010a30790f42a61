// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale), not the real plug-in: while
// enabled they move from `from` to `to` over `duration` in unscaled time (they run in a paused game), then
// disable themselves; Play(false)/PlayReverse run back to `from`.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor, direction = 1f;

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		Play(false);
	}

	void Update()
	{
		factor += direction * (duration > 0 ? Time.unscaledDeltaTime / duration : 1f);
		bool done = direction > 0 ? factor >= 1 : factor <= 0;
		if (done) factor = direction > 0 ? 1 : 0;
		Sample(factor);
		if (done) enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * f;
	}
}
