/*
 * Runs several child stages side by side inside one stage. begin starts them all, each operate
 * advances the unfinished ones and ends each finished one, and the parent finishes once every
 * child has. With no children it finishes on its first operate.
 */
using UnityEngine;

using StagePack;

namespace StagePack{
	// Stage implementation that allows multi-stage operations (launch a "secondary" stage)
	public class StageMultiStage : StageImpl{
		public StageImpl[] stages;
	
		private bool[] ended;
		
		public override void begin(){
			base.begin();
		
			// ended is rebuilt on each begin, so a repeated run ends each child again.
			ended=new bool[stages.Length];
		
			// we begin all stages
			for(int i=0;i<stages.Length;i++){
				stages[i].begin();
			}
		}
		public override void operate(){
			// number of finished stages
			int numFinished=0;
		
			// we operate al stages
			for(int i=0;i<stages.Length;i++){
				if(stages[i].isFinished){
					// ended is needed in case the stage is activated from time to time
					if(!ended[i]){
						stages[i].end();
						ended[i]=true;
					}
					numFinished++;
				}else{
					stages[i].operate();
				}
			}
		
			// all stages ended?
			if(numFinished==stages.Length && !finished){
				finished=true;
			}
		}
		
	}
}
