using UnityEngine;

/// <summary>
/// Sur chaque bloc capteur (objets/blocCapteur), posé par palissade ou fronton sur une case libre de la
/// ligne. Survolé pendant le glisser d'une icône d'accessoire, il s'inscrit comme bloc de réception ;
/// au lâcher il pose l'accessoire à sa case (indiceBloc) par l'ajoutAccessoire de sa ligne, si
/// l'accessoire est du genre de son conteneur et si ses cases sont encore libres.
/// Le genre vient du conteneur qui porte le bloc : ConteneurCapteurs1m/2m/3m de la palissade (portails et
/// PMR de cette largeur), ConteneurCapteursPoubelle (poubelles), ConteneurCapteursAssisDebout (bancs),
/// et pour un fronton ConteneurCapteursPoubelle (poubelles) et ConteneurCapteursVelo (appuis et racks vélo).
/// </summary>
public class capteurAccessoire : MonoBehaviour {

	public int indiceBloc;	// Case de la ligne où le bloc est posé (donnée par palissade/fronton).

	private palissade lignePalissade;	// Ligne qui porte le bloc : une palissade...
	private fronton ligneFronton;		// ... ou un fronton.
	private string genre;			// "1m", "2m", "3m", "Poubelle", "Banc" ou "Velo".

	// Chaque image où le pointeur est sur le bloc pendant un glisser, le bloc se donne comme réception.
	void OnMouseOver () {
		if (Global.bDragAccessoire && Global.CapteurReceptionAccessoire != gameObject) {
			trouverLigne();
			Global.CapteurReceptionAccessoire = gameObject;
			Global.iAccessoirePalissade = 0;
			if (lignePalissade != null) {
				Global.iAccessoirePalissade = lignePalissade.gameObject.name.Contains("Bas") ? 2 : 1;
			}
		}
	}

	void OnMouseExit () {
		if (Global.CapteurReceptionAccessoire == gameObject) {
			Global.CapteurReceptionAccessoire = null;
			Global.iAccessoirePalissade = 0;
		}
	}

	/// <summary>
	/// Appelé au lâcher d'une icône sur ce bloc (scriptDragAccessoire.OnEndDrag).
	/// </summary>
	public void recevoirAccessoire (string nomAccessoire) {
		trouverLigne();
		if (genre == string.Empty || !accepte(nomAccessoire)) {
			return;
		}
		if (lignePalissade != null) {
			int largeur = genre.EndsWith("m") ? int.Parse(genre.Substring(0, 1)) : 0;
			if (estLibre(accessoires.casesDe(lignePalissade, nomAccessoire), largeur)) {
				lignePalissade.StartCoroutine(accessoires.reposerAccessoires(null));
				lignePalissade.ajoutAccessoire(nomAccessoire, indiceBloc);
			}
		} else if (estLibre(ligneFronton.tabAccessoiresVelo, 0)) {
			ligneFronton.ajoutAccessoire(nomAccessoire, indiceBloc);
		}
	}

	// Vrai si l'accessoire est du genre du conteneur du bloc.
	bool accepte (string nomAccessoire) {
		bool bAPart = nomAccessoire.Contains("Poubelle") || nomAccessoire.Contains("Velo") || nomAccessoire.Contains("Banc");
		if (genre == "Poubelle" || genre == "Banc" || genre == "Velo") {
			return nomAccessoire.Contains(genre);
		}
		// Portails et PMR : la largeur du catalogue (en cm) doit être celle du conteneur.
		return !bAPart && int.Parse(Global.tailleObjets[nomAccessoire].ToString()) / 100 + "m" == genre;
	}

	// Vrai si aucune case de l'accessoire, poteaux qui le bornent compris (2 x largeur en mètres de part
	// et d'autre de indiceBloc ; largeur 0 : une case), ne porte déjà un accessoire. Un poteau qui borne
	// aussi l'accessoire voisin sert aux deux : tout autre chevauchement touche une case d'accessoire.
	bool estLibre (string[] tabCases, int largeur) {
		for (int i = indiceBloc - 2 * largeur; i <= indiceBloc + 2 * largeur; i++) {
			if (tabCases[i] != null && tabCases[i].Contains("accessoire")) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Cherche parmi les palissades et les frontons celui dont un conteneur de capteurs porte ce bloc.
	/// Les conteneurs 1m/2m/3m, poubelles et bancs sont partagés par les deux palissades : comme dans
	/// palissade.Start, la ligne du bas prend l'enfant 0 des conteneurs 1m/2m/3m et l'enfant 1 des
	/// conteneurs poubelles et bancs, la ligne du haut l'inverse.
	/// </summary>
	void trouverLigne () {
		lignePalissade = null;
		ligneFronton = null;
		genre = string.Empty;
		foreach (palissade p in FindObjectsOfType(typeof(palissade))) {
			int enfant = p.gameObject.name.Contains("Bas") ? 0 : 1;
			if (estSous(p.ConteneurCapteurs1m.transform.GetChild(enfant))) {
				genre = "1m";
			} else if (estSous(p.ConteneurCapteurs2m.transform.GetChild(enfant))) {
				genre = "2m";
			} else if (estSous(p.ConteneurCapteurs3m.transform.GetChild(enfant))) {
				genre = "3m";
			} else if (estSous(p.ConteneurCapteursPoubelle.transform.GetChild(1 - enfant))) {
				genre = "Poubelle";
			} else if (estSous(p.ConteneurCapteursAssisDebout.transform.GetChild(1 - enfant))) {
				genre = "Banc";
			}
			if (genre != string.Empty) {
				lignePalissade = p;
				return;
			}
		}
		foreach (fronton f in FindObjectsOfType(typeof(fronton))) {
			if (estSous(f.ConteneurCapteursPoubelle.transform)) {
				genre = "Poubelle";
			} else if (estSous(f.ConteneurCapteursVelo.transform)) {
				genre = "Velo";
			}
			if (genre != string.Empty) {
				ligneFronton = f;
				return;
			}
		}
	}

	// Vrai si le conteneur est un parent (à n'importe quel niveau) de ce bloc.
	bool estSous (Transform conteneur) {
		for (Transform t = transform.parent; t != null; t = t.parent) {
			if (t == conteneur) {
				return true;
			}
		}
		return false;
	}
}
