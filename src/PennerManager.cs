/*
 * Maps a name to an easing delegate and supplies the equations behind it. Each equation returns b
 * at t = 0 and b + c at t = d, shaping the path between; a tween can fetch the delegate once and
 * call it each frame with the elapsed time. No state is shared, so calls can come in any order.
 */
using UnityEngine;

/// <summary>
/// Robert Penner's easing equations, looked up by the names the tween calls pass. Each takes
/// (begin, change, time, duration), with time and duration in the same unit.
/// </summary>
public static class PennerManager
{
	//--------------------------------------
	// The "ease" family is Penner's sine family; "bump" is his back family (overshoot 1.70158), and
	// "blastOut" is back out with his larger overshoot 2.5949095 (1.70158 * 1.525).
	// Any other name, "linear" included, gives linear.
	//--------------------------------------
	public static WMTween.EaseDelegate getEaseMethod(string pName)
	{
		switch (pName)
		{
		case "quad": return quadInOut;
		case "quadIn": return quadIn;
		case "quadOut": return quadOut;
		case "ease": return sineInOut;
		case "easeIn": return sineIn;
		case "easeOut": return sineOut;
		case "expoOut": return expoOut;
		case "elasticOut": return elasticOut;
		case "bounceIn": return bounceIn;
		case "bounceOut": return bounceOut;
		case "bumpIn": return backIn;
		case "bumpOut": return backOut;
		case "blastOut": return blastOut;
		default: return linear;
		}
	}

	#region Equations
	public static float linear(float b, float c, float t, float d)
	{
		// For example, b 10, c 20, t 1, d 4 gives 20 * 1 / 4 + 10 = 15.
		return c * t / d + b;
	}

	public static float quadIn(float b, float c, float t, float d)
	{
		t /= d;
		return c * t * t + b;
	}

	public static float quadOut(float b, float c, float t, float d)
	{
		t /= d;
		// At t 0.5 this gives -c * 0.5 * -1.5 = 0.75c, ahead of linear.
		return -c * t * (t - 2) + b;
	}

	public static float quadInOut(float b, float c, float t, float d)
	{
		// Scaling by half the duration makes t run 0 to 2. The first half accelerates, and the
		// second half is shifted back by one and mirrored, so c 1, t 1.5, d 2 gives 0.875.
		t /= d / 2;
		if (t < 1) return c / 2 * t * t + b;
		t--;
		return -c / 2 * (t * (t - 2) - 1) + b;
	}

	public static float sineIn(float b, float c, float t, float d)
	{
		return -c * Mathf.Cos(t / d * (Mathf.PI / 2)) + c + b;
	}

	public static float sineOut(float b, float c, float t, float d)
	{
		return c * Mathf.Sin(t / d * (Mathf.PI / 2)) + b;
	}

	public static float sineInOut(float b, float c, float t, float d)
	{
		return -c / 2 * (Mathf.Cos(Mathf.PI * t / d) - 1) + b;
	}

	public static float expoOut(float b, float c, float t, float d)
	{
		// The power alone would stop at c * (1 - 1/1024) short of the end, so t == d is pinned to
		// b + c.
		return (t == d) ? b + c : c * (-(float)System.Math.Pow(2, -10 * t / d) + 1) + b;
	}

	public static float elasticOut(float b, float c, float t, float d)
	{
		if (t == 0) return b;
		t /= d;
		if (t == 1) return b + c;
		// The period is 0.3 of the duration, and s shifts the sine by a quarter period so it is
		// zero at the end; t * d restores the raw time.
		float p = d * 0.3f;
		float s = p / 4;
		return c * (float)System.Math.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b;
	}

	public static float bounceOut(float b, float c, float t, float d)
	{
		t /= d;
		// 7.5625 is 2.75 squared, so the first arc reaches exactly 1 at t = 1/2.75. Each later arc
		// is shifted to meet 1 at its boundary and dips to 0.75, 0.9375 and then 0.984375.
		if (t < 1 / 2.75f)
		{
			return c * (7.5625f * t * t) + b;
		}
		else if (t < 2 / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return c * (7.5625f * t * t + 0.75f) + b;
		}
		else if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return c * (7.5625f * t * t + 0.9375f) + b;
		}
		t -= 2.625f / 2.75f;
		return c * (7.5625f * t * t + 0.984375f) + b;
	}

	public static float bounceIn(float b, float c, float t, float d)
	{
		// This plays bounceOut backwards in time, evaluated at d - t and flipped against c.
		return c - bounceOut(0, c, d - t, d) + b;
	}

	public static float backIn(float b, float c, float t, float d)
	{
		float s = 1.70158f;
		t /= d;
		// The (s + 1) * t - s factor is negative for small t, so the value first dips below b.
		return c * t * t * ((s + 1) * t - s) + b;
	}

	public static float backOut(float b, float c, float t, float d)
	{
		return _backOut(b, c, t, d, 1.70158f);
	}

	public static float blastOut(float b, float c, float t, float d)
	{
		return _backOut(b, c, t, d, 2.5949095f);
	}

	private static float _backOut(float b, float c, float t, float d, float s)
	{
		// Shifting t to run from -1 to 0 makes the result end at b + c and overshoot past it on
		// the way.
		t = t / d - 1;
		return c * (t * t * ((s + 1) * t + s) + 1) + b;
	}
	#endregion
}
