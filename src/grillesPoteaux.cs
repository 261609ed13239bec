using UnityEngine;

/// <summary>
/// Repère posé sur chaque grille et chaque poteau d'une ligne, à côté de son composant grille ou
/// poteau : grille y cherche ses voisins (setListesGrilles) par leur indice.
/// </summary>
public class grillesPoteaux : MonoBehaviour {
}
