/// <summary>
/// Linear easing, identical in all four methods: each returns b + c*t/d, so b=0, c=10, d=4 and t=1
/// give 2.5.
/// </summary>
public class None {
    public static float easeNone(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
    public static float easeIn (float t, float b, float c, float d)
    {
        return c * t /d + b;
    }
    public static float easeOut (float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
    public static float easeInOut (float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
}
