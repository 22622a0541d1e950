/*
 * Plays stages one after another. Play begins the stage at currentStage, and each Update either
 * operates it or, once it reports finished, ends it and begins the next. After the last stage it
 * wraps to 0 when loop is set; otherwise it goes back to 0 and stops.
 */
using UnityEngine;

using StagePack;

namespace StagePack{
	// main class allowing the multi-stage framework
	public class Switcher:MonoBehaviour{
	
		// stage list
		public StageImpl[] stages;
		
		// whether the stages are played continuously or only once
		public bool loop;
		
		// current stage index
		public uint currentStage;
		
		private bool isPlaying;
		
		void Update(){
		
			// do we have a stage list to play?
			if(isPlaying && stages.Length>0){
				// handle current stage
				if(stages[currentStage].isFinished){
				
					// end current stage
					stages[currentStage].end();
					
					// get next stage index
					currentStage++;

					// E.g. with 3 stages, stage 2 finishing makes currentStage 3, which then wraps
					// to 0 or ends the sequence.
					if(currentStage==stages.Length){
						// depending on looping allowence, we set to 0 or end the multistage
						if(loop){
							currentStage=0;
							stages[currentStage].begin();
						}else{
							currentStage=0;
							End();
						}
					}else{
						// begin next stage
						stages[currentStage].begin();
					}
				}else{
					// update current stage

					stages[currentStage].operate();
				}
			}
		}
		
		// begin the multi-stage sequence
		public void Play(){
			isPlaying=true;
			if(stages.Length>0){
				// begin first stage
				stages[currentStage].begin();
			}
		}
		// temporarily stop the multi-stage sequence
		public void Stop(){
			isPlaying=false;
		}
		// end the multi-stage sequence
		public void End(){
			isPlaying=false;
		}
	}
}
