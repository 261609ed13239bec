using UnityEngine;

/// <summary>
/// Repère des points d'attache du filet pare-ballon sur un poteau (ou un accessoire, un poteau de
/// basket). Ses enfants 0..4 sont les attaches des hauteurs 2 à 6 m ; poteau.affMasqueAttaches en
/// montre une seule.
/// </summary>
public class poteauAttaches : MonoBehaviour {
}
