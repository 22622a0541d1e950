/*
 * Holds three Inspector-set float arrays used as per-level animation speeds for preparing,
 * attacking and returning to idle.
 */
using UnityEngine;

public class CoyoteAnimTime : MonoBehaviour {
	
	public float[] prepare;
	public float[] attack;
	public float[] toIdle;
}
