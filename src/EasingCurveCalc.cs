/*
 * Each curve turns end into the span end - start, shapes value by it and adds start back, so value
 * 0 gives start and value 1 gives end.
 */
using System;

/// <summary>
/// Easing curves: value runs 0..1 and the result runs from start to end.
/// </summary>
public static class EasingCurveCalc
{
    public static float easeInQuad(float start, float end, float value)
    {
        end -= start;
        return end * value * value + start;
    }

    public static float easeInCubic(float start, float end, float value)
    {
        end -= start;
        return end * value * value * value + start;
    }

    public static float easeInSine(float start, float end, float value)
    {
        end -= start;
        // Cosine falls from 1 to 0, so the result rises from start to end.
        return -end * MathF.Cos(value * (MathF.PI * 0.5f)) + end + start;
    }

    public static float easeOutSine(float start, float end, float value)
    {
        end -= start;
        return end * MathF.Sin(value * (MathF.PI * 0.5f)) + start;
    }
}
