/*
 * Swaps a GuiTexture's texture through frames loaded from a Resources path, on an Interval timer
 * at FPS. Start keeps the original texture, loads the frames and, with playOnStart in play mode,
 * calls Play. Each tick shows the current frame, then moves the index according to playMode. An
 * index out of range restores the original texture and stops the timer.
 */
using UnityEngine;
using System;

public class GuiAnimatedTexture : GuiTexture {
	public enum playModes {PlayOnce,Loop,Bounce,LoopBounce,RandomFrames}; 
	public playModes playMode;
	
	public string animatedTexturePath = "";
	public float FPS = 30f;	
	public bool playOnStart = true;
	
	private int currentTextureNum = 0;
	private bool playingForward = true;
	
	private UnityEngine.Object[] textures;
	private Texture2D replacingTexture;
	private Texture2D originalTexture;
	
	private int playIntervalId;
	
	protected override void Start () {
		base.Start();
		
		originalTexture = texture;
		
		if(animatedTexturePath=="")
		{
			print ("Texture Path missing in AnimatedTexture ID: " + name);	
		}
		else
		{
			textures = Resources.LoadAll(animatedTexturePath, typeof(Texture2D));
			
			if(playOnStart && Application.isPlaying==true)
				Play();
		}
	}
	
	public void Play()
	{
		// The previous timer is cleared so repeated Play calls do not stack intervals. The index
		// and direction restart from frame 0.
		Interval.ClearInterval(playIntervalId);
		currentTextureNum = 0;
		playingForward = true;
		float cadence = 1.0f / FPS;
		playIntervalId = Interval.SetInterval(cadence, new TimerElapsed(swapTexture),true);
	}
	
	private void swapTexture(System.Object source,  EventArgs e) {
		
		// This is the stop condition for PlayOnce and Bounce, and the case where nothing loaded.
		// With 3 frames, PlayOnce shows 0, 1, 2 and then ends here on the tick where the index is
		// 3.
		if(textures==null || currentTextureNum>=textures.Length || currentTextureNum<0)
		{
			texture = originalTexture;
			Interval.ClearInterval(playIntervalId);
			return;
		}
		
		replacingTexture = (Texture2D)textures[currentTextureNum];
		texture = replacingTexture;
		switch(playMode)
		{
			case playModes.PlayOnce:
			{		
				currentTextureNum++;
			}
			break;

			case playModes.Loop:
			{	
				currentTextureNum++;
				if(currentTextureNum==textures.Length)
				{
					currentTextureNum=0;
				}
			}
			break;
			
			case playModes.Bounce:
			{
				if(playingForward)
				{
					currentTextureNum++;
					// Hitting the end steps back to the last frame. With 3 frames, Bounce shows 0,
					// 1, 2, 2, 1, 0, and then the index -1 ends playback.
					if(currentTextureNum==textures.Length)
					{
						currentTextureNum = currentTextureNum - 1;
						playingForward = false;
					}
				} else {
					currentTextureNum--;
				}
			}
			break;
			
			case playModes.LoopBounce:
			{
				if(playingForward)
				{
					currentTextureNum++;
					if(currentTextureNum==textures.Length)
					{
						currentTextureNum = currentTextureNum - 1;
						playingForward = false;
					}
				} else {
					currentTextureNum--;
					// The ends are clamped back in range and the direction flips, so each end
					// frame shows twice in a row.
					if(currentTextureNum<0)
					{
						currentTextureNum = currentTextureNum + 1;
						playingForward = true;
					}			
				}
			}
			break;
			
			case playModes.RandomFrames:
			{
				// The next frame is random but differs from the one just shown.
				currentTextureNum = randomRangeExcept(0, textures.Length, currentTextureNum);
			}
			break;
		}
		
	}
	
	private int randomRangeExcept(int min, int max, int excluded) {
		// With one frame or none in the range there is no other choice, so min is returned instead
		// of looping forever.
		if(max - min <= 1) {
			return min;
		}
		int frame=UnityEngine.Random.Range(min, max);
		while(frame==excluded) { 
			frame=UnityEngine.Random.Range(min, max); 
		}
		return frame;
	}
	
	private void OnDestroy() {
		Interval.ClearInterval(playIntervalId);
	}
}
