using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Les tests partagent l'état statique du moteur et du projet : ils tournent l'un après l'autre.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Outils des tests : la scène telle que l'hôte d'exemple la construit, et les actions de
/// l'utilisateur passées comme l'hôte les lit sur son entrée.
/// </summary>
public static class Outils {

	// Construit la scène, savePHP et takeScreenshot pointés sur le serveur donné, sinon sur un port
	// local où rien n'écoute (les requêtes échouent aussitôt), puis la recharge par Global.restartGame
	// pour repartir des valeurs par défaut du projet.
	public static void Demarrer(string adresse = null) {
		Programme.Adresse = adresse ?? "http://127.0.0.1:" + PortLibre() + "/";
		Hote.Exceptions.Clear();
		Programme.ConstruireScene();
		Faire("Global restartGame");
	}

	// Lignes d'action de l'hôte, chacune comprise et sans exception des scripts.
	public static void Faire(params string[] lignes) {
		foreach (string ligne in lignes) {
			Assert.True(Programme.Executer(ligne), ligne);
			Assert.Empty(Hote.Exceptions);
		}
	}

	// Ouvre le configurateur comme après un code accepté, sans serveur.
	public static void Ouvrir() {
		Faire("accueil ouvrirAppli");
	}

	public static int PortLibre() {
		TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
		ecoute.Start();
		int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
		ecoute.Stop();
		return port;
	}

	public static T Comp<T>(string nom) where T : Component {
		return Programme.Trouver(nom).GetComponent<T>();
	}
}
