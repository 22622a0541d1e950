/*
 * Elastic easing: a sine of period p = 0.3·d (0.45·d for easeInOut) under an exponential envelope
 * 2^(±10t), with amplitude a equal to c.
 */
using UnityEngine;
public class Elastic {

    public static float easeIn(float t, float b, float c, float d)
    {
        // Endpoints return exact values, skipping the oscillation; d must not be zero.
        if (t == 0) return b; 
        if ((t /= d) == 1) return b + c;
        float p = d * 0.3f;
        float a = c; 
        float s = p / 4;
        return -(a * Mathf.Pow(2, 10 * (t -= 1)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p)) + b;
    }
    public static float easeOut(float t, float b, float c, float d)
    {
        if (t == 0) return b; 
        if ((t /= d) == 1) return b + c;
        float p = d * 0.3f; 
        float a = c; 
        float s = p / 4;
        return (a * Mathf.Pow(2, -10 * t) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) + c + b);
    }
    public static float easeInOut(float t, float b, float c, float d)
    {
        if (t == 0) return b; 
        // Here t counts half-durations, so the end is t == 2.
        if ((t /= d / 2) == 2) return b + c;
        float p = d * (0.3f * 1.5f); 
        float a = c; 
        float s = p / 4;


        if (t < 1)
            return -.5f * (a * Mathf.Pow(2, 10 * (t -= 1)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p)) + b;

        return a * Mathf.Pow(2, -10 * (t -= 1)) * Mathf.Sin((t * d - s) * (2 * Mathf.PI) / p) * 0.5f + c + b;
    }
}
