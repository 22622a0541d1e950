/*
 * Handles a coyote crash. On entry it counts the crash, raising the shared crash level and the
 * level-up event once enough crashes pile up at the current level. It then plays a random crash
 * sound and the looping crash clip. After the first loop it slides the coyote back until it is
 * behind the camera, then switches to chase and, on a level-up, shows a message and plays the
 * horn.
 */
using UnityEngine;

public delegate void Crashed();

public class Crash : BaseState
{	
	public static Crash instance;
	
	public float crashTimes;
	public event Crashed OnCrash;
	public event Crashed OnLevelUpCrash;
	public bool showMsg;
	bool firstLoopDone;
	float animFirstLoopTime;
	
	public override void Awake()
	{
		name = CoyoteStateMaster.CRASH;
		GetCoyoteStats();
		characterAnimation["crash"].wrapMode = WrapMode.Loop;
		characterAnimation["crash"].speed = 1.5f;
		// The static instance lets other code subscribe to OnCrash and OnLevelUpCrash.
		instance = this;
	}
	
	public override void Wake()
	{
		HUDManager.SetRadarIcon(HUDManager.RadarIcon.Far);
		showMsg = false;
		// Traced with a threshold of 2: the counter goes 0 to 1, then 1 to 2, and the third crash
		// at that level raises the crash level and resets the counter to 0.
		if(crashTimes >= cs.crashTimes[CoyoteStateMaster.instance.timesCrashed])
		{
			CoyoteStateMaster.instance.timesCrashed++;
			crashTimes = 0;
			showMsg = true;
		
			if(OnLevelUpCrash != null)
				OnLevelUpCrash();
			
		}
		else
		{
			crashTimes++;
		
			if(OnCrash != null)
				OnCrash();
		}
		
		
		
		Follow.instance.SwapToZoomCam();
		// The clamp runs after the increment, so the level never passes maxCrashTimes - 1. With a
		// value of 5, the level stays at most 4.
		if(CoyoteStateMaster.instance.timesCrashed >= cs.maxCrashTimes - 1)
		{
			CoyoteStateMaster.instance.timesCrashed = cs.maxCrashTimes - 1;
		}
		
		// The upper bound of Random.Range for ints is exclusive, giving 0, 1 or 2.
		int random = Random.Range(0, 3);
		
		switch(random)
		{
			case 0:
				SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_CRASHING_IRON);
				break;
			
			case 1:
				SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_CRASHING_TNT);
				break;
			
			case 2:
				SoundManager.PlaySound(character.transform.position, SndId.SND_COYOTE_CRASHING_WOOD);
				break;
		}		
		
		
		characterAnimation.Play("crash");
		animFirstLoopTime = characterAnimation["crash"].length;
		firstLoopDone = false;
		
	}
	
	public override void Update()
	{
		animFirstLoopTime -= Time.deltaTime;
		if(animFirstLoopTime < 0)
		{
			firstLoopDone = true;
		}
		// firstLoopDone stays true once set, so the slide back continues until the swap.
		if(firstLoopDone)
		{
			Vector3 newPos = character.transform.position;
			// The coyote moves back 5 units per second of TimeManager time.
			newPos.z -= 5 * TimeManager.GetDeltaTime();
			character.transform.position = newPos;
			if(character.transform.position.z < Camera.main.transform.position.z)
			{
				SwapState(CoyoteStateMaster.CHASE);
				if(showMsg)
				{
					MessagesManager.ShowLevelUp();
					SoundManager.PlaySound(enemy.transform.position, SndId.SND_ROADRUNNER_HORN);
				}
			}
		}
	}
}
