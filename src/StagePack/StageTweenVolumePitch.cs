/*
 * Fades an AudioSource's volume and pitch between start and end values using a 0-to-1 tween, and
 * starts playback on begin if the source is idle.
 */
using UnityEngine;

using StagePack;

namespace StagePack{
	// Stage implementation for modifying an audio source volume and pitch through a tweenable object
	public class StageTweenVolumePitch : StageTweenable{
	
		// the audio source object to change its volume and pitch
		public AudioSource target;
	
		// initial and final volumes
		public float startVolume = 1f;
		public float endVolume = 1f;
		
		// initial and final pitches
		public float startPitch = 1f;
		public float endPitch = 1f;
		
		public override void begin (){
			// default initial and final tween values (we handle the final values here)
			beginValue = 0;
			endValue = 1;
			
			base.begin ();
		
			// set initial volume of the audio source
			target.volume=startVolume;
			
			// start playing to allow changes with inactive audio sources
			if(!target.isPlaying)
				target.Play();
		}
		public override void operate (){
			base.operate ();
	
			// set the current volume and pitch
			target.volume=Mathf.Lerp(startVolume,endVolume,value);
			target.pitch=Mathf.Lerp(startPitch,endPitch,value);
		}
	}
}
