// Stand-in for the community helper script Mathfx: easing curves between two values. Written from
// the curves' definitions; t is clamped to 0..1 and every curve goes from start (t = 0) to end (t = 1).
using System;

public static class Mathfx
{
    private const float HalfPi = (float)(Math.PI / 2.0);

    private static float Clamp01(float t)
    {
        return t < 0f ? 0f : (t > 1f ? 1f : t);
    }

    public static float Lerp(float start, float end, float value)
    {
        return start + (end - start) * Clamp01(value);
    }

    /// <summary>Smooth start and end: the cubic 3t^2 - 2t^3.</summary>
    public static float Hermite(float start, float end, float value)
    {
        float t = Clamp01(value);
        return Lerp(start, end, t * t * (3f - 2f * t));
    }

    /// <summary>Eases out: sin(t * pi/2).</summary>
    public static float Sinerp(float start, float end, float value)
    {
        return Lerp(start, end, (float)Math.Sin(Clamp01(value) * HalfPi));
    }

    /// <summary>Eases in: 1 - cos(t * pi/2).</summary>
    public static float Coserp(float start, float end, float value)
    {
        return Lerp(start, end, 1f - (float)Math.Cos(Clamp01(value) * HalfPi));
    }

    /// <summary>
    /// Overshoots the end and settles back, like a damped spring:
    /// 1 - cos(2.5 pi t) e^(-6t), which is 0 at t = 0 and exactly 1 at t = 1.
    /// </summary>
    public static float Berp(float start, float end, float value)
    {
        float t = Clamp01(value);
        float p = 1f - (float)(Math.Cos(2.5 * Math.PI * t) * Math.Exp(-6.0 * t));
        return start + (end - start) * p;
    }

    /// <summary>
    /// A ball dropped onto 1: rises from 0 and bounces off 1 in ever smaller hops,
    /// 1 - |cos(3.5 pi t)| (1 - t)^2.
    /// </summary>
    public static float Bounce(float value)
    {
        float t = Clamp01(value);
        float rest = 1f - t;
        return 1f - Math.Abs((float)Math.Cos(3.5 * Math.PI * t)) * rest * rest;
    }

    /// <summary>Sine ease-in: 1 - cos(t * pi/2).</summary>
    public static float SinusoidalInInterpolation(float start, float end, float value)
    {
        return Lerp(start, end, 1f - (float)Math.Cos(Clamp01(value) * HalfPi));
    }

    /// <summary>Sine ease-out: sin(t * pi/2).</summary>
    public static float SinusoidalOutInterpolation(float start, float end, float value)
    {
        return Lerp(start, end, (float)Math.Sin(Clamp01(value) * HalfPi));
    }

    /// <summary>Sine ease-in-out: (1 - cos(pi t)) / 2.</summary>
    public static float SinusoidalInOutInterpolation(float start, float end, float value)
    {
        return Lerp(start, end, (1f - (float)Math.Cos(Clamp01(value) * Math.PI)) / 2f);
    }
}
