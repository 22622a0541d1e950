/*
 * Runs two independent message sequences whose state lives in static fields: a level-up message
 * with a two-digit level number, and a countdown over CountDownGO. The static starters only set a
 * machine to Start. Update then plays the in-animation and waits, and the GuiAnimation finished
 * callbacks start the timers and end each sequence. Awake stores the instance in s_Instance, which
 * other classes read.
 */
using UnityEngine;

public class MessagesManager : MonoBehaviour 
{
	public GameObject[] CountDownGO;
	public GameObject LevelUpGO;

	public float LevelUpWaitTimeToDissapear = 1.5f;
	public float CountDownWaitTimeBetween = 0.5f;
	
    public static MessagesManager s_Instance;
	private GuiAnimation m_LevelUpAnim;
		
	/// <summary>
	/// Each sequence moves Start, WaitStart, Update, WaitEnd, End; the Wait states end only when a
	/// motion-finished callback fires.
	/// </summary>
	public enum States {Start, WaitStart, Update, WaitEnd, End};
	public static States s_LevelUpState;
	public static float s_LevelUpTimer;
	public static States s_CountDownState;
	public static float s_CountDownTimer;
	public static int s_CountDownCurrent;
	

	public static void StartCountDown()
	{
		MessagesManager.s_CountDownState = States.Start;
		MessagesManager.s_CountDownCurrent = 0; 
	}
	
	public static void ShowLevelUp()
	{
		MessagesManager.s_LevelUpState = States.Start;
	}
	
	//Atributos para GameScreen
	//GUITEXTURE
	public Texture2D[] numbers;
	
	public GameObject leftDigit;
	public GameObject onlyDigit;
	public GameObject riteDigit;
	
	private GuiTexture leftNumber;
	private GuiTexture onlyNumber;
	private GuiTexture riteNumber;
	
	private GuiAnimation leftAnim;
	private GuiAnimation onlyAnim;
	private GuiAnimation riteAnim;
	
	private int firstDigit;
	private int secondDigit;
	private bool showOnlyNumber;
	public event MessageEventHandler Message321GOFinishedEvent;
	public event MessageEventHandler MessageAfterGOFinishedEvent;
	public event MessageEventHandler Message2FinishedEvent;
	public event MessageEventHandler Message1FinishedEvent;
    /// <summary>
    /// Both sequences start at End, so nothing shows until StartCountDown or ShowLevelUp is called.
    /// </summary>
    void Awake() 
	{		
        s_Instance = this;
        m_LevelUpAnim = (GuiAnimation)LevelUpGO.GetComponent(typeof(GuiAnimation));
		m_LevelUpAnim.MotionFinishedEvent += this.LevelUp_OnMotionFinished;
	
		foreach(GameObject go in CountDownGO)
		{
			GuiAnimation guiAnimation = (GuiAnimation)go.GetComponent(typeof(GuiAnimation));
			guiAnimation.MotionFinishedEvent += this.CountDown_OnMotionFinished;
		}

		s_LevelUpState = States.End;
		s_CountDownState = States.End;
		
		//GAMESCREEN
		leftNumber = leftDigit.GetComponent(typeof(GuiTexture)) as GuiTexture;
		onlyNumber = onlyDigit.GetComponent(typeof(GuiTexture)) as GuiTexture;
		riteNumber = riteDigit.GetComponent(typeof(GuiTexture)) as GuiTexture;
		
		leftAnim = leftDigit.GetComponent(typeof(GuiAnimation)) as GuiAnimation;
		onlyAnim = onlyDigit.GetComponent(typeof(GuiAnimation)) as GuiAnimation;
		riteAnim = riteDigit.GetComponent(typeof(GuiAnimation)) as GuiAnimation;
		
		firstDigit = 0;
		// Starting at 1 and incrementing before display makes the first level-up show 2.
		secondDigit = 1;
		
    }

