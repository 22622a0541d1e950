/// <summary>
/// Bounce easing: easeOut joins four parabolic arcs over normalized time, easeIn mirrors it in time
/// and value, and easeInOut runs each half at half scale.
/// </summary>
public class Bounce {

    public static float easeOut(float t, float b, float c, float d)
    {
        // Arc chosen by t/d; e.g. t/d = 0.2 is below 1/2.75 ≈ 0.364, giving 7.5625·0.04 = 0.3025
        // of c.
        if ((t /= d) < (1 / 2.75f))
        {
            return c * (7.5625f * t * t) + b;
        }
        else if (t < (2 / 2.75f))
        {
            return c * (7.5625f * (t -= (1.5f / 2.75f)) * t + 0.75f) + b;
        }
        else if (t < (2.5f / 2.75f))
        {
            return c * (7.5625f * (t -= (2.25f / 2.75f)) * t + 0.9375f) + b;
        }
        else
        {
            return c * (7.5625f * (t -= (2.625f / 2.75f)) * t + 0.984375f) + b;
        }
    }
    public static float easeIn(float t, float b, float c, float d)
    {
        return c - easeOut(d - t, 0, c, d) + b;
    }
    public static float easeInOut(float t, float b, float c, float d)
    {
        if (t < d / 2) return easeIn(t * 2, 0, c, d) * .5f + b;
        return easeOut(t * 2 - d, 0, c, d) * .5f + c * .5f + b;
    }
}
