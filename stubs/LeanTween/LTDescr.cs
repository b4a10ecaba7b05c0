// Stand-in for LeanTween's LTDescr (global namespace): one running tween. It reads its start value
// when its delay is over (unless setFrom gave one), eases from there to the target over its time on
// the frame loop, loops as asked (clamp restarts, ping-pong goes back and forth; a count ends it,
// none or -1 keeps it going until cancelled) and calls its onComplete at the end.
using System;
using UnityEngine;

public class LTDescr
{
	internal GameObject target;
	internal Func<Vector3> getter;
	internal Action<Vector3> setter;
	internal Vector3[] path;
	internal Vector3 from;
	internal Vector3 to;
	internal bool hasFrom;
	internal bool started;
	internal bool done;
	internal float time;
	internal float delay;
	internal float elapsed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;
	internal bool orientToPath;

	// 0: play once, 1: clamp (restart), 2: ping-pong
	internal int loopType;
	// plays (clamp) or there-and-back trips (ping-pong); 0 or less: forever
	internal int loopCount;
	internal int loopsDone;
	internal bool backwards;

	internal LTDescr(GameObject target, float time, Func<Vector3> getter, Action<Vector3> setter, Vector3 to)
	{
		this.target = target;
		this.time = time;
		this.getter = getter;
		this.setter = setter;
		this.to = to;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setFrom(Vector3 from)
	{
		this.from = from;
		hasFrom = true;
		if (started)
			Apply(Progress());
		return this;
	}

	public LTDescr setFrom(float from)
	{
		return setFrom(new Vector3(from, 0f, 0f));
	}

	public LTDescr setLoopClamp()
	{
		loopType = 1;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		loopType = 2;
		return this;
	}

	public LTDescr setLoopPingPong(int loops)
	{
		loopType = 2;
		loopCount = loops;
		return this;
	}

	public LTDescr setRepeat(int repeat)
	{
		loopCount = repeat;
		if (loopType == 0)
			loopType = 1;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOrientToPath(bool doesOrient)
	{
		orientToPath = doesOrient;
		return this;
	}

	private float Progress()
	{
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		return backwards ? 1f - t : t;
	}

	/// <summary>Moves the tween on by dt seconds; returns false when it is over.</summary>
	internal bool Step(float dt)
	{
		if (done)
			return false;
		if (target == null)
		{
			done = true;
			return false;
		}
		if (!started)
		{
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f)
					return true;
				dt = -delay;
			}
			started = true;
			if (!hasFrom && path == null)
				from = getter();
		}
		elapsed += dt;
		while (time > 0f && elapsed >= time && !done)
		{
			if (loopType == 0)
				done = true;
			else if (loopType == 1)
			{
				loopsDone++;
				if (loopCount > 0 && loopsDone >= loopCount)
					done = true;
				else
					elapsed -= time;
			}
			else
			{
				if (backwards)
					loopsDone++;
				if (loopCount > 0 && loopsDone >= loopCount)
					done = true;
				else
				{
					backwards = !backwards;
					elapsed -= time;
				}
			}
		}
		if (time <= 0f)
			done = true;
		if (done)
		{
			elapsed = time;
			Apply(Progress());
			TweenPaint.SafeCall(onComplete);
			return false;
		}
		Apply(Progress());
		return true;
	}

	private void Apply(float t)
	{
		if (target == null)
			return;
		if (ease == LeanTweenType.punch)
		{
			// a punch swings out by "to" and comes back to where it started
			setter(from + to * TweenEase.Punch(t));
			return;
		}
		float e = TweenEase.Eval(ease.ToString(), t);
		if (path != null)
			setter(PathPoint(e));
		else
			setter(from + (to - from) * e);
	}

	/// <summary>
	/// A point along the path: groups of four points (start, end handle, start handle, end), each
	/// a cubic Bezier curve, the groups run one after the other.
	/// </summary>
	private Vector3 PathPoint(float t)
	{
		int segments = path.Length / 4;
		if (segments == 0)
			return path.Length > 0 ? path[path.Length - 1] : getter();
		float s = Mathf.Clamp01(t) * segments;
		int i = Math.Min((int)s, segments - 1);
		float u = s - i;
		Vector3 p0 = path[i * 4], h1 = path[i * 4 + 2], h2 = path[i * 4 + 1], p1 = path[i * 4 + 3];
		float v = 1f - u;
		return p0 * (v * v * v) + h1 * (3f * v * v * u) + h2 * (3f * v * u * u) + p1 * (u * u * u);
	}
}
