/*
 * Shows a background and a progress bar while the chosen scene streams in, then loads that scene
 * once its stream progress reaches 1.
 */
using UnityEngine;

public class Preloader: MonoBehaviour{
	
	public Texture2D BackgroundImage;
	public Rect BackgroundRect;
	public Texture2D ProgressBarImage;
	public Rect ProgressBarRect;
	public Scenes.List SceneToSwitch;
	
	private float m_Percent;

	// Use this for initialization
	void Start () {
		
		m_Percent = 0; 
	}
	
	// Update is called onceper frame
	void Update () {
		Debug.Log ("@todo: replace this with the menu");
		
		m_Percent = Application.GetStreamProgressForLevel( (int) SceneToSwitch);
		
		if(m_Percent >= 1.0f)
		{
				Application.LoadLevel((int) SceneToSwitch);
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(BackgroundRect, BackgroundImage);
		
		// The bar's width is the full width times the progress fraction, e.g. 300 pixels at 0.4
		// draws 120; x, y and height stay fixed.
		Rect NewProgressBarRect = new Rect(ProgressBarRect.x, ProgressBarRect.y,ProgressBarRect.width*m_Percent, ProgressBarRect.height);
		
		GUI.DrawTexture(NewProgressBarRect, ProgressBarImage);
	}
}
