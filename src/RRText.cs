/*
 * On start, writes one of five randomly picked phrases, in parentheses, into the GuiTextField on
 * the same object.
 */
using UnityEngine;

public class RRText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The integer Random.Range excludes 6, so every result matches a case.
		int randNumber= Random.Range(1, 6);
		string frase="";
		switch(randNumber){
		case 1:
			frase="Accelerati incredibilus";
			break;
		case 2:
			frase="Speedipus rex";
			break;
		case 3:
			frase="Velocitus incalculii";
			break;
		case 4:
			frase="Disappearialis quickies";
			break;
		case 5:
			frase="Ultra-sonicus ad infinitum";
			break;
		}
		
		GuiTextField t=(GuiTextField)this.GetComponent(typeof(GuiTextField));
		t.text="(" + frase + ")";
	}
}
