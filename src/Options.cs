/*
 * Pauses and resumes play through the static OnPause property. Pausing saves the time scale and
 * sets it to zero, resuming restores it, and both raise events to listeners. The pause key and the
 * sound and GUI switching only take effect after Splash reports the how-to-play end through
 * EnableOptions.
 */
using UnityEngine;

using WarpUtils;

public class Options : MonoBehaviour
{
	public event OptionsHandler GamePaused;
	public event OptionsHandler GameResumed;

	static bool _onPause = false;

	public static Options instance;
	public static bool optionsEnabled=false;

	static float savedTimeScale;

	public void Awake()
	{
		instance=this;
		savedTimeScale = Time.timeScale;
		OnPause = false;
		optionsEnabled = false;
	}

	public void Start()
	{
		// Depends on Splash.instance being set already, which Splash does in its OnEnable.
		Splash.instance.OnHowToPlayEnd += EnableOptions;
	}
	
	public void Update()
	{
		if(optionsEnabled)
		{
			// The pause key is ignored while the player is in the Dizzy or BackToNormal state.
			if(PlayerStateMaster.instance.currentState.Name!=PlayerStateConsts.Name.Dizzy)
			{
				if(PlayerStateMaster.instance.currentState.Name!=PlayerStateConsts.Name.BackToNormal)
				{
					if(Input.GetButtonDown("Pause"))
					OnPause=!OnPause;
				}
			}
		}
	}
	
	public static bool OnPause
	{
		get
		{
			return _onPause;
		}
		set
		{
			if(value)
			{
				if(instance.GamePaused != null)
				{
					instance.GamePaused(instance);
				}
			
				savedTimeScale = Time.timeScale;
				Time.timeScale = 0;
					
				if(optionsEnabled)
				{
					SoundManager.PauseAll(true);
					
					GuiManager.SetCurrentGUI(GuiManager.GuiTypes.IGM);
				}
			}
			else
			{
				if(instance.GameResumed != null)
				{
					instance.GameResumed(instance);
				}
			
				Time.timeScale = savedTimeScale;
					
				if(optionsEnabled)
				{
					// Sound resumes only when the master volume is exactly 1; otherwise it stays
					// paused.
					if(SoundManager.MasterVolume==1)
						SoundManager.PauseAll(false);
			
					GuiManager.SetCurrentGUI(GuiManager.GuiTypes.HUD);
				}
				
			}
		
			_onPause = value;
		}
	}
	
	void EnableOptions()
	{
		optionsEnabled = true;
	}
}
