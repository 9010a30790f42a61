// Stand-in for the Spine runtime (SkeletonAnimation, Spine.AnimationState, Spine.Skeleton), not the real
// library: no skeleton is drawn; every animation lasts AnimationState.Duration seconds of scaled time, fires
// Complete at its end (and at each loop's end), and then hands its track to an animation queued by AddAnimation.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity { }

namespace Spine
{
	public class AnimationStateData
	{
		public void SetMix(string fromName, string toName, float duration) { }
	}

	public class Skeleton
	{
		public bool flipX, flipY;
		public Color color = Color.white;

		public void SetColor(Color color) { this.color = color; }
	}

	public class AnimationState
	{
		public const float Duration = 0.5f;

		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
		public event CompleteDelegate Complete;

		public AnimationStateData Data = new AnimationStateData();

		class Entry { public string name; public bool loop; public float time, delay; public int loops; public Entry next; }
		readonly SortedDictionary<int, Entry> tracks = new SortedDictionary<int, Entry>();

		/// <summary>The animation now on a track, or null.</summary>
		internal string Current(int trackIndex)
		{
			Entry e;
			return tracks.TryGetValue(trackIndex, out e) ? e.name : null;
		}

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			tracks[trackIndex] = new Entry { name = animationName, loop = loop };
		}

		/// <summary>Queued after the track's last animation: it starts delay seconds after that one started
		/// (delay 0 or less: at its end, plus delay).</summary>
		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			Entry added = new Entry { name = animationName, loop = loop, delay = delay <= 0 ? Duration + delay : delay };
			Entry last;
			if (!tracks.TryGetValue(trackIndex, out last)) { tracks[trackIndex] = added; return; }
			while (last.next != null) last = last.next;
			last.next = added;
		}

		public void Update(float delta)
		{
			foreach (int track in new List<int>(tracks.Keys))
			{
				Entry e = tracks[track];
				e.time += delta;
				// Complete fires each time the animation passes an end (once if it does not loop).
				while (e.time >= Duration * (e.loops + 1) && (e.loop || e.loops == 0))
				{
					e.loops++;
					if (Complete != null) Complete(this, track, e.loops);
					if (!tracks.ContainsKey(track) || tracks[track] != e) break;
				}
				if (e.next != null && e.time >= e.next.delay && tracks.ContainsKey(track) && tracks[track] == e)
				{
					e.next.time = e.time - e.next.delay;
					tracks[track] = e.next;
				}
			}
		}
	}
}

/// <summary>The Spine animation component: AnimationName sets track 0 (looping when `loop`), Update advances
/// the state by the scaled frame time.</summary>
public class SkeletonAnimation : MonoBehaviour
{
	public bool loop;
	public Spine.AnimationState state = new Spine.AnimationState();
	public Spine.Skeleton skeleton = new Spine.Skeleton();
	[SerializeField] string _animationName;

	public string AnimationName
	{
		get { return state.Current(0); }
		set
		{
			if (value == AnimationName) return;
			_animationName = value;
			state.SetAnimation(0, value, loop);
		}
	}

	/// <summary>A copy (Instantiate) starts the animation its original was given.</summary>
	void Awake()
	{
		if (!string.IsNullOrEmpty(_animationName) && state.Current(0) == null) state.SetAnimation(0, _animationName, loop);
	}

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}
