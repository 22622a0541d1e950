/*
 * Starts the assigned Switcher's stage sequence on the first Update only; firstUpdate keeps it from being
 * called again.
 */
using UnityEngine;

using StagePack;

public class Activator : MonoBehaviour {
	
	public Switcher switcher;
	
	bool firstUpdate=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(firstUpdate){
			firstUpdate=false;
			switcher.Play();
		}
	
	}
}
