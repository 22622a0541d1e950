/*
 * Inspector tuning values for the coyote states: distances, speeds and cooldowns, plus float
 * arrays holding one value per crash level.
 */
using UnityEngine;

public class CoyoteStats : MonoBehaviour {
	public float chaseDistance;
	public float[] chaseCooldown;
	public float tailgateDistance = 1.9f;
	public float prepareAttackCooldown;
	public float prepareAttackSpeed;
	public float minDistanceToAttack = 2.4f;
	public float approachSpeed = 2f;
	public float attackSpeed = 1f;
	public float crashCooldown = 8f;
	public float minDistanceToTrap;
	/// <summary>
	/// Crash.Wake caps the crash level at maxCrashTimes - 1, so the default of 5 allows levels 0 to
	/// 4.
	/// </summary>
	public int maxCrashTimes = 5;
	public float turboDecreaseFactor = 0.05f;
	
	public float firstAlignFactor = 0.4f;
	public float focusSpeedDecrease = 3;
	
	public float watchingRunnerCooldown;
	
	public float[] approachTime;
	public float[] alignSpeed;
	public float[] startDistance;
	
	public float[] crashTimes;
	public float[] inputFactor;
}
