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
		Color activeColor = new Color(1f,1f,1f,1f);
		Color desactiveColor = new Color(0.784f,0.784f,0.784f,0.5f);

		// True greys the PF labels (0.784 grey, half alpha) and sets texteQuartOuDemi white, and
		// false swaps the two colours.
		if ( bEtat ) {
			activeColor = new Color(0.784f,0.784f,0.784f,0.5f);
			desactiveColor = new Color(1f,1f,1f,1f);
		}

		textePF.color = activeColor;
		texteLongueurPF.color = activeColor;
		texteLargeurPF.color = activeColor;

		texteLongueurPFm.color = activeColor;
		texteLargeurPFm.color = activeColor;

		texteQuartOuDemi.color = desactiveColor;

		// The toggles follow bEtat and the inputs follow its opposite, so the two are never
		// editable together.
		ToggleQuartOuDemiDemi.interactable = bEtat;
		ToggleQuartOuDemiQuart.interactable = bEtat;
		inputLongueurPF.interactable = !bEtat;
		inputLargeurPF.interactable = !bEtat;
	}
}
