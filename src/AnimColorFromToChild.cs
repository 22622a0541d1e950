/*
 * Tweens a GuiObject's color between colorFrom and colorTo, as AnimColorFromTo does, but yoyoLoop
 * here makes the runs ping-pong without end. goToColor arms m_AutoOut when either AutoOut or
 * yoyoLoop is set. The finish handler then starts the out run and, under yoyoLoop, arms m_AutoIn.
 * The next finish starts the in run, which arms m_AutoOut again. LateUpdate lerps startColor to
 * endColor by the tween value each frame and writes the result to the GuiObject.
 */
using UnityEngine;

public class AnimColorFromToChild : Tweenable {

	public Color colorTo = Color.white;
	public Color colorFrom = Color.white;
	public float animDurationTo = 0.5f;
	public float animDurationFrom = 0.5f;

	public bool autoColorFrom = false;

	public easings easingTo;
	public easings easingFrom;

	public bool yoyoLoop = false;

	public bool playOnStart = false;
	public bool modifiedOnStart = true;

	public bool AutoOut = false;

	private Color currentColor;
	private Color startColor;
	private Color endColor;

	private GuiObject obj;

	private bool m_AutoOut;
	/// <summary>
	/// Set after an automatic out run while yoyoLoop is on, so that the next finish starts an in
	/// run.
	/// </summary>
	private bool m_AutoIn;

	// Use this for initialization
	private void Awake () {
		
		obj = (GuiObject) gameObject.GetComponent(typeof(GuiObject));
		
		t = new Tween(this);

		m_AutoOut = false;
		m_AutoIn = false;
		
		// With modifiedOnStart the object starts at colorFrom, otherwise at its current color.
		// Start and end are equal, so the color holds still until a run begins.
		if(modifiedOnStart)
		{
			currentColor = colorFrom;
			endColor = startColor = colorFrom;
		}
		else
		{
			currentColor = obj.color;
			endColor = startColor = obj.color;
		}
		
		t.duration = animDurationTo;
		t.func = getEasingFunction((int)easingTo);
		t.rewind();
		
		MotionFinishedEvent += new TweenEventHandler (ColorFromTo_onMotionFinished);
		
		if(playOnStart)
		{
			goToColor(name);
		}
	}
	
	// Update is called once per frame
	private void LateUpdate () {
		
		update();
		currentColor=Color.Lerp(startColor,endColor,value);
		obj.color = currentColor;
	}
	
	public void Reset()
	{
		if(modifiedOnStart)
		{
			currentColor = colorFrom;
			endColor = startColor = colorFrom;
		}
		else
		{
			currentColor = obj.color;
			endColor = startColor = obj.color;
		}
	}
	
	public void StartIn()
	{
		goToColor(name);
	}
	
	public void StartOut()
	{
		comeFromColor(name);
	}
	
	public void goToColor(string id)
	{
		if(name==id)
		{
			t.begin=0.0f;
			t.finish=1.0f;
			t.duration = animDurationTo;
			t.func=getEasingFunction((int)easingTo);

			startColor = colorFrom;
			endColor = colorTo;
			
			// yoyoLoop also arms the automatic out run. This is what closes the loop, because each
			// automatic StartIn comes back through here.
			if(AutoOut || yoyoLoop)
			{
				m_AutoOut = true;
			}
			
			start();

		}
	}
	
	public void comeFromColor(string id)
	{
		if(name==id)
		{
			t.begin=0.0f;
			t.finish=1.0f;
			t.duration=animDurationFrom;

			t.func=getEasingFunction((int)easingFrom);

			startColor = colorTo;
			endColor = colorFrom;

			start();
		}
	}
	public void setColor(string id)
	{
		//same as set color to
		setColorTo(id);
	}
	
	public void setColorTo(string id)
	{
		if(name==id)
		{
			goToColor(id);
			t.fforward();
		}
	}
	
	public void setColorFrom(string id)
	{
		if(name==id)
		{
			comeFromColor(id);
			t.fforward();
		}
	}
	
	/// <summary>
	/// Trace with yoyoLoop set: an in run finishes and m_AutoOut is set, so StartOut runs and
	/// m_AutoIn is armed. The out run finishes, so StartIn runs, which re-arms m_AutoOut. Turning
	/// yoyoLoop off stops re-arming after the current in run.
	/// </summary>
	void ColorFromTo_onMotionFinished (object sender)
	{
		if(m_AutoOut)
		{
			// m_AutoOut is cleared after StartOut, because comeFromColor does not touch it.
			StartOut();
			if(yoyoLoop)
			{
				m_AutoIn = true;
			}
			m_AutoOut = false;
		}
		else if(m_AutoIn)
		{
			StartIn();
			m_AutoIn = false;
		}
	}
	
}
