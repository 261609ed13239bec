using UnityEngine;

/// <summary>
/// But multisports placé au centre d'un fronton (prefab "but"). Il affiche les variantes que les
/// valeurs de Global donnent pour son extrémité du terrain : but gauche sous FrontonGauche, but
/// droit sous FrontonDroite. Chaque conteneur ci-dessous porte une variante par enfant, dans l'ordre
/// des valeurs ; une seule est active à la fois.
/// </summary>
public class but : MonoBehaviour {

	public UltimateOrbitCamera cameraBut;	// Caméra orbitale du but (fronton règle son angle initial pour le but gauche).

	public GameObject coteGauche;	// Remplissage du côté gauche : 0 droit (2 cadres acier 1 m), 1 semi-ouvert, 2 triphasé, 3 portillon 2 m, 4 passage handicapé.
	public GameObject coteDroite;	// Remplissage du côté droit, mêmes variantes que coteGauche.
	public GameObject fondHaut;		// Surface du haut : 0 acier, 1 bois, 2 plastique, 3 inox.
	public GameObject fondBas;		// Surface du bas : 0 acier, 1 bois, 2 plastique, 3 inox.
	public GameObject panierBasket;	// Paniers de basket : enfant 0 = hauteur 1, enfant 1 = hauteur 2 (hauteur 0 = pas de panier).
	public GameObject pareFilet;	// Filets pare-ballon au-dessus du but (3 m) : enfant 0 = 4 m, 1 = 5 m, 2 = 6 m.

	// Un but neuf (construction du fronton, ouverture d'un projet) reprend les valeurs enregistrées.
	void Start () {
		majBut(2);
		majBut(1);
		majFondBut(1);
		majFondBut(0);
		afficherPanier();
		majPareFilet();
	}

	// Le but appartient au fronton de droite si le nom de son parent contient "Droite" (comme fronton.Start).
	private bool estButDroite() {
		return transform.parent.name.Contains("Droite");
	}

	// Affiche l'enfant d'indice "indice" du conteneur et masque les autres (un indice hors bornes masque tout).
	private void afficherVariante(GameObject conteneur, int indice) {
		for( int i=0; i < conteneur.transform.childCount; i++ ) {
			conteneur.transform.GetChild(i).gameObject.SetActive(i == indice);
		}
	}

	// Méthode de mise à jour du remplissage d'un côté du but (2 = côté gauche, sinon côté droit, comme Global.setRemplissageCotesBut).
	public void majBut(int cote) {
		if( cote == 2 ) {
			if( estButDroite() ) {
				afficherVariante(coteGauche, Global.butDroiteRemplissageCoteGauche);
			}
			else {
				afficherVariante(coteGauche, Global.butGaucheRemplissageCoteGauche);
			}
		}
		else {
			if( estButDroite() ) {
				afficherVariante(coteDroite, Global.butDroiteRemplissageCoteDroite);
			}
			else {
				afficherVariante(coteDroite, Global.butGaucheRemplissageCoteDroite);
			}
		}
	}

	// Méthode de mise à jour de la surface du haut (1) ou du bas (0) du but.
	public void majFondBut(int haut) {
		if( haut == 1 ) {
			if( estButDroite() ) {
				afficherVariante(fondHaut, Global.butDroiteRemplissageHaut);
			}
			else {
				afficherVariante(fondHaut, Global.butGaucheRemplissageHaut);
			}
		}
		else {
			if( estButDroite() ) {
				afficherVariante(fondBas, Global.butDroiteRemplissageBas);
			}
			else {
				afficherVariante(fondBas, Global.butGaucheRemplissageBas);
			}
		}
	}

	// Méthode de pose du panier de basket du but : 0 l'enlève, une hauteur > 0 le pose à cette hauteur.
	// Le choix est retenu dans Global (savePHP l'enregistre : une hauteur > 0 vaut panier présent).
	public void majPanierBasketBut(int hauteur) {
		if( estButDroite() ) {
			Global.bPanierBasketDroite = hauteur > 0;
			Global.hauteurPanierBasketDroite = hauteur;
		}
		else {
			Global.bPanierBasketGauche = hauteur > 0;
			Global.hauteurPanierBasketGauche = hauteur;
		}

		afficherPanier();

		// La plate-forme s'allonge de Global.espaceBasket par panier de but (palissade.majInfos) : ses
		// dimensions sont recalculées, par la palissade du bas comme après la construction des lignes.
		GameObject.Find("palissadeBas").GetComponent<palissade>().majInfos();
	}

	// Affiche le panier selon les valeurs de Global pour ce but (aucun si absent ou de hauteur 0).
	private void afficherPanier() {
		int indice = -1;
		if( estButDroite() ) {
			if( Global.bPanierBasketDroite ) {
				indice = Global.hauteurPanierBasketDroite - 1;
			}
		}
		else {
			if( Global.bPanierBasketGauche ) {
				indice = Global.hauteurPanierBasketGauche - 1;
			}
		}

		afficherVariante(panierBasket, indice);
	}

	// Méthode d'affichage du filet pare-ballon au-dessus du but, à la hauteur pare-ballon de son fronton.
	// Le but mesure 3 m : seules les hauteurs 4 à 6 montrent un filet (comme le jeu maille 140 des grilles de 3 m).
	public void majPareFilet() {
		int hauteurFilet = Global.hauteurPareBallonDefaut2;
		if( estButDroite() ) {
			hauteurFilet = Global.hauteurPareBallonDefaut3;
		}

		afficherVariante(pareFilet, hauteurFilet - 4);
	}
}
