/*
 * Maps a value linearly from one range to another, e.g. 5 in 0–10 to 100–200 gives 150, and
 * compares floats within a tolerance.
 */
using System;

public static class MathExtensions
{
	public static float ConvertValueToNewRange(float value, float oldMin, float oldMax, float newMin, float newMax)
	{
		return newMin + (value - oldMin) * (newMax - newMin) / (oldMax - oldMin);
	}

	public static bool AlmostEquals(float a, float b, float epsilon)
	{
		return Math.Abs(a - b) <= epsilon;
	}
}
