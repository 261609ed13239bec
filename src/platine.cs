using UnityEngine;

/// <summary>
/// Platine de fixation au sol. L'objet de la platine reste actif (Global.switchPlatinesVisibles la
/// retrouve par FindObjectsOfType) ; ses enfants sont les pièces visibles que l'on montre ou masque.
/// </summary>
public class platine : MonoBehaviour {

	// Une platine neuve suit le choix courant (platines ou scellement direct).
	void Start () {
		masquePlatine(Global.bPlatine);
	}

	// Méthode d'affichage (true) ou de masquage (false) de la platine.
	public void masquePlatine(bool bAfficher) {
		foreach( Transform enfant in transform ) {
			enfant.gameObject.SetActive(bAfficher);
		}
	}
}
