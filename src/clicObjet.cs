using UnityEngine;

/// <summary>
/// Sur la caméra principale : un clic gauche envoie OnClick à l'objet 3D sous le pointeur (grille,
/// poteau, accessoire). Le message va à l'objet qui porte le collider touché ; chaque receveur
/// décide lui-même s'il est éditable et si le clic n'est pas tombé sur l'UI.
/// </summary>
public class clicObjet : MonoBehaviour {

	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) {
				hit.collider.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
