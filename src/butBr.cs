using UnityEngine;

/// <summary>
/// But brésilien d'une palissade (prefabs "butBresilien*"), posé sur l'objet parent de sa grille de
/// niveau 1. grille.activerGrille lui confie la mise en évidence du but entier.
/// </summary>
public class butBr : MonoBehaviour {

	public GameObject cadreSelection;	// Cadre de sélection qui entoure le but brésilien.

	// Méthode d'affichage/masquage du cadre de sélection du but brésilien (grille sélectionnée ou non).
	public void activerGrille(bool bEtat) {
		cadreSelection.SetActive(bEtat);
	}
}
