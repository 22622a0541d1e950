/*
 * Default stage behavior for the Switcher sequence: begin clears finished and activates the
 * activateBegin objects, operate does nothing, and end deactivates the deactivateEnd objects.
 * Subclasses set finished to let the driver move on.
 */
using UnityEngine;

using StagePack;

namespace StagePack
{
	// Base implementation (some defaults) of a stage
	public class StageImpl:MonoBehaviour, IStage
	{
		// game objects which are set active at the beginning:
		public GameObject[] activateBegin;
		// self-explanatory
		public GameObject[] deactivateEnd;
	
		// GOs are set to active by recursive
		public bool activateRecursively;
		// GOs are set to inactive by recursive
		public bool deactivateRecursively;
		
		// Has this stage been finished?
		protected bool finished;
		
		public virtual void begin()
		{
			finished = false;
			for(int i=0;i<activateBegin.Length;++i)
			{
				// With activateRecursively set, children are activated too; otherwise only the
				// object's own active flag changes.
				if(activateRecursively)
					activateBegin[i].SetActiveRecursively(true);
				else
					activateBegin[i].active=true;
			}
		}
		public virtual void operate(){}
		public virtual void end()
		{
			for(int i=0;i<deactivateEnd.Length;++i)
			{
				if(deactivateRecursively)
					deactivateEnd[i].SetActiveRecursively(false);
				else
					deactivateEnd[i].active=false;
			}
		}
		
		// accesor method for property "isFinished"
		public bool isFinished {get {return finished;} }
	}
}
