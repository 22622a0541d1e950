/*
 * Drives the playback speed of every state in an Animation with a tween from beginSpeed to
 * endSpeed, and starts the animation on begin.
 */
using UnityEngine;

using StagePack;

namespace StagePack
{
	// Stage implementation for modifying an animation speed through a tweenable object
	public class StageTweenAnimSpeed:StageTweenable
	{
		// the animation to change speed
		public Animation anim;
	
		// the speed (tween) generator
		public float beginSpeed;
		public float endSpeed = 1;
		
		public override void begin (){
			// set initial values
			beginValue = beginSpeed;
			endValue = endSpeed;
			base.begin ();
			
			// set the initial speed
			foreach (AnimationState state in anim)
				state.speed=beginSpeed;
			
			anim.Play();
			
		}
		
		public override void operate (){
			base.operate ();
			
			// set the current speed
			foreach (AnimationState state in anim)
				state.speed=value;
		}
	}
}
