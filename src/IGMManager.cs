/*
 * In-game pause menu. Awake hooks mouse handlers onto each button's region object. Each button is
 * a three-element array of a region, a normal image and an over image. Restart opens a
 * confirmation panel and turns off mouse input on the other controls until Cancel turns it back
 * on; OK resets the game. Back to game clears Options.OnPause and restores volume unless muted.
 * The sound icon and the M key switch master, effects and music volume together between 0 and 1
 * and swap the icon.
 */
using UnityEngine;
using System;

public class IGMManager : MonoBehaviour 
{	
	
	public GameObject[] RestartGO;
	public GameObject[] BackToGameGO;
	public GameObject SoundIcon;
	public Texture2D[] SoundOnIcons;
	public Texture2D[] SoundOffIcons;
	public GameObject AreYouSure;
	public GameObject[] SureOK;
	public GameObject[] SureCancel;
	
	/// <summary>
	/// Indices into each button array: the region raises MouseEvent, and the normal and over images
	/// are toggled to show hover state; each array therefore needs at least three elements.
	/// </summary>
	private const int BUTTON_REGION = 0;
	private const int BUTTON_NORMAL = 1;
	private const int BUTTON_OVER = 2;
	
	/// <summary>
	/// The menu's own GuiObject; every mouse handler returns early while it is not visible, so a
	/// hidden menu ignores clicks.
	/// </summary>
	private GuiObject m_GuiObjectSelf;
	private GuiTexture m_SoundIcon;
	
	void Awake()
	{
	    GuiObject guiObject;
		
		guiObject = (GuiObject)RestartGO[BUTTON_REGION].GetComponent(typeof(GuiObject));
		guiObject.MouseEvent += this.IGM_OnRestartButton;
		
		guiObject = (GuiObject)BackToGameGO[BUTTON_REGION].GetComponent(typeof(GuiObject));
		guiObject.MouseEvent += this.IGM_OnBackToGameButton;
		
	    guiObject = (GuiObject)SureOK[BUTTON_REGION].GetComponent(typeof(GuiObject));
		guiObject.MouseEvent += this.IGM_OnSureOKButton;
			
		guiObject = (GuiObject)SureCancel[BUTTON_REGION].GetComponent(typeof(GuiObject));
		guiObject.MouseEvent += this.IGM_OnSureCancelButton;

		//Sound
		m_SoundIcon = (GuiTexture)SoundIcon.GetComponent(typeof(GuiTexture));
		m_SoundIcon.MouseEvent += this.IGM_OnSoundIconButton;
		
		m_GuiObjectSelf = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		
		// Start with the over images and the confirmation panel hidden, so only normal images
		// show.
		GuiUtils.SetVisible(RestartGO[BUTTON_OVER], false);
		GuiUtils.SetVisible(BackToGameGO[BUTTON_OVER], false);
		GuiUtils.SetVisible(AreYouSure, false);

	}
	
	/////////////////////
	
