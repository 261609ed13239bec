// Stand-in (remplaçant) de l'asset EMOpenCloseMotion (panneau d'UI qui s'ouvre et se ferme) pour exécuter
// les scripts hors de Unity : seuls les membres appelés par src/, plus l'état ouvert ou fermé.
using UnityEngine;

public class EMOpenCloseMotion : MonoBehaviour {
	public bool ouvert = false;	// Vrai quand le panneau est ouvert.

	public void Open() {
		ouvert = true;
	}

	public void Close() {
		ouvert = false;
	}
}
