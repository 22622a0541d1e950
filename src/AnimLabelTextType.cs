/*
 * Types a GuiLabel's text one character per timer tick. Start stores the label's text and clears
 * it. StartIn shows the first character at once and then appends one per 1/playFPS seconds.
 * StartOut stops the timer and shows the full text.
 */
using UnityEngine;
using System;

public class AnimLabelTextType : MonoBehaviour {
	
	public float playFPS = 30;
	
	private GuiLabel obj;
	
	private string fullText;
	private int currentCharNum;
	
	private int playIntervalId;
	
	
	// Use this for initialization
	void Start () {
		
		obj = gameObject.GetComponent(typeof(GuiLabel)) as GuiLabel;
		
		fullText = obj.text;
		obj.text = "";
		
	}
	
	public void StartIn()
	{
		startTyping(name);
	}
	
	public void StartOut()
	{
		skipTyping(name);
	}
	
	private void startTyping(string id)
	{
		if(id==name)
		{
			currentCharNum = 0;
			// The first character appears at once. For "Hi" at 30 FPS, "H" shows now, "i" shows
			// about 0.033 s later, and the tick after that clears the interval.
			typeChar(this, null);
			
			// An empty text gets no timer, since there is nothing left to type.
			if(fullText.Length>0) {
				float cadence = 1.0f / playFPS;

				playIntervalId = Interval.SetInterval(cadence, new TimerElapsed(typeChar),true);
			}
		}
	}
	
	private void skipTyping(string id)
	{
		if(id==name)
		{
			Interval.ClearInterval(playIntervalId);
			
			obj.text = fullText;
			obj.SetText(fullText);
		}
	}
	
	/// <summary>
	/// currentCharNum indexes fullText, and the timer stops once every character has been appended.
	/// </summary>
	private void typeChar(System.Object source,  EventArgs e)
	{
		if(currentCharNum<fullText.Length) {
			
			obj.text = obj.text + fullText[currentCharNum];
			obj.SetText(obj.text);
			
			currentCharNum++;
			
		} else {
			Interval.ClearInterval(playIntervalId);
		}
		
	}
	
	private void OnDisable()
	{
		Interval.ClearInterval(playIntervalId);
	}
}
