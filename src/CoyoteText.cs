/*
 * On start, puts one of five phrases, picked at random, in parentheses into the GuiTextField on
 * the same object.
 */
using UnityEngine;

public class CoyoteText : MonoBehaviour {

	// Use this for initialization
	void Start () {
			// Random.Range with ints excludes the upper bound, so this yields 1 to 5, one value
			// per case.
			int randNumber= Random.Range(1, 6);
			string frase="";
			switch(randNumber){
			case 1:
				frase="Hungryus Moronicus";
				break;
			case 2:
				frase="Eatibus almost anythingus";
				break;
			case 3:
				frase="Apetitius giganticus";
				break;
			case 4:
				 frase="Roadrunnerus Digestus";
				break;
			case 5:
				frase="Desertous-operativus Idioticus";
				break;
			}

		GuiTextField t=(GuiTextField)this.GetComponent(typeof(GuiTextField));
		t.text="(" + frase + ")";

	}

}
