using UnityEngine;
using UnityEngine.EventSystems;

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
	// palissade.suppressionAccessoire reconstruit toute la palissade sans accessoire : les autres
	// accessoires de la palissade y sont donc reposés aussitôt, à leur case.
	void OnClick() {
		if( Global.bAccessoiresEffacables && !EventSystem.current.IsPointerOverGameObject() ) {
			palissade lignePalissade = transform.parent.GetComponent<palissade>();
			if( lignePalissade != null ) {
				accessoires[] tous = lignePalissade.GetComponentsInChildren<accessoires>();
				lignePalissade.suppressionAccessoire(nomAccessoire, indicePos);
				foreach( accessoires autre in tous ) {
					if( autre != this ) {
						lignePalissade.ajoutAccessoire(autre.nomAccessoire, autre.indicePos);
					}
				}
			}
			else {
				transform.parent.GetComponent<fronton>().suppressionAccessoire(nomAccessoire, indicePos);
			}
			Destroy(gameObject);
		}
	}
}
