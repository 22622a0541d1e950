/*
 * Holds movement values tuned per character on the component; states read them through
 * GetSpeedStats.
 */
using UnityEngine;

public class SpeedStats : MonoBehaviour 
{
    /// <summary>
    /// minSpeed divides the score and maxSpeed divides the animation rate in the states, so neither
    /// may be zero.
    /// </summary>
    public float minSpeed;
    public float maxSpeed;
    public float speedIncrease;
    public float speedDecrease;

    public float focusTurn;
    public float focusSpeed;

    public float animMaxSpeed;
    public float turboMaxSpeed = 1f;
    public float turboSpeedMultiplier = 1f;
    public float maxTurn = 4f;
    public float minTurn = 1f;

    public float turboTurn = 12f;
}
