/*
 * Switches between two input modes. When the flag is true, the QuartOuDemi toggles become usable
 * and their label turns opaque white, while the PF length and width fields lock and their labels
 * dim to translucent grey. False does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class activeBoutons : MonoBehaviour {
	
	public Text textePF;
	public Text texteLongueurPF;
	public Text texteLargeurPF;
	public Text texteLongueurPFm;
	public Text texteLargeurPFm;
	public InputField inputLongueurPF;
	public InputField inputLargeurPF;
	public Text texteQuartOuDemi;
	public Toggle ToggleQuartOuDemiDemi;
	public Toggle ToggleQuartOuDemiQuart;

	void Start () {
	
	}

	public void switchActivePF( bool bEtat ) {
		// The colours start as the false case and the branch swaps them, so the two label groups
		// never share a colour.
		Color couleurTextesPF = new Color(1f,1f,1f,1f);
		Color couleurTexteQuartOuDemi = new Color(0.784f,0.784f,0.784f,0.5f);

		if ( bEtat ) {
			couleurTextesPF = new Color(0.784f,0.784f,0.784f,0.5f);
			couleurTexteQuartOuDemi = new Color(1f,1f,1f,1f);
		}

		textePF.color = couleurTextesPF;
		texteLongueurPF.color = couleurTextesPF;
		texteLargeurPF.color = couleurTextesPF;

		texteLongueurPFm.color = couleurTextesPF;
		texteLargeurPFm.color = couleurTextesPF;

		texteQuartOuDemi.color = couleurTexteQuartOuDemi;

		ToggleQuartOuDemiDemi.interactable = bEtat;
		ToggleQuartOuDemiQuart.interactable = bEtat;
		inputLongueurPF.interactable = !bEtat;
		inputLargeurPF.interactable = !bEtat;
	}
}
