// Stand-in for the Interpolate helper: easing functions of (start, distance, elapsed time, duration).
using System;

public class Interpolate
{
	public enum EaseType { EaseOutQuad }

	public delegate float Function(float start, float distance, float elapsedTime, float duration);

	public static Function Ease(EaseType type)
	{
		return EaseOutQuad;
	}

	private static float EaseOutQuad(float start, float distance, float elapsedTime, float duration)
	{
		float p = duration > 0f ? Math.Clamp(elapsedTime / duration, 0f, 1f) : 1f;
		return start + distance * p * (2f - p);
	}
}
