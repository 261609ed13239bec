using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sur chaque icône d'accessoire de l'UI : on la glisse sur un bloc capteur de la clôture pour y
/// poser l'accessoire. Pendant le glisser, Global.bDragAccessoire est vrai et les blocs capteurs
/// survolés s'inscrivent dans Global.CapteurReceptionAccessoire ; au lâcher, Global.bDragAccessoireLache
/// passe à vrai le temps que le bloc reçoive l'accessoire, puis tout revient à zéro.
/// </summary>
public class scriptDragAccessoire : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public string nomAccessoire;	// Nom de l'accessoire que l'icône insère (ex. accessoirePortail2m, accessoirePoubelle).

	private bool bGlisse = false;	// Vrai pendant le glisser de cette icône.
	private Vector3 positionDepart;	// Place de l'icône avant le glisser.

	/// <summary>
	/// Change la taille insérée par l'icône, en mètres : le suffixe "<taille>m" du nom est remplacé.
	/// Par exemple accessoirePortail2m devient accessoirePortail3m pour 3, et accessoirePMR22m reste
	/// accessoirePMR22m pour 2.
	/// </summary>
	public void changeTailleAccessoire(int valeur) {
		nomAccessoire = nomAccessoire.Substring(0, nomAccessoire.Length - 2) + valeur + "m";
	}

	public void OnBeginDrag(PointerEventData eventData) {
		// Une icône masquée par changeTailleAccessoireInter (CanvasGroup non interactif) ne se glisse pas.
		CanvasGroup groupe = GetComponent<CanvasGroup>();
		if (groupe != null && !groupe.interactable) {
			return;
		}
		bGlisse = true;
		positionDepart = transform.position;
		Global.bDragAccessoire = true;
		Global.bDragAccessoireLache = false;
		Global.CapteurReceptionAccessoire = null;
		Global.iAccessoirePalissade = 0;
	}

	public void OnDrag(PointerEventData eventData) {
		if (bGlisse) {
			// L'icône suit le pointeur.
			transform.position = Input.mousePosition;
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
		if (!bGlisse) {
			return;
		}
		bGlisse = false;
		transform.position = positionDepart;
		Global.bDragAccessoire = false;
		Global.bDragAccessoireLache = true;
		// Le bloc capteur sous le pointeur au moment du lâcher reçoit l'accessoire ; lâché ailleurs, rien n'est posé.
		if (Global.CapteurReceptionAccessoire != null) {
			Global.CapteurReceptionAccessoire.GetComponent<capteurAccessoire>().recevoirAccessoire(nomAccessoire);
		}
		Global.bDragAccessoireLache = false;
		Global.CapteurReceptionAccessoire = null;
		Global.iAccessoirePalissade = 0;
	}
}
