// Stand-in (remplaçant) de l'asset UniFileBrowser (fenêtre de choix de fichier) pour exécuter les scripts
// hors de Unity : seuls les membres appelés par src/. La fenêtre n'est pas dessinée : l'hôte y choisit un
// fichier (choisirFichier) ou la ferme sans choix (fermerFenetre).
using System;
using UnityEngine;

public class UniFileBrowser : MonoBehaviour {
	public static UniFileBrowser use;	// L'instance de la scène.

	public bool fenetreOuverte = false;	// Vrai pendant que la fenêtre attend un choix.

	private Action<string> fonctionFichier;
	private Action fonctionFermeture;

	void Awake() {
		use = this;
	}

	// Ouvre la fenêtre ; fonction recevra le chemin du fichier choisi.
	public void OpenFileWindow(Action<string> fonction) {
		fonctionFichier = fonction;
		fenetreOuverte = true;
	}

	// fonction sera appelée quand la fenêtre est fermée sans choix.
	public void SendWindowCloseMessage(Action fonction) {
		fonctionFermeture = fonction;
	}

	// L'utilisateur choisit ce fichier : la fenêtre se ferme et donne le chemin.
	public void choisirFichier(string chemin) {
		if (fenetreOuverte) {
			fenetreOuverte = false;
			fonctionFichier(chemin);
		}
	}

	// L'utilisateur ferme la fenêtre sans choisir.
	public void fermerFenetre() {
		if (fenetreOuverte) {
			fenetreOuverte = false;
			if (fonctionFermeture != null) {
				fonctionFermeture();
			}
		}
	}
}
