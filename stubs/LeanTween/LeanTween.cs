// Stand-in for LeanTween (global namespace): the tween calls the scripts make. Every tween runs on
// the engine's frame loop through one frame hook (Engine.AddFrameHook), over Time.deltaTime, and
// sets its target's position, local position, scale, rotation, colour or alpha, or calls back with
// a value. A tween whose object is destroyed ends without its onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween
{
	private static readonly List<LTDescr> tweens = new List<LTDescr>();
	private static readonly Action hook = Update;
	private static bool inHook;

	static LeanTween()
	{
		// Engine.Reset destroys every object: their tweens go with them
		Engine.OnReset += () => tweens.Clear();
	}

	private static void Update()
	{
		inHook = true;
		try
		{
			float dt = Time.deltaTime;
			// tweens added by an onComplete start on the next frame
			LTDescr[] now = tweens.ToArray();
			foreach (LTDescr d in now)
			{
				if (!d.done && !d.Step(dt))
					d.done = true;
			}
			tweens.RemoveAll(d => d.done);
		}
		finally
		{
			inHook = false;
		}
	}

	private static LTDescr Push(LTDescr d)
	{
		if (!inHook)
			tweens.RemoveAll(t => t.done || t.target == null);
		tweens.Add(d);
		TweenPaint.EnsureHook(hook, inHook);
		return d;
	}

	private static LTDescr Tween(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
	{
		return Push(new LTDescr(go, time, get, set, to));
	}

	// ---- position ----

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, () => t.position, v => t.position = v, to);
	}

	public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
	{
		return Tween(rectTrans.gameObject, time, () => rectTrans.anchoredPosition3D, v => rectTrans.anchoredPosition3D = v, to);
	}

	public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
	{
		Transform t = gameObject.transform;
		LTDescr d = new LTDescr(gameObject, time, () => t.position, v => t.position = v, to.Length > 0 ? to[to.Length - 1] : t.position);
		d.path = to;
		return Push(d);
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, () => new Vector3(t.localPosition.x, 0f, 0f),
			v => { Vector3 p = t.localPosition; p.x = v.x; t.localPosition = p; }, new Vector3(to, 0f, 0f));
	}

	// ---- rotation ----

	/// <summary>Turns a UI element by the given degrees about its z axis.</summary>
	public static LTDescr rotate(RectTransform rectTrans, float to, float time)
	{
		Vector3 start = Vector3.zero;
		LTDescr d = null;
		d = Tween(rectTrans.gameObject, time,
			() => { start = rectTrans.localRotation.eulerAngles; return Vector3.zero; },
			v => rectTrans.localRotation = Quaternion.Euler(start.x, start.y, start.z + v.x),
			new Vector3(to, 0f, 0f));
		return d;
	}

	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v), to);
	}

	// ---- scale ----

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, () => t.localScale, v => t.localScale = v, to);
	}

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
	{
		return scale(rectTrans.gameObject, to, time);
	}

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, () => new Vector3(t.localScale.x, 0f, 0f),
			v => { Vector3 s = t.localScale; s.x = v.x; t.localScale = s; }, new Vector3(to, 0f, 0f));
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, () => new Vector3(t.localScale.y, 0f, 0f),
			v => { Vector3 s = t.localScale; s.y = v.x; t.localScale = s; }, new Vector3(to, 0f, 0f));
	}

	// ---- colour and alpha ----

	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		return Tween(gameObject, time, () => new Vector3(TweenPaint.GetColor(gameObject).a, 0f, 0f),
			v => TweenPaint.SetColor(gameObject, new Color(0f, 0f, 0f, v.x), true), new Vector3(to, 0f, 0f));
	}

	public static LTDescr alpha(RectTransform rectTrans, float to, float time)
	{
		return alpha(rectTrans.gameObject, to, time);
	}

	/// <summary>Fades the UI Text on the element.</summary>
	public static LTDescr textAlpha(RectTransform rectTrans, float to, float time)
	{
		GameObject go = rectTrans.gameObject;
		return Tween(go, time,
			() => { Text tx = go.GetComponent<Text>(); return new Vector3(tx != null ? tx.color.a : 1f, 0f, 0f); },
			v => { Text tx = go.GetComponent<Text>(); if (tx != null) { Color c = tx.color; c.a = v.x; tx.color = c; } },
			new Vector3(to, 0f, 0f));
	}

	public static LTDescr color(GameObject gameObject, Color to, float time)
	{
		// the colour travels as (r, g, b) in the vector and alpha on the side
		Color start = Color.white;
		Color target = to;
		return Tween(gameObject, time,
			() => { start = TweenPaint.GetColor(gameObject); return Vector3.zero; },
			v => TweenPaint.SetColor(gameObject, Color.Lerp(start, target, v.x), false),
			new Vector3(1f, 0f, 0f));
	}

	public static LTDescr color(RectTransform rectTrans, Color to, float time)
	{
		return color(rectTrans.gameObject, to, time);
	}

	// ---- plain values ----

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		LTDescr d = new LTDescr(gameObject, time, () => new Vector3(from, 0f, 0f), v => callOnUpdate(v.x), new Vector3(to, 0f, 0f));
		d.setFrom(from);
		return Push(d);
	}

	// ---- control ----

	public static bool isTweening(GameObject gameObject)
	{
		if (gameObject == null)
			return false;
		foreach (LTDescr d in tweens)
		{
			if (!d.done && ReferenceEquals(d.target, gameObject))
				return true;
		}
		return false;
	}

	/// <summary>Stops every tween of the object where it stands, without calling onComplete.</summary>
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr d in tweens)
		{
			if (ReferenceEquals(d.target, gameObject))
				d.done = true;
		}
		if (!inHook)
			tweens.RemoveAll(d => d.done);
	}
}
