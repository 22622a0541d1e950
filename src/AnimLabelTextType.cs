using UnityEngine;
using System;

public class AnimLabelTextType : MonoBehaviour {
	
	public float playFPS = 30;
	
	private GuiLabel obj;
	
	private string currentText;
	private int currentCharNum;
	
	private int playIntervalId;
	
	
	// Use this for initialization
	void Start () {
		
		obj = gameObject.GetComponent(typeof(GuiLabel)) as GuiLabel;
		
		currentText = obj.text;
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
			typeChar(this, null);
			
			if(currentText.Length>0) {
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
			
			obj.text = currentText;
			obj.SetText(currentText);
		}
	}
	
	private void typeChar(System.Object source,  EventArgs e)
	{
		if(currentCharNum<currentText.Length) {
			
			obj.text = obj.text + currentText[currentCharNum];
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
