/*
 * Oscillates the object's local scale between scale1 and scale2, each leg lasting a randomly
 * shortened number of milliseconds.
 */
using UnityEngine;

public class RandomScale : MonoBehaviour
{
    public Vector3 scale1;
    public Vector3 scale2;

    public float minInterpolationVariation;
    public float maxInterpolationVariation;
    public int timeToInterpolate = 1000;
    public int timeInterpolationVariation;

    private bool goingUp;

    private int lastTimetoInterpolate;
    private float lastMinInterpolation;
    private float lastMaxInterpolation;

    private float remainingTime;

	// Update is called once per frame
    private void Update()
    {
        // remainingTime starts at 0, so the first frame switches direction and begins a
        // scale1-to-scale2 leg.
        if (remainingTime <= 0.0f)
        {
            SwitchDirection();
        }
        else
        {
            remainingTime -= Time.deltaTime*1000;   // ms
        }

        // Fraction of the leg done: a total of 800 ms with 200 left gives 0.75; Lerp clamps values
        // past 1.
        float percentageDone = (100f - (remainingTime*100f / lastTimetoInterpolate)) / 100f;
        
        if(goingUp)
            transform.localScale = Vector3.Lerp(scale1, scale2, percentageDone);
        else
            transform.localScale = Vector3.Lerp(scale2, scale1, percentageDone);
    }

    private void SwitchDirection()
    {
        goingUp = !goingUp;

        lastMinInterpolation = Random.RandomRange(0.0f, minInterpolationVariation);
        lastMaxInterpolation = Random.RandomRange(0.0f, maxInterpolationVariation);

        // Example: 1000 ms minus an integer draw of 100 gives 900, which is then cut by up to
        // lastMax or lastMin as a fraction.
        remainingTime = timeToInterpolate - Random.RandomRange(0, timeInterpolationVariation);

        if( goingUp )
            remainingTime *= (1.0f - Random.RandomRange(0.0f, lastMaxInterpolation));
        else
            remainingTime *= ( 1.0f - Random.RandomRange(0.0f, lastMinInterpolation));

        lastTimetoInterpolate = (int)remainingTime;
    }

}
