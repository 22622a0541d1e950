/*
 * Shows a one- or two-digit level number using digit textures, advancing the count each time the
 * level sign's animation starts. A single centred digit is used below 10, and a left and right
 * pair from 10 up. An Update state waits for MessagesManager's level-up timer and then animates
 * the single digit out.
 */
using UnityEngine;

public class LevelNumberSetter : MonoBehaviour {
	
	private enum LevelNumberState {Update, WaitEnd, End}	
	
	public Texture2D[] numbers;
	
	public GameObject leftDigit;
	public GameObject onlyDigit;
	public GameObject riteDigit;
	
	public GameObject levelSign;
	
	private GuiTexture leftNumber;
	private GuiTexture onlyNumber;
	private GuiTexture riteNumber;
	
	private GuiAnimation leftAnim;
	private GuiAnimation onlyAnim;
	private GuiAnimation riteAnim;
	
	private int firstDigit;
	private int secondDigit;
	
    private LevelNumberState currentState;
	/// <summary>
	/// Caches the digit textures and animations and subscribes to the level sign's motion events;
	/// the starting state is End.
	/// </summary>
	void Start () {
		leftNumber = leftDigit.GetComponent(typeof(GuiTexture)) as GuiTexture;
		onlyNumber = onlyDigit.GetComponent(typeof(GuiTexture)) as GuiTexture;
		riteNumber = riteDigit.GetComponent(typeof(GuiTexture)) as GuiTexture;
		
		leftAnim = leftDigit.GetComponent(typeof(GuiAnimation)) as GuiAnimation;
		onlyAnim = onlyDigit.GetComponent(typeof(GuiAnimation)) as GuiAnimation;
		riteAnim = riteDigit.GetComponent(typeof(GuiAnimation)) as GuiAnimation;
		GuiAnimation levelSignAnimation;
		levelSignAnimation = levelSign.GetComponent(typeof(GuiAnimation)) as GuiAnimation;
		levelSignAnimation.MotionStartedEvent += this.animStarted;
		levelSignAnimation.MotionFinishedEvent += this.animEnded;
		
		firstDigit = 0;
		secondDigit = 0;
		currentState = LevelNumberState.End;
	}
	
	void Update () {
		switch(currentState){
		case LevelNumberState.Update:
			// Elapsed time since MessagesManager.s_LevelUpTimer is compared with the wait setting
			// on MessagesManager.s_Instance.
			if(Time.time - MessagesManager.s_LevelUpTimer > MessagesManager.s_Instance.LevelUpWaitTimeToDissapear)
			{
				onlyAnim.Out ();
				currentState = LevelNumberState.WaitEnd;
			}
			break;
		case LevelNumberState.End:
			break;
		}
	}
	
	private void animEnded(object sender)
	{
	}
		
	private void animStarted(object sender)
	{
		Debug.Log ("A");
		// Counts up on every start of the sign's motion, even in the Update state where nothing is
		// redrawn.
		this.secondDigit ++;
		if(currentState != LevelNumberState.Update)
		{
			// numbers needs at least ten textures, indexed by digit. Example: from 0 and 9, the
			// next start makes secondDigit 10, which wraps to 0 with firstDigit 1, so the pair
			// shows 1 and 0.
			if(firstDigit == 0 && secondDigit <= 9)
			{
				this.onlyNumber.SetTexture(numbers[secondDigit]);
				this.onlyAnim.In ();
			}
			else
			{
				if(secondDigit > 9)
				{
					this.secondDigit = 0;
					this.firstDigit ++;
					if(this.firstDigit > 9)
						this.firstDigit = 9;
				}
				this.leftNumber.SetTexture( numbers[firstDigit]);
				this.riteNumber.SetTexture( numbers[secondDigit]);
				this.leftAnim.In ();
				this.riteAnim.In ();
			}
		}
	}
}
