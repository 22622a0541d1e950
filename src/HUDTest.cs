/*
 * Debug panel drawn with immediate-mode GUI buttons that push test values into the static
 * HUDManager on every OnGUI pass: seed-o-meter, score, multiplier, radar icon and signs.
 */
using UnityEngine;

public class HUDTest : MonoBehaviour {
	
	private float seedometerval;
	private int scoreval;
	private int multiplierval;
			
	void Awake(){
		seedometerval = 0.0f;
		scoreval = 0;
		multiplierval = 0;
	
	}
	
	void OnGUI(){
		Rect r = new Rect(100, 100, 200, 50);
		if(GUI.Button(r, "Plus seed o meter"))
		{
			seedometerval += 10;
			
		}
		r = new Rect(100, 200, 200, 50);
		if(GUI.Button(r, "Minus seed o meter"))
		{
			seedometerval -= 10;
		}
		r = new Rect(400, 100, 50, 50);
		if(GUI.Button(r, "radar 1"))
		{
			HUDManager.SetRadarIcon(HUDManager.RadarIcon.Close);
		}
		r = new Rect(400, 200, 50, 50);
		if(GUI.Button(r, "radar 2"))
		{
			HUDManager.SetRadarIcon(HUDManager.RadarIcon.Near);
		}
		r = new Rect(400, 300, 50, 50);
		if(GUI.Button(r, "radar 3"))
		{
			HUDManager.SetRadarIcon(HUDManager.RadarIcon.Far);
		}
		r = new Rect(500, 150, 100, 50);
		if(GUI.Button(r, "multiplier +1"))
		{
			// Wraps at 5, and the Max below lifts 0 to 1: from 4, +1 gives 5 % 5 = 0, then 1; from
			// 1, -1 gives 0, then 1.
			multiplierval = (multiplierval + 1) % 5;
		}
		r = new Rect(500, 250, 100, 50);
		if(GUI.Button(r, "multiplier -1"))
		{
			multiplierval = (multiplierval - 1) % 5;
		}
		r = new Rect(100, 300, 50, 50);
		if(GUI.Button(r, "FOCUS"))
		{
			HUDManager.ShowSign(SeedOMeterStatus.Red);
		}
		r = new Rect(200, 300, 50, 50);
		if(GUI.Button(r, "TURBO"))
		{
			HUDManager.ShowSign(SeedOMeterStatus.Yellow);
		}
				
		multiplierval = Mathf.Max (multiplierval, 1);
		
		// Values are re-sent on every OnGUI call, and the score counter also grows on each call,
		// not once per frame.
		HUDManager.SetSeedOMeter(seedometerval);
		HUDManager.SetScore(scoreval);
		HUDManager.SetMultiplier(multiplierval);
		scoreval += 1;
	}
	
}
