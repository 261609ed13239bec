// Stand-in (remplaçant) de l'asset EMSimpleMotion (animations nommées des panneaux de l'UI) pour exécuter
// les scripts hors de Unity : seuls les membres appelés par src/. Rien n'est animé : chaque animation
// nommée garde son état, jouée (panneau ouvert) ou revenue au début (panneau fermé).
using System.Collections.Generic;
using UnityEngine;

public class EMSimpleMotion : MonoBehaviour {
	public string[] motions = new string[0];	// Noms des animations de l'objet (donnés par la scène).

	private List<string> motionsJouees = new List<string>();

	// Joue l'animation jusqu'au bout : elle est à l'état joué.
	public void PlayMotion(string nom) {
		if (System.Array.IndexOf(motions, nom) >= 0 && !motionsJouees.Contains(nom)) {
			motionsJouees.Add(nom);
		}
	}

	// Rejoue l'animation à l'envers : elle revient au début.
	public void RewindMotion(string nom) {
		motionsJouees.Remove(nom);
	}

	// Remet l'animation au début sans la jouer.
	public void Reset(string nom) {
		motionsJouees.Remove(nom);
	}

	// Vrai si l'animation est à l'état joué.
	public bool estJoue(string nom) {
		return motionsJouees.Contains(nom);
	}
}
