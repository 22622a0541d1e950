/*
 * Keeps the score across scene loads through a static instance, scaling added points by a
 * multiplier and showing each change on HUDManager.
 */
using UnityEngine;

public class ScoreMaster : MonoBehaviour
{
	public static ScoreMaster instance;

	public float score;
	public float penalty = 100f;
	private int multiplier = 1;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SetScore(float points)
	{
		score += points * multiplier;
		HUDManager.SetScore((int)score);
	}

	public void CrashPenalty()
	{
		// Score 60 less penalty 100 gives 0, not -40.
		score = Mathf.Max(0, score - penalty);
		HUDManager.SetScore((int)score);
	}

	public void ResetMultiplier()
	{
		multiplier = 1;
		HUDManager.SetMultiplier(multiplier);
	}

	public void IncreaseMultiplier()
	{
		multiplier++;
		HUDManager.SetMultiplier(multiplier);
	}
}
