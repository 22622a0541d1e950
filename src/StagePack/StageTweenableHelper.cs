/*
 * Component wrapping one Tween. begin builds it from the easing index, the begin and end values,
 * the duration and the timing mode, then starts it. operate advances it each call, and
 * onMotionFinished marks it finished.
 */
using UnityEngine;

using StagePack;

namespace StagePack
{
	// "nexo" class allowing not inheriting MonoBehaviour from tweenable (i.e., save the dependency of being attached to a GO --> we can use multiple tweens without necessity to attach multiple times to a GO
	public class StageTweenableHelper:Tweenable{
	
		public Tweenable.easings easing;
		// tween duration
		public float tweenDuration;
		
		public float beginValue;
		public float endValue;
		
		private bool finished;
		
		// whether the tween duration and timing are in seconds or in frames
		public bool tweenUseSeconds=true;
		
		// initialize the tween and begin it
		public void begin(){
			t = new Tween(this, getEasingFunction((int)this.easing), beginValue, endValue, duration, tweenUseSeconds);
			start();
		}
		
		public void operate(){
			update();
		}
	
		// accesor method for property "isFinished"
		public bool isFinished {get {return finished;} }
		
		// callback called when a tween is finished
		public override void onMotionFinished(Tween tween) {
			// finished is never cleared, so each run needs a new helper, as StageTweenable adds
			// one per begin.
			finished = true;
        }
	}
}
