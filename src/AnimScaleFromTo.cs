/*
 * Grows a GuiTexture's height from minHeight by speed per frame and hides the object once the
 * height passes maxHeight. StartScale shows it and begins; Update steps it while isScaling is set.
 */
using UnityEngine;

public class AnimScaleFromTo : GuiAnimation
{
	private GuiTexture currentTexture;
	public int maxHeight;
	public int minHeight;
	public float time;
	private bool isScaling;
	private float currentProgress;
	public float speed = 0.1f;
	
	public override void GuiAnimation_Awake()
	{
		GuiUtils.SetVisible(gameObject, false);
		currentTexture = gameObject.GetComponent(typeof(GuiTexture)) as GuiTexture;
		isScaling = false;
	}
	
	public override void GuiAnimation_Update()
	{
		if(isScaling)
		{
			// The step is per frame, not per second. With minHeight 10, maxHeight 12 and speed
			// 0.5, the height reaches 13 after six frames and stops.
			currentProgress += speed;
			currentTexture.height = (int)Mathf.Floor(currentProgress);
			
			if(currentTexture.height > maxHeight)
			{
				StopScale();
			}
		}
	}
	
	private void StopScale()
	{
		GuiUtils.SetVisible(gameObject, false);
		isScaling = false;
		currentProgress = 0.0f;
	}
	
	public void StartScale()
	{
		GuiUtils.SetVisible(gameObject, true);
		currentTexture.height = minHeight;
		currentProgress = minHeight;
		isScaling = true;
	}
}