	void Update() 
	{
		switch(s_LevelUpState)
		{
			case States.Start:
					this.secondDigit ++;	
					// Example: 9 becomes 0 with firstDigit 1, shown as the pair 1 and 0. Once
					// firstDigit would pass 9, both digits clamp to 9, so the display stays at 99.
					if(this.secondDigit > 9)					{
						this.secondDigit = 0;
						this.firstDigit ++;
						if(this.firstDigit > 9){
							this.firstDigit = 9;
							this.secondDigit = 9;
						}
					}
					
					this.onlyNumber.SetTexture(numbers[secondDigit]);
					this.leftNumber.SetTexture(numbers[firstDigit]);
					this.riteNumber.SetTexture(numbers[secondDigit]);
					
					m_LevelUpAnim.In();						
					// Below 10 only the single digit animates; Update uses the same test so the
					// matching digits animate out.
					if(this.firstDigit < 1)
					{
						this.onlyAnim.In();
					}
					else
					{
						this.leftAnim.In ();
						this.riteAnim.In ();
					}
					
				    s_LevelUpState = States.WaitStart;
				break;
			case States.Update:
				if(Time.time - s_LevelUpTimer > LevelUpWaitTimeToDissapear)
                {
					m_LevelUpAnim.Out();					
					if(firstDigit < 1)
					{
						this.onlyAnim.Out();
					}
					else
					{
						this.leftAnim.Out ();
						this.riteAnim.Out ();
					}
                    s_LevelUpState = States.WaitEnd;
                }
				break;
			case States.End:
				break;
		}
		
		switch(s_CountDownState)
		{
			case States.Start:
                // Shows item s_CountDownCurrent; as items 1, 2 and 3 appear, Message2, Message1
                // and MessageAfterGO fire, and item 0 fires none.
                GuiUtils.In(CountDownGO[s_CountDownCurrent]);
                s_CountDownState = States.WaitStart;
			switch(s_CountDownCurrent)
			{
				case 1:
					if(Message2FinishedEvent != null)
                		Message2FinishedEvent(null);
					break;
				case 2:
					if(Message1FinishedEvent != null)
                		Message1FinishedEvent(null);
					break;
				case 3:
					if(MessageAfterGOFinishedEvent != null)
                		MessageAfterGOFinishedEvent(null);
					break;
			}
				break;
			case States.Update:
				if(Time.time - s_CountDownTimer > CountDownWaitTimeBetween)
                {
                    GuiUtils.Out(CountDownGO[s_CountDownCurrent]);
                    s_CountDownCurrent ++;
                    // Example with 4 items: after item 3 goes out the index becomes 4, so the
                    // sequence waits for that out-motion to finish.
                    if(s_CountDownCurrent >= CountDownGO.Length)
                    {
                        s_CountDownState = States.WaitEnd;
                    } else {
                        s_CountDownState = States.Start;
                    }
                }
				break;
			case States.End:
				break;
		}
	}
    //----------

	private void LevelUp_OnMotionFinished(object sender)
    {
        // Callbacks only advance from the wait states; a motion finishing in any other state is
        // ignored.
        if(s_LevelUpState == States.WaitStart)
        {
            s_LevelUpTimer = Time.time;
            s_LevelUpState = States.Update;
        }
        else if(s_LevelUpState == States.WaitEnd)
        {
            s_LevelUpState = States.End;
        }
    }

	private void CountDown_OnMotionFinished(object sender)
    {
		if(s_CountDownState == States.WaitStart)
        {
			// The wait between items is timed from the end of the in-motion, so animation time is
			// not counted.
			s_CountDownTimer = Time.time;
            s_CountDownState = States.Update;
        }
        else if(s_CountDownState == States.WaitEnd)
        {
			// One callback is shared by all countdown objects; the out-motion finishing in WaitEnd
			// raises the completion event and ends the sequence.
			if(Message321GOFinishedEvent != null)
                Message321GOFinishedEvent(this);
			s_CountDownState = States.End;
        }
    }
}
