/*
 * Plays a timed splash by broadcasting goTo* messages with a tag string to child objects, each
 * step scheduling the next with Invoke. The continue button's first release skips ahead. Once
 * skipped, or once the message has appeared, the next release disables the button and fades all
 * splash elements out.
 */
using UnityEngine;

public class GuiSplashManager : MonoBehaviour
{
	public GuiObject continueButton;
	public GameObject scrollText;
	private bool skipAvailable=true;
	
	void Awake()
	{
		continueButton.MouseEvent += new MouseEventHandler(continueButtonHandle);
		continueButton.MouseEnabled = false;
	}
	
	void Start()
	{
		startSplashAnim();
	}
	
	void continueButtonHandle(object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseUp:{
				if(skipAvailable)
				{
					skip();
				}
				else
				{
					continueButton.MouseEnabled = false;
					hideSplash();
				}
			}break;
		}
	}
	
	void skip()
	{
		skipAvailable = false;
		
		// Cancels every pending Invoke here, so the timed chain cannot resume after the set*
		// messages place elements at their end state.
		CancelInvoke();
		
		BroadcastMessage("setSize", "Logo");
		BroadcastMessage("setColor", "Logo");
		BroadcastMessage("setPosition", "Logo");
		
		BroadcastMessage("setSize", "Character");
		BroadcastMessage("setColor", "Message");
		BroadcastMessage("setColor", "R2D2");
		BroadcastMessage("setPosition", "3MLogo");
	}
	
	void startSplashAnim()
	{
		continueButton.MouseEnabled = true;
		resizeLogo();
	}

	void resizeLogo()
	{
		BroadcastMessage("goToSize", "Logo");
		// Timeline from start: logo color at 1s, move at 2s, character at 4.75s, message at 5.75s.
		Invoke("showLogo", 1f);
	}

	void showLogo()
	{
		BroadcastMessage("goToColor", "Logo");
		Invoke("moveLogo", 1f);
	}

	void moveLogo()
	{
		BroadcastMessage("goToPosition", "Logo");
		Invoke("showCharacter", 2.75f);
		Invoke("showR2D2", 1f);
	}

	void showCharacter()
	{
		BroadcastMessage("goToSize", "Character");
		Invoke("show3MLogo", 1f);
		Invoke("showMessage", 1f);
	}

	void showMessage()
	{
		BroadcastMessage("goToColor", "Message");
		continueButton.MouseEnabled = true;
		// From now on a release hides the splash rather than skipping.
		skipAvailable = false;
	}

	void show3MLogo()
	{
		BroadcastMessage("goToPosition", "3MLogo");
	}

	void showR2D2()
	{
		BroadcastMessage("goToColor", "R2D2");
	}

	void hideSplash()
	{
		BroadcastMessage("goToColor", "SplashElements" );
		Invoke("onSplashGone", 1f );
	}
	
	void onSplashGone()
	{
	}
}
