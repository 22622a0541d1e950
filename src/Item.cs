/*
 * Item pickups scroll toward the camera each physics step against the player's movement, wobble a
 * child's scale, and are destroyed once past z -20. When an object named "Roadrunner" touches one
 * outside the FOCUS state, the item is removed and the shared static seedAmount rises by one,
 * capped at 100. The HUD meter status is compared before and after that update to play level-up
 * feedback. A static chain counter raises the score multiplier every nine pickups, and static
 * methods let other code reset the chain or drain seeds.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	
	public GameObject son;

	private float angle=0.0f;
	private Vector3 scale;
	public static float seedAmount;
	private const float SEED_INCREASE = 1.0f;
	private const float TURBO_DECREASE = 0.1f;
	private const float FOCUS_DECREASE = 0.05f;
	private const int SEED_OVERFLOW = 50;
	private float sin=0.0f, cos=0.0f;
	private SeedOMeterStatus lastStatus;
	private static int itemChain;
	private const int UNITS_TO_MULTIPLIER_INCREASE = 9;
	
	void 
	OnTriggerEnter(Collider other)
	{
		// Pickups by the Roadrunner are ignored while the player is in the FOCUS state.
		if (other.gameObject.name == "Roadrunner" && PlayerStateMaster.instance.currentState.Name != PlayerStateMaster.FOCUS)
		{
			Destroy(gameObject);
			SoundManager.PlaySound(transform.position, SndId.SND_ITEM_PICK_UP);
			
			// The overflow bonus of 50 is checked before seedAmount rises, so it depends on the
			// meter's state from earlier pickups.
			if (HUDManager.GetSeedOMeterOverflow())
				ScoreMaster.instance.SetScore(SEED_OVERFLOW);
			seedAmount += SEED_INCREASE;
			if (seedAmount > 100)
				seedAmount = 100;
			
			// Status and overflow are read before SetSeedOMeter so the switch can spot a change
			// caused by this pickup, e.g. Red before and Yellow after plays the level-up sound and
			// shows the sign.
			lastStatus = HUDManager.GetSeedOMeterStatus();
			bool last_overflow = HUDManager.GetSeedOMeterOverflow();
			
			HUDManager.SetSeedOMeter(seedAmount);
			
			switch (HUDManager.GetSeedOMeterStatus())
			{
			case SeedOMeterStatus.Yellow :
				if (lastStatus == SeedOMeterStatus.Red)
				{
					SoundManager.PlaySound(transform.position, SndId.SND_LEVEL_UP);
					HUDManager.ShowSign(lastStatus);
				}
				break;
				
			case SeedOMeterStatus.Green :
				if (lastStatus == SeedOMeterStatus.Yellow)
				{
					SoundManager.PlaySound(transform.position, SndId.SND_LEVEL_UP);
					HUDManager.ShowSign(lastStatus);
				}
				if (last_overflow != HUDManager.GetSeedOMeterOverflow())
					HUDManager.ShowSign(lastStatus);
				break;
			}
			// itemChain is static, so it counts across all items; the ninth pickup without a
			// ChainBroken call raises the multiplier and restarts at 0.
			itemChain++;
			
			if (itemChain >= UNITS_TO_MULTIPLIER_INCREASE)
			{
				ScoreMaster.instance.IncreaseMultiplier();
				itemChain = 0;
			}
		}
	}
	
	void FixedUpdate() 
	{
		// angle grows 10 radians per second, and the ±0.5 sine and cosine offsets swing the x and
		// y scale of son between 1.5 and 2.5, out of phase.
		angle += 10.0f * Time.deltaTime;
		sin = Mathf.Sin(angle) * 0.5f;
		cos = Mathf.Cos(angle) * 0.5f;
		scale.x =  2.0f + sin;
		scale.y =  2.0f + cos;
		scale.z = 1.5f;
		son.transform.localScale = scale;
		gameObject.transform.Translate(-PlayerStateMaster.movement * TimeManager.GetDeltaTime());
		
		if (gameObject.transform.position.z < -20)
			Destroy(gameObject);
	}
	
	public static void ChainBroken()
	{
		itemChain = 0;
		SoundManager.PlaySound(PlayerStateMaster.instance.gameObject.transform.position,
		                       SndId.SND_CHAIN_BROKEN);
	}
	
	public static void TurboDecrease()
	{
		seedAmount -= TURBO_DECREASE;
		HUDManager.SetSeedOMeter(seedAmount);		
	}
	
	public static void FocusDecrease()
	{
		seedAmount -= FOCUS_DECREASE;
		HUDManager.SetSeedOMeter(seedAmount);
	}
}
