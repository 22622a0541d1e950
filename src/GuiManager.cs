using UnityEngine;

public class GuiManager : MonoBehaviour
{
	public enum GuiTypes
	{
		None,
		MainMenu,
		HUD,
		IGM
	}
	
	public GameObject MainMenu;
	public GameObject HUD;
	public GameObject IGM;
	
	public static GuiManager s_Instance = null;
	public static GameObject s_CurrentGO = null;
	
	
	public static void SetCurrentGUI(GuiTypes guiType)
	{
		GameObject proposedGO = s_Instance.MainMenu;
		
		// Avoid Showing the Main Menu before HowToPlay clips ends
		if (Splash.splashOnce && guiType == GuiTypes.MainMenu )
		{
			GuiUtils.SetVisible(proposedGO, false);
			SoundManager.StopMusic();//StopOur current music
			SoundManager.PlayMusic(SndId.SND_GAME_BACKGROUND);// Play background music

			//setting splashOnce variable to avoid visualize previous levels intro video, 
			Splash.NotifyHowToPlayEnd();
			SetCurrentGUI(GuiTypes.HUD);		
			return;
		}
		
		

		// Safely Make the Current GO to Go Out with an Animation
		GuiUtils.Out(s_CurrentGO);
		switch (guiType)
		{
			case GuiTypes.MainMenu:
				MainMenuManager mainMenuManager = (MainMenuManager)s_Instance.MainMenu.GetComponent(typeof(MainMenuManager));
				mainMenuManager.SetDefaults();
				proposedGO = s_Instance.MainMenu;break;
			case GuiTypes.HUD:		proposedGO = s_Instance.HUD;break;
			case GuiTypes.IGM:		proposedGO = s_Instance.IGM;break;
		}
		
		// Make the New Current GO to Come In with an Animation
		GuiUtils.In(proposedGO);
		
		// Set the New Current GO to Visible
		GuiUtils.SetVisible(proposedGO,true);
		
		// Set the Current GO for future use
		s_CurrentGO = proposedGO;
	}
	
	void Awake()
	{
		GuiUtils.SetVisible(MainMenu, true);
		GuiUtils.SetVisible(HUD, false);
		GuiUtils.SetVisible(IGM, false);
		// Set Callbacks for OnMotionFinished Event for Each Element
		GuiAnimation mainMenuAnim = (GuiAnimation)MainMenu.GetComponent(typeof(GuiAnimation));
		mainMenuAnim.MotionFinishedEvent += new TweenEventHandler(MainMenu_OnMotionFinished);
		GuiAnimation hudAnim = (GuiAnimation)HUD.GetComponent(typeof(GuiAnimation));
		hudAnim.MotionFinishedEvent += new TweenEventHandler(HUD_OnMotionFinished);
		GuiAnimation igmAnim = (GuiAnimation)IGM.GetComponent(typeof(GuiAnimation));
		igmAnim.MotionFinishedEvent += new TweenEventHandler(IGM_OnMotionFinished);
		// Zero Current GO
		s_CurrentGO = null;
	}
	
	void MainMenu_OnMotionFinished(object sender)
	{
		GuiAnimation ga = (GuiAnimation)MainMenu.GetComponent(typeof(GuiAnimation));
		if(ga.GetCurrentState() == GuiAnimation.Automatic.Out)
		{
			GuiUtils.SetVisible(MainMenu, false);
		}
	}
	
	void HUD_OnMotionFinished(object sender)
	{
		GuiAnimation ga = (GuiAnimation)HUD.GetComponent(typeof(GuiAnimation));
		if(ga.GetCurrentState() == GuiAnimation.Automatic.Out)
		{
			GuiUtils.SetVisible(HUD, false);
		}
	}
	
	void IGM_OnMotionFinished(object sender)
	{
		GuiAnimation ga = (GuiAnimation)IGM.GetComponent(typeof(GuiAnimation));
		if(ga.GetCurrentState() == GuiAnimation.Automatic.Out)
		{
			GuiUtils.SetVisible(IGM, false);
		}
	}
	
	void Start ()
	{
		GuiUtils.SetVisible(MainMenu, true);
		GuiUtils.SetVisible(HUD, false);
		GuiUtils.SetVisible(IGM, false);
		s_CurrentGO = null;
	}
	
	void OnEnable()
	{
		s_Instance = this;
	}
}
