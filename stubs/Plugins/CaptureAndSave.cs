// Stand-in (remplaçant) de l'asset CaptureAndSave (capture d'écran enregistrée dans la galerie) pour
// exécuter les scripts hors de Unity. src/ ne fait que le tenir dans un champ (screenshot.gestionScreenshot) :
// aucun membre n'est appelé, la capture passe par takeScreenshot.
using UnityEngine;

public class CaptureAndSave : MonoBehaviour {
}
