using UnityEngine;

/// <summary>
/// Repère du jeu de filets pare-ballon maille 140 d'une grille (cadres de 3 m). Ses enfants 0..2 sont
/// les filets des hauteurs 4 à 6 m ; grille.majPareFilet en montre un seul.
/// </summary>
public class grilleparefilet140 : MonoBehaviour {
}
