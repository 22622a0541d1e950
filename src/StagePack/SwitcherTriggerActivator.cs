/*
 * Starts the Switcher when a Player-tagged collider enters. Removing the trigger and this
 * component makes it fire only once.
 */
using UnityEngine;

using StagePack;

namespace StagePack{
	// trigger-based activator
	public class SwitcherTriggerActivator:MonoBehaviour{
	
		public Switcher switcher;
		public Collider trigger;
		
		void OnTriggerEnter(Collider other) {
			// only players can activate the trigger box
			if(other.gameObject.tag=="Player"){
				Destroy(trigger);
				switcher.Play();
				Destroy(this);
			}
		}
	}
}
