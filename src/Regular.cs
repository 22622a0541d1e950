/// <summary>
/// Quadratic easing from b toward b+c over duration d; each method returns exactly b+c when t
/// equals d.
/// </summary>
public class Regular {
    public static float easeIn(float t, float b, float c, float d)
    {
        return c * (t /= d) * t + b;
    }
    public static float easeOut(float t, float b, float c, float d)
    {
        return -c * (t /= d) * (t - 2) + b;
    }
    public static float easeInOut(float t, float b, float c, float d)
    {
        // t is rescaled so that 1 marks d/2.
        if ((t /= d / 2) < 1) return c / 2 * t * t + b;
        return -c / 2 * ((--t) * (t - 2) - 1) + b;
    }
}
