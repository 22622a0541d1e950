/*
 * Runs the main menu, then the how-to-play pages, then hands over to gameplay. The Play button's
 * MouseUp moves to HowToPlay, which hides the main menu group and shows the first page. The Next
 * button, or Space, steps through the pages. Past the last page, ActionPhase switches the music
 * and sets the HUD as the current GUI through GuiManager. m_State gates each handler, so it acts
 * only in its own state.
 */
using UnityEngine;
using System;
public class MainMenuManager : MonoBehaviour
{
	private enum States {MainMenu, HowToPlay, ActionPhase};
	
    public GameObject GroupMainMenu;
	public GameObject GroupHowToPlay;
    public GameObject PlayButton;

    public GameObject[] TutorialPages;
	public GameObject TutorialButtonNext;

    public Texture2D NextNormal;
    public Texture2D NextRollOver;
	public GuiLabel nextNormal;
	public GuiLabel nextOver;

	public Texture2D PlayNormal;
	public Texture2D PlayOver;
	public GuiTexture playTexture;
	
	public GuiLabel playText;
	public float playTextOutRotation;
	public float playTextOverRotation;
	public Vector2 playOutPos;
	public Vector2 playOverPos;
	private Vector2 prevPos;
	
    private States m_State;
    private GuiTexture m_PlayButton;
    private GuiTexture m_TutorialButtonNext;
    private int m_CurrentHowToPage;

    void Awake()
    {
        m_PlayButton           = (GuiTexture)PlayButton.GetComponent(typeof(GuiTexture));
        m_TutorialButtonNext   = (GuiTexture)TutorialButtonNext.GetComponent(typeof(GuiTexture));

        m_PlayButton.MouseEvent += this.MainMenu_OnPlayButton;
        m_TutorialButtonNext.MouseEvent += this.MainMenu_OnTutorialButtonNext;

        // All tutorial pages start hidden; entering HowToPlay shows page 0.
        foreach(GameObject go in TutorialPages)
            GuiUtils.SetVisible(go, false);

        SetDefaults();
    }

    void Start()
    {
		GuiUtils.In(GroupMainMenu);    
    }

    public void SetDefaults()
    {
		playTexture.SetTexture(PlayNormal);
		
		SoundManager.PlayMusic(SndId.SND_SPLASH_BACKGROUND);
		
        SetState(States.MainMenu);
    }

    /// <summary>
    /// Runs the entry actions for the new state and then records it; MainMenu has none here beyond
    /// what Start does.
    /// </summary>
    private void SetState(States newState)
    {
        switch(newState)
        {
            case States.MainMenu:
                break;

            case States.HowToPlay:
                m_CurrentHowToPage = 0;
                GuiUtils.SetVisible(TutorialPages[0], true);
				GuiUtils.Out(GroupMainMenu);
				GuiUtils.In(GroupHowToPlay);
                break;

            case States.ActionPhase:
                Splash.splashOnce = true;
				
				SoundManager.StopMusic();
				SoundManager.PlayMusic(SndId.SND_GAME_BACKGROUND);
				
				Splash.NotifyHowToPlayEnd();
                GuiManager.SetCurrentGUI(GuiManager.GuiTypes.HUD);
                break;
        }

        m_State = newState;
    }

    private void MainMenu_OnPlayButton(object sender, MouseEventArgs e)
    {        
		if(m_State != States.MainMenu)
            return;
		
		// The normal look is restored on every event, so only MouseOver applies the over texture,
		// rotation and position; the Vector2 positions are truncated to int.
		playTexture.SetTexture(PlayNormal);
		playText.rotation = playTextOutRotation;
		playText.x = (int)playOutPos.x;
		playText.y = (int)playOutPos.y;
		
        if(e.Type == MouseInteraction.MouseUp)
        {
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_CLICK);
			SetState(States.HowToPlay);
        }
        else if(e.Type == MouseInteraction.MouseOver)
        {
			playTexture.SetTexture(PlayOver);
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
			
			playText.rotation = playTextOverRotation;
			playText.x = (int)playOverPos.x;
			playText.y = (int)playOverPos.y;
        }
    }
	void Update()
	{
		if(m_State != States.HowToPlay) return;
		if(Input.GetKeyUp(KeyCode.Space))
		{
			// Space simulates a MouseUp with the Next button as sender, because the handler casts
			// sender to GuiTexture.
			MainMenu_OnTutorialButtonNext(m_TutorialButtonNext, new MouseEventArgs(MouseInteraction.MouseUp));
		}
	}
    private void MainMenu_OnTutorialButtonNext(object sender, MouseEventArgs e)
    {
		Debug.Log("s: " + sender.ToString());
        if(m_State != States.HowToPlay)
            return;
		
		// sender must be a GuiTexture or this cast throws.
		GuiTexture button = (GuiTexture)sender;
		button.SetTexture(NextNormal);
		nextNormal.visible = true;
		nextOver.visible = false;
        if(e.Type == MouseInteraction.MouseUp)
        {
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_CLICK);
            GuiUtils.In(TutorialPages[m_CurrentHowToPage]);
            // Example with 3 pages: the third MouseUp makes the index 3, which is not less than
            // Length, so the game enters ActionPhase; otherwise the next page is made visible.
            m_CurrentHowToPage ++;

            button.SetTexture(NextRollOver);

			nextNormal.visible = false;
			nextOver.visible = true;
            if(m_CurrentHowToPage >= TutorialPages.Length)
            {
                SetState(States.ActionPhase);
            }
            else
            {
                GuiUtils.SetVisible(TutorialPages[m_CurrentHowToPage], true);
                GuiUtils.Out(TutorialPages[m_CurrentHowToPage]);
            }
        }
        else if(e.Type == MouseInteraction.MouseDown)
        {
            button.SetTexture(NextRollOver);
			nextNormal.visible = false;
			nextOver.visible = true;
        }
        else if(e.Type == MouseInteraction.MouseOver)
        {
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
            button.SetTexture(NextRollOver);
			
			nextNormal.visible = false;
			nextOver.visible = true;
        }
    }
}
