using UnityEngine;

/// <summary>
/// Poteau du panier de basket latéral intégré à une palissade (prefab "poteauBasket"). Ses enfants 0 et 1
/// sont les paniers des deux hauteurs (palissade active celui de Global.hauteurPanierBasketLateral*).
/// Il tient la place d'un poteau de la ligne : le filet pare-ballon s'y attache comme sur un poteau.
/// </summary>
public class poteaBasket : MonoBehaviour {

	public int palissadeFronton;	// Ligne du poteau : 0 palissade du haut, 1 palissade du bas.
	public int indice;		// Case du poteau dans la ligne.

	// Méthode d'affichage/masquage des points d'attache du pare-ballon (enfants 0..4 du poteauAttaches = 2 à 6 m),
	// comme poteau.affMasqueAttaches : le point de la hauteur pare-ballon de la ligne n'est montré que si elle
	// dépasse les cadres voisins. Pendant la construction de la ligne les grilles voisines n'ont pas encore
	// leur hauteur : la hauteur de cadres par défaut de la ligne sert de minimum.
	public void affMasqueAttaches(bool bAfficher, palissade laPalissade) {
		poteauAttaches scriptPoteauAtt = gameObject.GetComponentInChildren<poteauAttaches>();
		if( scriptPoteauAtt != null ) {
			for( int i=0; i < scriptPoteauAtt.transform.childCount; i++ ) {
				scriptPoteauAtt.transform.GetChild(i).gameObject.SetActive(false);
			}

			if( bAfficher ) {
				int hauteurFilet = Global.hauteurPareBallonDefaut0;
				int hauteurCadres = Global.hauteurCadresDefaut0;
				if( palissadeFronton == 1 ) {
					hauteurFilet = Global.hauteurPareBallonDefaut1;
					hauteurCadres = Global.hauteurCadresDefaut1;
				}
				hauteurCadres = Mathf.Max(hauteurCadres, Mathf.Max(laPalissade.getHauteurPrecNextGrille(indice, -1), laPalissade.getHauteurPrecNextGrille(indice, 1)));

				if( hauteurFilet >= 2 && hauteurFilet > hauteurCadres ) {
					scriptPoteauAtt.transform.GetChild(hauteurFilet-2).gameObject.SetActive(true);
				}
			}
		}
	}
}
