using UnityEngine;

/// <summary>
/// Repère du jeu de filets pare-ballon maille 45 d'une grille (cadres de 1 ou 2 m). Ses enfants 0..4
/// sont les filets des hauteurs 2 à 6 m ; grille.majPareFilet en montre un seul.
/// </summary>
public class grilleparefilet45 : MonoBehaviour {
}
