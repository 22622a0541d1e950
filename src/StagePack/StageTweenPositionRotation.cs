/*
 * Moves a target from its start toward endTarget with a 0-to-1 tween, interpolating position and,
 * when they differ, rotation. The end pose is read every frame, so a moving endTarget is followed.
 */
using UnityEngine;

using StagePack;

namespace StagePack{
	// Stage implementation for modifying a object position and rotation through a tweenable object
	public class StageTweenPositionRotation : StageTweenable{
		// initial position and rotation
		private Vector3 initPos;
		private Quaternion initRot;
		
		// the object to change its position and rotation
		public GameObject target;
		
		// "OPTIONAL": the starting position (useful for when another assets has set the position in the project, or for animation interpolation (e.g., with tweenAnimSpeed))
		public GameObject fromTarget;
		
		// the final position and rotation
		public GameObject endTarget;
		
		public override void begin (){
			// default initial and final tween values
			beginValue = 0;
			endValue = 1;
			
			base.begin ();
		
			// set the initial position - DEFAULT is from the current position
			if(fromTarget==null){
				initPos=target.transform.position;
			}else{
				initPos=fromTarget.transform.position;
				// With fromTarget set, the target snaps there first so the tween starts from that
				// point.
				target.transform.position=initPos;
			}
			initRot=target.transform.rotation;
		}
		public override void operate (){
			base.operate ();
		
			// set the current position
			target.transform.position=Vector3.Lerp(initPos,endTarget.transform.position,value);
			
			// set the current rotation (ONLY if the destination rotation and the initial rotation are different, to avoid checking colliders against the rotation)
			if(initRot!=endTarget.transform.rotation)
				target.transform.rotation=Quaternion.Lerp(initRot,endTarget.transform.rotation,value);
		}
	}
}
