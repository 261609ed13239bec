using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// Accessoire posé dans une palissade ou à côté d'une ligne (portillon, passage PMR, banc, poubelle,
/// appui et rack vélo ; prefabs "accessoire*"). Sa position et son nom servent au devis (decompteAccessoires)
/// et à la suppression de l'accessoire dans sa ligne.
/// </summary>
public class accessoires : MonoBehaviour {

	public int indicePos;		// Case de la ligne où l'accessoire est posé.
	public string nomAccessoire;	// Nom du prefab de l'accessoire (ex. "accessoirePortail2m").

	public GameObject pareFilet45;	// Filets pare-ballon maille 45 (cadres de 1 ou 2 m) : enfants 0..4 = hauteurs 2 à 6 (absent pour bancs, poubelles, vélos).
	public GameObject pareFilet140;	// Filets pare-ballon maille 140 (cadres de 3 m) : enfants 0..2 = hauteurs 4 à 6 (absent pour bancs, poubelles, vélos).

	// Lit la hauteur de cadres et la hauteur pare-ballon par défaut de la palissade qui porte l'accessoire :
	// "Haut" dans le nom du parent = palissade du haut, sinon celle du bas (comme grille.Start pour les portails).
	private void lireHauteurs(out int hauteurCadres, out int hauteurFilet) {
		if( transform.parent.name.Contains("Haut") ) {
			hauteurCadres = Global.hauteurCadresDefaut0;
			hauteurFilet = Global.hauteurPareBallonDefaut0;
		}
		else {
			hauteurCadres = Global.hauteurCadresDefaut1;
			hauteurFilet = Global.hauteurPareBallonDefaut1;
		}
	}

	// Affiche l'enfant d'indice "indice" du conteneur et masque les autres (un indice hors bornes masque tout).
	private void afficherVariante(GameObject conteneur, int indice) {
		for( int i=0; i < conteneur.transform.childCount; i++ ) {
			conteneur.transform.GetChild(i).gameObject.SetActive(i == indice);
		}
	}

	// Méthode d'affichage du filet pare-ballon de l'accessoire à la hauteur pare-ballon de sa palissade,
	// avec la même règle que grille.majPareFilet : maille 45 au-dessus de cadres de 1 ou 2 m, maille 140 au-dessus de 3 m.
	public void majPareFilet() {
		int hauteurCadres, hauteurFilet;
		lireHauteurs(out hauteurCadres, out hauteurFilet);

		if( pareFilet45 != null ) {
			int indice45 = -1;
			if( hauteurCadres <= 2 && hauteurFilet > 0 ) {
				indice45 = hauteurFilet - 2;
			}
			afficherVariante(pareFilet45, indice45);
		}

		if( pareFilet140 != null ) {
			int indice140 = -1;
			if( hauteurCadres == 3 && hauteurFilet > 3 ) {
				indice140 = hauteurFilet - 4;
			}
			afficherVariante(pareFilet140, indice140);
		}
	}

	// Méthode d'affichage/masquage des points d'attache du filet pare-ballon de l'accessoire.
	// Chaque poteauAttaches porte un point par hauteur (enfants 0..4 = 2 à 6 m) ; seul celui de la hauteur
	// pare-ballon est montré, et seulement si le pare-ballon dépasse les cadres (comme poteau.affMasqueAttaches).
	public void affMasqueAttaches(bool bAfficher) {
		int hauteurCadres, hauteurFilet;
		lireHauteurs(out hauteurCadres, out hauteurFilet);

		int indice = -1;
		if( bAfficher && hauteurFilet > hauteurCadres ) {
			indice = hauteurFilet - 2;
		}

		// Les variantes de hauteur inactives de l'accessoire sont mises à jour aussi.
		foreach( poteauAttaches attaches in gameObject.GetComponentsInChildren<poteauAttaches>(true) ) {
			afficherVariante(attaches.gameObject, indice);
		}
	}

	// Un clic sur l'accessoire posé (effacement permis, clic hors de l'UI) l'enlève de sa ligne.
	// palissade.suppressionAccessoire reconstruit toute la palissade sans accessoire, et les frontons
	// sans les leurs : les autres accessoires sont reposés à l'image suivante (reposerAccessoires).
	void OnClick() {
		if( Global.bAccessoiresEffacables && !EventSystem.current.IsPointerOverGameObject() ) {
			palissade lignePalissade = transform.parent.GetComponent<palissade>();
			if( lignePalissade != null ) {
				lignePalissade.StartCoroutine(reposerAccessoires(this));
				lignePalissade.suppressionAccessoire(nomAccessoire, indicePos);
			}
			else {
				transform.parent.GetComponent<fronton>().suppressionAccessoire(nomAccessoire, indicePos);
			}
			Destroy(gameObject);
		}
	}

	// Cases de la palissade où se marque l'accessoire : bancs et poubelles à côté, portails et PMR dedans.
	public static string[] casesDe(palissade ligne, string nom) {
		if( nom.Contains("Poubelle") || nom.Contains("Banc") ) {
			return ligne.tabAccessoiresAssisDebout;
		}
		return ligne.tabAccessoiresConstruction;
	}

	// Lancée juste avant une insertion ou une suppression dans une palissade, elle relève aussitôt (dans
	// StartCoroutine) les accessoires posés sur les lignes, sauf celui qu'on retire ; à l'image suivante,
	// quand les pièces remplacées sont détruites (palissade.supprimerGrille prendrait sinon une ancienne
	// grille du même indice), elle repose à sa case chaque accessoire dont la case s'est vidée. Les
	// frontons viennent après les palissades : y reposer un portail refait les frontons (fronton.majLigne),
	// qui perdent alors leurs accessoires.
	public static IEnumerator reposerAccessoires(accessoires retire) {
		ArrayList lignes = new ArrayList(FindObjectsOfType(typeof(palissade)));
		lignes.AddRange(FindObjectsOfType(typeof(fronton)));
		ArrayList releve = new ArrayList();
		foreach( MonoBehaviour ligne in lignes ) {
			foreach( accessoires a in ligne.GetComponentsInChildren<accessoires>() ) {
				if( a != retire ) {
					releve.Add(new object[] { ligne, a.nomAccessoire, a.indicePos });
				}
			}
		}
		yield return null;
		foreach( object[] r in releve ) {
			string nom = (string)r[1];
			int position = (int)r[2];
			palissade p = r[0] as palissade;
			fronton f = r[0] as fronton;
			if( p != null && string.IsNullOrEmpty(casesDe(p, nom)[position]) ) {
				p.ajoutAccessoire(nom, position);
			}
			else if( f != null && string.IsNullOrEmpty(f.tabAccessoiresVelo[position]) ) {
				f.ajoutAccessoire(nom, position);
			}
		}
	}
}
