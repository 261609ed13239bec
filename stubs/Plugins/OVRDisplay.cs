// Stand-in (remplaçant) de la classe OVRDisplay de l'asset Oculus (OVRManager.display) : seul le membre
// appelé par src/.
public class OVRDisplay {
	public bool isPresent = false;	// Vrai si un casque est branché (réglé par l'hôte).
}
