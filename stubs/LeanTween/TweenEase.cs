// Stand-in helper for the tween plug-ins (LeanTween and iTween): the easing curves, by name
// (easeInQuad, easeOutCubic, ...), as the usual polynomial, sine, exponential, back, bounce and
// elastic formulas. "punch" is a damped swing that starts and ends at 0.
using System;

internal static class TweenEase
{
	/// <summary>Eases t (0..1) with the named curve; an unknown name is linear.</summary>
	public static float Eval(string name, float t)
	{
		switch (name)
		{
			case "easeInQuad": return t * t;
			case "easeOutQuad": return t * (2f - t);
			case "easeInOutQuad": return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case "easeInCubic": return t * t * t;
			case "easeOutCubic": { float u = t - 1f; return u * u * u + 1f; }
			case "easeInOutCubic": return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case "easeInSine": return 1f - (float)Math.Cos(t * Math.PI / 2);
			case "easeOutSine": return (float)Math.Sin(t * Math.PI / 2);
			case "easeInOutSine": return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
			case "easeInExpo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case "easeOutExpo": return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case "easeInOutExpo":
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
			case "easeOutCirc": { float u = t - 1f; return (float)Math.Sqrt(Math.Max(0f, 1f - u * u)); }
			case "easeInBack": { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }
			case "easeOutBack": { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
			case "easeOutBounce": return Bounce(t);
			case "easeInElastic":
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
			case "easeOutElastic":
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3)) + 1f;
			case "punch": return Punch(t);
			default: return t;
		}
	}

	/// <summary>A swing out to 1 and back that dies away and ends at 0.</summary>
	public static float Punch(float t)
	{
		if (t <= 0f || t >= 1f)
			return 0f;
		return (float)(Math.Sin(4 * Math.PI * t) * (1 - t) * (1 - t));
	}

	private static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
