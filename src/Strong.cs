/// <summary>
/// Quintic easing from b toward b+c over duration d, using the fifth power of the time fraction;
/// easeIn with b=0, c=32 gives 1 at t=d/2.
/// </summary>
public class Strong {
    public static float easeIn(float t, float b, float c, float d)
    {
        return c * (t /= d) * t * t * t * t + b;
    }
    public static float easeOut(float t, float b, float c, float d)
    {
        return c * ((t = t / d - 1) * t * t * t * t + 1) + b;
    }
    public static float easeInOut(float t, float b, float c, float d)
    {
        if ((t /= d / 2) < 1) return c / 2 * t * t * t * t * t + b;
        return c / 2 * ((t -= 2) * t * t * t * t + 2) + b;
    }
}
