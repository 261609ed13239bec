// Stand-in (remplaçant) de l'asset UltimateOrbitCamera (caméra en orbite autour d'une cible) pour exécuter
// les scripts hors de Unity : seuls les membres appelés par src/. Il n'y a pas de souris à suivre :
// au démarrage la caméra prend l'angle horizontal initialAngleX, son inclinaison reste celle de la scène.
using UnityEngine;

public class UltimateOrbitCamera : MonoBehaviour {
	public float initialAngleX = 0f;	// Angle horizontal (en degrés) de la caméra au démarrage.

	void Start() {
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, initialAngleX, 0f);
	}
}
