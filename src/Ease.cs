/*
 * Ease.Run picks a curve by EaseType. Each curve takes change = end - start, scales a shape of
 * value by it and adds start, so end may lie below start. DeffUILabelCounter passes t in 0..1 and
 * rounds the result.
 */
using UnityEngine;

/// <summary>
/// Penner easing curves in iTween form: f(start, end, value) goes from start at value 0 to end at
/// value 1. Values outside 0..1 follow the curve's formula.
/// </summary>
public static class Ease
{
	public static float Run(EaseType type, float start, float end, float value)
	{
		switch (type)
		{
		case EaseType.easeInQuad:		return easeInQuad(start, end, value);
		case EaseType.easeOutQuad:		return easeOutQuad(start, end, value);
		case EaseType.easeInOutQuad:	return easeInOutQuad(start, end, value);
		case EaseType.easeInSine:		return easeInSine(start, end, value);
		case EaseType.easeOutSine:		return easeOutSine(start, end, value);
		case EaseType.easeInOutSine:	return easeInOutSine(start, end, value);
		case EaseType.easeInExpo:		return easeInExpo(start, end, value);
		case EaseType.easeOutExpo:		return easeOutExpo(start, end, value);
		case EaseType.easeInBack:		return easeInBack(start, end, value);
		case EaseType.easeOutElastic:	return easeOutElastic(start, end, value);
		}
		// Every EaseType member has a case, so only a value outside the enum reaches this linear
		// fallback, and Mathf.Lerp clamps value to 0..1 where the curves do not.
		return Mathf.Lerp(start, end, value);
	}

	public static float easeInQuad(float start, float end, float value)
	{
		float change = end - start;
		return change * value * value + start;
	}

	public static float easeOutQuad(float start, float end, float value)
	{
		float change = end - start;
		// Example: start 0, end 10 and value 0.5 give -10 * 0.5 * -1.5 + 0 = 7.5.
		return -change * value * (value - 2f) + start;
	}

	public static float easeInOutQuad(float start, float end, float value)
	{
		float change = end - start;
		value *= 2f;
		if (value < 1f)
		{
			return change * 0.5f * value * value + start;
		}
		// Second half, remapped to 0..1: value 0.75 doubles to 1.5, drops to 0.5 and gives 0.875
		// of the change. Value 0.5 gives half the change from either branch.
		value -= 1f;
		return -change * 0.5f * (value * (value - 2f) - 1f) + start;
	}

	public static float easeInSine(float start, float end, float value)
	{
		float change = end - start;
		return -change * Mathf.Cos(value * (Mathf.PI * 0.5f)) + change + start;
	}

	public static float easeOutSine(float start, float end, float value)
	{
		float change = end - start;
		return change * Mathf.Sin(value * (Mathf.PI * 0.5f)) + start;
	}

	public static float easeInOutSine(float start, float end, float value)
	{
		float change = end - start;
		return -change * 0.5f * (Mathf.Cos(Mathf.PI * value) - 1f) + start;
	}

	public static float easeInExpo(float start, float end, float value)
	{
		// Penner's guard: the formula alone gives 2^-10 of the change at 0.
		if (value == 0f) return start;
		float change = end - start;
		return change * Mathf.Pow(2f, 10f * (value - 1f)) + start;
	}

	public static float easeOutExpo(float start, float end, float value)
	{
		// Penner's guard: the formula alone stops 2^-10 short of end at 1.
		if (value == 1f) return end;
		float change = end - start;
		return change * (-Mathf.Pow(2f, -10f * value) + 1f) + start;
	}

	public static float easeInBack(float start, float end, float value)
	{
		const float overshoot = 1.70158f;
		// Dips below start before rising: value 0.5 gives 0.25 * (0.5 - 0.85079), about -0.088 of
		// the change.
		float change = end - start;
		// v*v*((s+1)*v - s) written as v*v*(v + s*(v-1)) so that value 1 gives end exactly.
		return change * value * value * (value + overshoot * (value - 1f)) + start;
	}

	public static float easeOutElastic(float start, float end, float value)
	{
		// At value 1 the formula alone lands about change * 0.5 / 1024 past end, since the sine
		// there is sin(pi/6); these two guards return start and end exactly.
		if (value == 0f) return start;
		if (value == 1f) return end;
		float change = end - start;
		const float period = 0.3f;
		const float shift = period / 4f;
		// shift = period / 4 puts the sine at -1 when value is 0. The 2^(-10 * value) factor
		// shrinks each swing around end.
		return change * Mathf.Pow(2f, -10f * value) * Mathf.Sin((value - shift) * (2f * Mathf.PI) / period) + change + start;
	}
}
