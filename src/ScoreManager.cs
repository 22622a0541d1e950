/*
 * Game-over screen: shows the score from ScoreMaster.instance truncated to an int, or "0" without
 * an instance. Try Again resets the game on MouseUp and plays hover and click sounds.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour 
{
	public GameObject TryAgainRegion;
	public GameObject ScoreLabel;
	
	void Awake() 
	{
		GuiObject guiObject = (GuiObject)TryAgainRegion.GetComponent(typeof(GuiObject));
		guiObject.MouseEvent += this.Score_OnTryAgain;
		
		if(ScoreMaster.instance!=null)
			GuiLabel.SetTextOn(ScoreLabel, ((int)(ScoreMaster.instance.score)).ToString());
		else
			GuiLabel.SetTextOn(ScoreLabel, "0");
	}
	
	
	private void Score_OnTryAgain(object sender, MouseEventArgs e) 
	{
		Debug.Log ("msg  " + e.Type.ToString());
		if(e.Type == MouseInteraction.MouseUp) 
		{
			SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_CLICK);			
			GameMaster.ResetGame();
		}
		else if(e.Type == MouseInteraction.MouseOver) 
		{
            SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
		}
	}	
}
