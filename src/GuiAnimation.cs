using UnityEngine;
using System.Xml.Serialization;

public class GuiAnimation : Tweenable
{
	public enum Automatic
	{
		None,
		In,
		Out,
		Both,
	}
	
	public Automatic Auto;
	
	public float InDuration = 0.5f;
	public float OutDuration = 0.5f;
	public Tweenable.easings InEasing;
	public Tweenable.easings OutEasing;
	
	[HideInInspector]
	public GuiObject m_GuiObject;
	[HideInInspector]
	public GuiObjectContainer m_Container;
	
	private bool m_IsContainer;
	private Automatic m_Auto;
	private Automatic m_CurrentState;
	
	/// <summary>
	/// Init and set values from enum
	/// </summary>
	private void Awake()
	{
		m_GuiObject = (GuiObject) gameObject.GetComponent(typeof(GuiObject));
		m_Container = (GuiObjectContainer) gameObject.GetComponent(typeof(GuiObjectContainer));
		
		// Check if the object has a container and use group width and height
		m_IsContainer = false;
		if(m_Container != null)
		{
			m_IsContainer = true;
		}
		
		m_Auto = Automatic.None;
		m_CurrentState = Automatic.None;
		
		// Create Instance
		t = new Tween(this);
		// Set duration
		t.duration = InDuration;
		// Set transition
		t.func = getEasingFunction((int)InEasing);		
		// Show hidden
		t.rewind();		
		
		MotionStartedEvent += new TweenEventHandler (OnMotionStarted);
		MotionFinishedEvent += new TweenEventHandler (OnMotionFinished);

		GuiAnimation_Awake();
		
		// If auto is set start playing
		if(Auto == Automatic.In || Auto == Automatic.Both)
		{
			In();
		}
	}
	
	public void Restart()
	{
		GuiAnimation_Reset();
		
		t.rewind();
	}
	
	/// <summary>
	/// Update our tween
	/// </summary>
	private void Update()
	{
		// Call tween
		update();
		GuiAnimation_Update();
	}
	
	public bool IsContainer()
	{
		return m_IsContainer;
	}
	
	public void In()
	{
		if(t == null)
		{
			Debug.Log("Tween is null");
			return;
		}
		
		// Check if we are playing between states
		if(Auto == Automatic.Out || Auto == Automatic.Both)
		{
			m_Auto = Automatic.Out;
		}
		
		// Set state
		m_CurrentState = Automatic.In;

		// Mind that it starts from the end because is rewined
		t.begin = 0.0f;
		t.finish = 1.0f;
		t.duration = InDuration;
		t.func = getEasingFunction((int)InEasing);
		
		GuiAnimation_In();
	}
	
	public void Out()
	{
		if(t == null)
		{
			Debug.Log("Tween is null");
			return;
		}
		
		// Check if we are playing between states
		if(Auto == Automatic.In)
		{
			m_Auto = Automatic.In;
		}
		
		// Set state
		m_CurrentState = Automatic.Out;

		t.begin = 0.0f;
		t.finish = 1.0f;
		t.duration = OutDuration;
		t.func = getEasingFunction((int)OutEasing);

		GuiAnimation_Out();
		
	}
	
	public Automatic GetCurrentState()
	{
		return m_CurrentState;
	}

	private void OnMotionStarted (object sender)
	{
	}
	
	
	private void OnMotionFinished(object sender)
	{
		if(m_Auto == Automatic.Out || m_Auto == Automatic.Both)
		{
			m_Auto = Automatic.None;
			Out();
		}
		else if(m_Auto == Automatic.In || m_Auto == Automatic.Both)
		{
			m_Auto = Automatic.None;
			In();
		}	
	}
	
	#region 'Protected Section'


	/// <summary>
	/// Virtual function Awake
	/// </summary>
	public virtual void GuiAnimation_Awake()
	{
	}
	
	/// <summary>
	/// Virtual function Reset. Used when we need to reset the end values on the animation 
	/// e.g. if we set one GuiObject size and we bind to one GuiLabel size in Awake, we 
	/// wont see any changes in the animation because it calculates on the static values
	/// </summary>
	public virtual void GuiAnimation_Reset()
	{
	}
	
	/// <summary>
	/// Virtual function Update
	/// </summary>
	public virtual void GuiAnimation_Update()
	{
	}
	
	/// <summary>
	/// Virtual function called when click In
	/// </summary>
	public virtual void GuiAnimation_In()
	{
	}
	
	/// <summary>
	/// Virtual function called when click Out
	/// </summary>
	public virtual void GuiAnimation_Out()
	{
	}
	
	#endregion
}
