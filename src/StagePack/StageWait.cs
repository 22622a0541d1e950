/*
 * Stage that finishes once the given seconds of real time have passed since begin. Since it uses
 * realtimeSinceStartup, a zero time scale does not stop it, and seconds of 0 finishes on the first
 * operate.
 */
using UnityEngine;

using StagePack;

namespace StagePack{
	// Stage implementation for waint state
	public class StageWait:StageImpl{
		
		// counter
		private float count;
		private float timeBegin;
		
		public float seconds;
		
		public override void begin (){
			// reset counter
			count = 0;
			timeBegin = Time.realtimeSinceStartup;
			
			// default upper command
			base.begin ();
		}
		

		public override void operate (){
			// calculate count state
			count = Time.realtimeSinceStartup - timeBegin;

			// time elapsed
			if(count >= seconds){
				// set finished
				finished=true;
			}
		}


		
	}
}