	void IGM_OnRestartButton(object sender, MouseEventArgs e) 
	{
		if(m_GuiObjectSelf.visible == false)
			return;
		
		// Reset to the normal image first; any event type other than MouseUp, MouseOver or
		// MouseDown leaves it in that state.
		GuiUtils.SetVisible(RestartGO[BUTTON_NORMAL], true);
		GuiUtils.SetVisible(RestartGO[BUTTON_OVER], false);
		
		// Shows the confirmation and disables mouse input on Restart, Back to game and the sound
		// icon, so only OK and Cancel respond; IGM_OnSureCancelButton re-enables the same three.
		if(e.Type == MouseInteraction.MouseUp) 
		{
			GuiUtils.SetVisible(RestartGO[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(RestartGO[BUTTON_OVER], true);
			GuiUtils.SetVisible(AreYouSure, true);
			
			GuiTexture buttonTexture;
			
			buttonTexture = RestartGO[BUTTON_REGION].GetComponent(typeof(GuiTexture)) as GuiTexture;
			buttonTexture.MouseEnabled = false;
			
			buttonTexture = BackToGameGO[BUTTON_REGION].GetComponent(typeof(GuiTexture)) as GuiTexture;
			buttonTexture.MouseEnabled = false;
			
			buttonTexture = SoundIcon.GetComponent(typeof(GuiTexture)) as GuiTexture;
			buttonTexture.MouseEnabled = false;
		}
		else if(e.Type == MouseInteraction.MouseOver ||
			    e.Type == MouseInteraction.MouseDown) 
		{
			GuiUtils.SetVisible(RestartGO[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(RestartGO[BUTTON_OVER],   true);
		}
	}
	
	void IGM_OnSureOKButton(object sender, MouseEventArgs e) 
	{
		if(m_GuiObjectSelf.visible == false)
			return;
		
		GuiUtils.SetVisible(SureOK[BUTTON_NORMAL], true);
		GuiUtils.SetVisible(SureOK[BUTTON_OVER],   false);
		
		if(e.Type == MouseInteraction.MouseUp) 
		{
			GuiUtils.SetVisible(SureOK[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(SureOK[BUTTON_OVER], true);
			// Only MouseUp resets the game; hover and press just swap images and play a sound.
			GameMaster.ResetGame();
		}
		else if(e.Type == MouseInteraction.MouseOver ||
			    e.Type == MouseInteraction.MouseDown) 
		{
			GuiUtils.SetVisible(SureOK[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(SureOK[BUTTON_OVER],   true);
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
		}
	}
	
	void IGM_OnSureCancelButton(object sender, MouseEventArgs e) 
	{
		if(m_GuiObjectSelf.visible == false)
			return;
		
		GuiUtils.SetVisible(SureCancel[BUTTON_NORMAL], true);
		GuiUtils.SetVisible(SureCancel[BUTTON_OVER],   false);
		
		if(e.Type == MouseInteraction.MouseUp) 
		{
			GuiUtils.SetVisible(SureCancel[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(SureCancel[BUTTON_OVER],   true);
			
			GuiTexture buttonTexture;
			// Reverses the disabling done in IGM_OnRestartButton before hiding the panel.
			buttonTexture = RestartGO[BUTTON_REGION].GetComponent(typeof(GuiTexture)) as GuiTexture;
			buttonTexture.MouseEnabled = true;
			buttonTexture = BackToGameGO[BUTTON_REGION].GetComponent(typeof(GuiTexture)) as GuiTexture;
			buttonTexture.MouseEnabled = true;
			buttonTexture = SoundIcon.GetComponent(typeof(GuiTexture)) as GuiTexture;
			buttonTexture.MouseEnabled = true;
			GuiUtils.SetVisible(AreYouSure, false);
		}
		else if(e.Type == MouseInteraction.MouseOver ||
			    e.Type == MouseInteraction.MouseDown) 
		{
			GuiUtils.SetVisible(SureCancel[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(SureCancel[BUTTON_OVER],   true);
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
		}
	}
	
	void IGM_OnBackToGameButton(object sender, MouseEventArgs e) 
	{
		if(m_GuiObjectSelf.visible == false)
			return;
		
		GuiUtils.SetVisible(BackToGameGO[BUTTON_NORMAL], true);
		GuiUtils.SetVisible(BackToGameGO[BUTTON_OVER],   false);
		
		if(e.Type == MouseInteraction.MouseUp) 
		{
			GuiUtils.SetVisible(BackToGameGO[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(BackToGameGO[BUTTON_OVER],   true);
			SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_CLICK);
			// Restores full volume only when not muted, so a mute made with M or the icon survives
			// leaving the pause; this is also where music is unpaused, since unmuting during pause
			// keeps it paused.
			if(SoundManager.MasterVolume > 0.0f)
			{
				SoundManager.MasterVolume = 1.0f;
				SoundManager.PauseMusic(false);
				SoundManager.FxVolume     = 1.0f;
				SoundManager.MusicVolume  = 1.0f;
			}
			Options.OnPause = false;
		}
		else if(e.Type == MouseInteraction.MouseOver ||
			    e.Type == MouseInteraction.MouseDown) 
		{
			GuiUtils.SetVisible(BackToGameGO[BUTTON_NORMAL], false);
			GuiUtils.SetVisible(BackToGameGO[BUTTON_OVER],   true);
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
		}
	}
	//------------------------Extra keyboard event
	//--Mute/unmute Sound.--
	
	void Update()
	{
		// M toggles mute: any volume above 0 goes to 0, and 0 goes back to 1.
		if(Input.GetKeyDown(KeyCode.M))
		{
			if(SoundManager.MasterVolume > 0.0f)
			{
				SoundManager.MasterVolume = 0.0f;
				SoundManager.PauseMusic(true);
				SoundManager.FxVolume     = 0.0f;
				SoundManager.MusicVolume  = 0.0f;
			}
			else
			{
				SoundManager.MasterVolume = 1.0f;
				// While paused, unmuting leaves music paused; Back to game resumes it.
				if(Options.OnPause == false) {
					SoundManager.PauseMusic(false);
				}
				SoundManager.FxVolume     = 1.0f;
				SoundManager.MusicVolume  = 1.0f;						
			}

			//Changing image
			float volume = SoundManager.MasterVolume;
			// The icon is chosen from the volume after the toggle; element 0 of each icon array is
			// the normal texture and element 1 the over texture.
			Texture2D texture = SoundOnIcons[0];
			Texture2D texture_over = SoundOnIcons[1];

			if(volume <= 0.0f) {
				texture = SoundOffIcons[0];
				texture_over = SoundOffIcons[1];
			}
			
			m_SoundIcon.SetTexture(texture);			
		}
	}
	
	void IGM_OnSoundIconButton(object sender, MouseEventArgs e) 
	{
		if(m_GuiObjectSelf.visible == false)
			return;
		
		//Changing image
		float volume = SoundManager.MasterVolume;
		Texture2D texture = SoundOnIcons[0];
		Texture2D texture_over = SoundOnIcons[1];

		if(volume <= 0.0f) {
			texture = SoundOffIcons[0];
			texture_over = SoundOffIcons[1];
		}
		
		m_SoundIcon.SetTexture(texture);
		
		if(e.Type == MouseInteraction.MouseUp) 
		{	
			// Exact comparison: only a volume of exactly 1 mutes; 0 or any other value sets all
			// three volumes to 1.
			if(SoundManager.MasterVolume == 1.0f) {
				texture_over = SoundOffIcons[1];
				
				SoundManager.MasterVolume = 0.0f;
				SoundManager.PauseMusic(true);
				SoundManager.FxVolume     = 0.0f;
				SoundManager.MusicVolume  = 0.0f;
				
			} else {
                texture_over = SoundOnIcons[1];
				
				SoundManager.MasterVolume = 1.0f;
				SoundManager.FxVolume     = 1.0f;
				SoundManager.MusicVolume  = 1.0f;
            }
			// Shows the over texture matching the new state, since the pointer is still on the
			// icon.
			m_SoundIcon.SetTexture(texture_over);
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_CLICK);
        }
		else if(e.Type == MouseInteraction.MouseOver ||
			   e.Type == MouseInteraction.MouseDown) 
		{
			m_SoundIcon.SetTexture(texture_over);
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
		}
	}
	//-------------------------
}
