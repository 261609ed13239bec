using UnityEngine;

/// <summary>
/// Repère d'un objet (et de ses enfants) qui garde sa couche : Global.ChangeLayers2 ne descend pas
/// dans un enfant qui porte ce composant.
/// </summary>
public class pelouse : MonoBehaviour {
}
