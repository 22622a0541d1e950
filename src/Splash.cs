/*
 * Holds the splash menu's singleton and its OnHowToPlayEnd event, which NotifyHowToPlayEnd raises
 * so listeners such as Options can enable pausing. On its first Update after each enable it
 * switches the GUI to the main menu.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{

	public static Splash instance;

	public event HowToPlayEnd OnHowToPlayEnd;
	public static void NotifyHowToPlayEnd()
	{
		// instance must already be set by OnEnable before this static call.
		if(instance.OnHowToPlayEnd != null)
		{
			instance.OnHowToPlayEnd();
		}
	}

	private float startButtonWidth = 80;
	private float startButtonHeight = 50;
	private float howToTextWidth = 500;
	private float howToTextHeight = 300;
	private float howToButtonWidth = 80;
	private float howToButtonHeight = 50;

	private bool startButtonPressed = false;
	
	//State machine:
	private enum SplashState
	{
		Start,
		HowToPlay,
		StartCountdown,
		None
	};
	
	public static bool splashOnce = false;
	
	SplashState currentState;

	void Awake()
	{
		startButtonPressed = false;
		// splashOnce selects the initial state: Start the first time, StartCountdown afterwards.
		if(!splashOnce)
			currentState = SplashState.Start;
		else
			currentState = SplashState.StartCountdown;	
	}
	
	void OnEnable()
	{
		instance = this;
		m_WasMenuSet = false;
	}

	void Start()
	{
	}

	void Update()
	{
		if (!m_WasMenuSet) {
			GuiManager.SetCurrentGUI(GuiManager.GuiTypes.MainMenu);
			m_WasMenuSet = true;
		}
	}

	private bool m_WasMenuSet;
}
