// Stand-in helper for the tween plug-ins (LeanTween and iTween): reads and writes the colour of
// whatever on a GameObject shows one (a UI Graphic, a SpriteRenderer, a TextMesh, or another
// Renderer's material), and the small frame-hook bookkeeping both tween loops share.
using System;
using UnityEngine;
using UnityEngine.UI;

internal static class TweenPaint
{
	/// <summary>The colour of the first painted thing on the object, white when there is none.</summary>
	public static Color GetColor(GameObject go)
	{
		if (go == null)
			return Color.white;
		Graphic g = go.GetComponent<Graphic>();
		if (g != null)
			return g.color;
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null)
			return sr.color;
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null)
			return tm.color;
		Renderer r = go.GetComponent<Renderer>();
		if (r != null && r.material != null)
			return r.material.color;
		return Color.white;
	}

	/// <summary>Sets the colour (or only its alpha) of everything painted on the object.</summary>
	public static void SetColor(GameObject go, Color c, bool alphaOnly)
	{
		if (go == null)
			return;
		Graphic g = go.GetComponent<Graphic>();
		if (g != null)
			g.color = Mix(g.color, c, alphaOnly);
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null)
			sr.color = Mix(sr.color, c, alphaOnly);
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null)
			tm.color = Mix(tm.color, c, alphaOnly);
		Renderer r = go.GetComponent<Renderer>();
		if (r != null && !(r is SpriteRenderer) && r.material != null)
			r.material.color = Mix(r.material.color, c, alphaOnly);
	}

	private static Color Mix(Color old, Color c, bool alphaOnly)
	{
		return alphaOnly ? new Color(old.r, old.g, old.b, c.a) : c;
	}

	/// <summary>
	/// Keeps one frame hook registered. Engine.Reset drops every hook, so the hook is put back
	/// whenever a tween is added from outside the hook itself (removing it first, so it is never
	/// registered twice).
	/// </summary>
	public static void EnsureHook(Action hook, bool insideHook)
	{
		if (insideHook)
			return;
		Engine.RemoveFrameHook(hook);
		Engine.AddFrameHook(hook);
	}

	/// <summary>Runs a user callback; an exception is logged as Unity does and the loop goes on.</summary>
	public static void SafeCall(Action a)
	{
		if (a == null)
			return;
		try
		{
			a();
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
		}
	}
}
