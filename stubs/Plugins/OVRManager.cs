// Stand-in (remplaçant) de l'asset OVRManager (Oculus) pour exécuter les scripts hors de Unity : seuls les
// membres appelés par src/. Aucun casque n'est présent tant que l'hôte ne met pas
// OVRManager.display.isPresent à true.
using UnityEngine;

public class OVRManager : MonoBehaviour {
	public static OVRDisplay display = new OVRDisplay();	// Le casque (l'écran de réalité virtuelle).
}
