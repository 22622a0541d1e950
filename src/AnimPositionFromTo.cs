/*
 * Moves a GuiObject's x and y between positionFrom and positionTo with the inherited tween; z is
 * ignored. Awake records the object's current spot and chooses the still position that Reset
 * restores: positionFrom with modifiedOnStart, otherwise the original spot. Update advances the
 * tween and writes the lerped position, truncated to int, every frame. goToPosition and
 * comeFromPosition set the direction, duration and easing, then start a run.
 */
using UnityEngine;

public class AnimPositionFromTo : Tweenable {
	public Vector3  positionTo;
	public Vector3  positionFrom;
	public float  positionToDuration=0.0f;
	public float  positionFromDuration=0.0f;
	
	public easings easingTo;
	public easings easingFrom;
	public bool modifiedOnStart=false;
	
	private Vector3 positionStart;
	private Vector3 positionEnd;
	
	private Vector3 positionOriginal;
	
	private Vector3 originalStart;
	private Vector3 originalEnd;
	
	private GuiObject obj;
	
	// Use this for initialization
	private void Awake () {
		
		obj = (GuiObject) gameObject.GetComponent(typeof(GuiObject));
		
		t = new Tween(this);
		
		positionOriginal = new Vector3(obj.x, obj.y, 0);
		
		if(modifiedOnStart)
		{
			// Start and end are equal, so after Reset the object holds at this point until a run
			// begins.
			originalStart = originalEnd = positionFrom;
		}
		else
		{
			originalStart = originalEnd = positionOriginal;
		}
		Reset();
		
		t.duration = positionToDuration;
		t.func = getEasingFunction((int)easingTo);
		t.rewind();
	}
	
	// Update is called once per frame
	private void Update () {
		
		update();
		
		Vector3 position = Vector3.Lerp(positionStart,positionEnd,value);
		
		// The lerp is truncated toward zero, so 10.9 becomes 10.
		obj.x=(int)position.x;
		obj.y=(int)position.y;
	}
	
	public void Reset()
	{
		positionStart=originalStart;
		positionEnd=originalEnd;
	}
	
	public void StartIn()
	{
		goToPosition(name);
	}
	
	public void StartOut()
	{
		comeFromPosition(name);
	}
	
	
	public void goToPosition(string id)
	{
		if(name==id)
		{
			t.begin=0.0f;
			t.finish=1.0f;
			t.duration=positionToDuration;
			t.func=getEasingFunction((int)easingTo);
			positionStart = positionFrom;
			positionEnd = positionTo;
			
			start();
		}
	}
	
	public void setPosition(string id)
	{
		if(id==name)
		{
			goToPosition(id);
			
			t.fforward();
		}
	}
	
	public void comeFromPosition(string id)
	{
		if(name==id)
		{
			// This guard returns early when called before Awake has created the tween.
			if(t == null) {
				Debug.Log("Warning t is null. Prevent a browser crash.");
				return;
			}
			t.begin=0.0f;
			t.finish=1.0f;
			t.duration=positionFromDuration;
			
			t.func=getEasingFunction((int)easingFrom);
			positionStart = positionTo;
			positionEnd = positionFrom;
			start();
		}
	}
}
