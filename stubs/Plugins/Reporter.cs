// Stand-in (remplaçant) de l'asset Reporter (Unity Log Viewer, visionneuse du journal) pour exécuter les
// scripts hors de Unity : seuls les membres appelés par src/ (OnGUIDraw, par ReporterGUI). Il recueille les
// lignes du journal (Debug.Log, print) ; OnGUIDraw les « dessine » en les écrivant sur la sortie standard,
// chacune une fois, préfixées de "[Reporter] ".
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour {
	public List<string> lignes = new List<string>();	// Lignes du journal reçues.

	private int nbLignesDessinees = 0;

	void Awake() {
		Application.RegisterLogCallback(recevoirLog);
	}

	void recevoirLog(string condition, string stackTrace, LogType type) {
		lignes.Add(condition);
	}

	// Dessine le journal : écrit les lignes reçues depuis le dernier dessin.
	public void OnGUIDraw() {
		for (; nbLignesDessinees < lignes.Count; nbLignesDessinees++) {
			System.Console.WriteLine("[Reporter] " + lignes[nbLignesDessinees]);
		}
	}
}
