// Remplaçant (stand-in) du serveur web PHP, absent du projet, auquel savePHP et takeScreenshot envoient
// leurs formulaires : un petit serveur HTTP sur 127.0.0.1, projets gardés en mémoire (pas de SQL).
// Aucune passerelle SMS ni e-mail : chaque SMS et chaque e-mail est écrit sur la sortie standard
// et gardé dans Boite (la boîte d'envoi).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

public class Serveur {

	// Un projet créé par saveProject2.php ; donnees garde, par nom ("Piste", "Grilles", ...),
	// la réponse de openXxx.php déjà au format que lit savePHP.
	class Projet {
		public int id;
		public string code, telephone, CP, ville;
		public Dictionary<string, string> donnees = new Dictionary<string, string>();
	}

	// saveXxx.php à valeurs : les champs du formulaire, dans l'ordre où PostDataXxx les lit.
	// Couleurs : PostDataCouleurs donne [4] à l'objet 5 (plastique) et [5] à l'objet 6 (bois),
	// alors que saveCouleurs envoie bois avant plastique.
	static readonly Dictionary<string, string[]> valeurs = new Dictionary<string, string[]> {
		{ "Piste", new[] { "longueurPF", "largeurPF", "longueurTerrain", "largeurTerrain", "longueurPFMax", "largeurPFMax",
			"nbCouloirs", "largeurCouloirs", "securiteAutourPiste", "securiteInterieurPiste", "PFLibre", "QuartOuDemi" } },
		{ "Globales", new[] { "bVolley", "bButBresilienGauche", "bButBresilienDroite", "largeurButBresilienGauche",
			"largeurButBresilienDroite", "angleType", "bPareFilet", "hauteurCadresDefaut0", "hauteurCadresDefaut1",
			"hauteurCadresDefaut2", "hauteurCadresDefaut3", "bPanierBasketLateralGauche", "bPanierBasketLateralDroite",
			"hauteurPanierBasketLateralGauche", "hauteurPanierBasketLateralDroite", "typeGrille",
			"butGaucheRemplissageCoteGauche", "butGaucheRemplissageCoteDroite", "butDroiteRemplissageCoteGauche",
			"butDroiteRemplissageCoteDroite", "butGaucheRemplissageHaut", "butGaucheRemplissageBas",
			"butDroiteRemplissageHaut", "butDroiteRemplissageBas", "hauteurPareBallonDefaut0", "hauteurPareBallonDefaut1",
			"hauteurPareBallonDefaut2", "hauteurPareBallonDefaut3", "bAnglesDansPalissade", "hauteurPanierBasketGauche",
			"hauteurPanierBasketDroite", "bPlatine", "bEntretoise", "nbSave" } },
		{ "Couleurs", new[] { "raquette", "terrain", "poteaux", "acier", "plastique", "bois" } },
	};

	// saveXxx.php à liste : le champ qui porte le JSON, et les champs de chaque élément dans l'ordre
	// où rafficheGrillePerso, raffichePoteauPerso et ajoutAccessoire les lisent.
	static readonly Dictionary<string, (string champ, string[] champs)> listes = new Dictionary<string, (string, string[])> {
		{ "Grilles", ("Grilles", new[] { "perso", "palissadeFronton", "taille", "niveau", "indice", "bPareFiletSet" }) },
		{ "Poteaux", ("Poteaux", new[] { "bDouble", "indice", "palissadeFronton", "bPareBallon" }) },
		{ "Accessoires", ("Acc", new[] { "nom", "position", "palissade" }) },
	};

	public List<string> Boite = new List<string>();
	public int Port;
	public string Adresse;
	HttpListener ecoute;
	List<Projet> projets = new List<Projet>();
	string dossierImages;
	Random hasard = new Random();

	// Démarre sur ce port (0 : un port libre) et rend l'adresse de base, "http://127.0.0.1:PORT/".
	public string Demarrer(int port) {
		if (port == 0) {
			TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
			libre.Start();
			port = ((IPEndPoint)libre.LocalEndpoint).Port;
			libre.Stop();
		}
		Port = port;
		Adresse = "http://127.0.0.1:" + port + "/";
		dossierImages = Directory.CreateTempSubdirectory("serveur-images-").FullName;
		ecoute = new HttpListener();
		ecoute.Prefixes.Add(Adresse);
		ecoute.Start();
		new Thread(Boucle) { IsBackground = true }.Start();
		return Adresse;
	}

	public void Arreter() {
		ecoute.Close();
	}

	// Une requête à la fois : pas de verrou sur les projets.
	void Boucle() {
		while (true) {
			HttpListenerContext ctx;
			try {
				ctx = ecoute.GetContext();
			} catch {
				return;
			}
			try {
				Traiter(ctx);
			} catch (Exception e) {
				Console.WriteLine("ERREUR " + e.Message);
				Repondre(ctx, Encoding.UTF8.GetBytes("FAIL"), 500);
			}
		}
	}

	void Traiter(HttpListenerContext ctx) {
		string chemin = ctx.Request.Url.AbsolutePath;
		Console.WriteLine(ctx.Request.HttpMethod + " " + chemin);
		if (ctx.Request.HttpMethod == "GET") {
			string fichier = Path.Combine(dossierImages, Path.GetFileName(chemin));
			if (chemin.StartsWith("/images/") && File.Exists(fichier)) {
				ctx.Response.ContentType = "image/png";
				Repondre(ctx, File.ReadAllBytes(fichier), 200);
			} else {
				Repondre(ctx, new byte[0], 404);
			}
			return;
		}
		Dictionary<string, string> champs = new Dictionary<string, string>();
		Dictionary<string, byte[]> fichiers = new Dictionary<string, byte[]>();
		LireFormulaire(ctx.Request, champs, fichiers);
		string reponse;
		switch (chemin) {
			case "/saveProject2.php": reponse = Creer(champs, true); break;
			case "/saveProjectDesktop2.php": reponse = Creer(champs, false); break;
			case "/testCode.php":
				Projet p = projets.Find(x => x.code == Champ(champs, "code"));
				reponse = p != null ? p.id.ToString() : "FAIL";
				break;
			case "/recoverCode2.php": reponse = RenvoyerCode(champs, false); break;
			case "/renvoiCodeProject2.php": reponse = RenvoyerCode(champs, true); break;
			case "/sendEmail.php": reponse = Courriel(champs); break;
			case "/upload_file.php": reponse = Deposer(champs, fichiers); break;
			default: reponse = DonneesProjet(chemin, champs); break;
		}
		if (reponse == null) {
			Repondre(ctx, new byte[0], 404);
		} else {
			ctx.Response.ContentType = "text/plain; charset=utf-8";
			Repondre(ctx, Encoding.UTF8.GetBytes(reponse), 200);
		}
	}

	// Rend "id///drapeau///code" ; le drapeau "true" (adresse du bureau) passe l'étape du SMS.
	string Creer(Dictionary<string, string> champs, bool bSMS) {
		string code;
		do {
			code = hasard.Next(100000, 1000000).ToString();
		} while (projets.Exists(x => x.code == code));
		Projet p = new Projet { id = projets.Count + 1, code = code, telephone = Champ(champs, "telephone"),
			CP = Champ(champs, "CP"), ville = Champ(champs, "ville") };
		projets.Add(p);
		if (bSMS) {
			Envoyer("SMS +" + p.telephone + " : code " + p.code);
		}
		return p.id + "///" + (bSMS ? "false" : "true") + "///" + p.code;
	}

	// Renvoie par SMS le code de chaque projet de ce téléphone et de ce code postal (et de cette ville).
	string RenvoyerCode(Dictionary<string, string> champs, bool bVille) {
		List<Projet> trouves = projets.FindAll(x => x.telephone == Champ(champs, "telephone")
			&& x.CP.TrimStart('0') == Champ(champs, "CP").TrimStart('0')
			&& (!bVille || x.ville == Champ(champs, "ville")));
		foreach (Projet p in trouves) {
			Envoyer("SMS +" + p.telephone + " : code " + p.code);
		}
		return trouves.Count > 0 ? "OK" : "FAIL";
	}

	string Courriel(Dictionary<string, string> champs) {
		string email = Champ(champs, "email");
		if (!email.Contains('@')) {
			return "ERROR : adresse invalide";
		}
		Envoyer("EMAIL " + email + " : " + Champ(champs, "imgURL") + " (" + Champ(champs, "Ville") + ")");
		return "OK";
	}

	// Garde l'image dans le dossier temporaire et rend l'adresse où GET la sert.
	string Deposer(Dictionary<string, string> champs, Dictionary<string, byte[]> fichiers) {
		if (!fichiers.ContainsKey("fileUpload")) {
			return "ERROR : pas de fichier";
		}
		string nom = Regex.Replace(Path.GetFileName(champs["fileUpload"]), "[^A-Za-z0-9._-]", "_");
		File.WriteAllBytes(Path.Combine(dossierImages, nom), fichiers["fileUpload"]);
		return Adresse + "images/" + nom;
	}

	// openProjet.php, saveXxx.php et openXxx.php d'un projet (id_projet) ; "FAIL" pour un id inconnu.
	string DonneesProjet(string chemin, Dictionary<string, string> champs) {
		Match m = Regex.Match(chemin, "^/(save|open)(\\w+)\\.php$");
		if (!m.Success) {
			return null;
		}
		Projet p = projets.Find(x => x.id.ToString() == Champ(champs, "id_projet"));
		if (p == null) {
			return "FAIL";
		}
		string nom = m.Groups[2].Value;
		if (chemin == "/openProjet.php") {
			return p.ville + "/-/" + p.CP + "/-/" + p.telephone;
		}
		if (!valeurs.ContainsKey(nom) && !listes.ContainsKey(nom)) {
			return null;
		}
		if (m.Groups[1].Value == "save") {
			// Une sauvegarde remplace la précédente.
			if (valeurs.ContainsKey(nom)) {
				p.donnees[nom] = string.Join("/-/", valeurs[nom].Select(c => Champ(champs, c)));
			} else {
				p.donnees[nom] = Enregistrements(Champ(champs, listes[nom].champ), listes[nom].champs);
			}
			return "OK";
		}
		// Jamais sauvegardé : aucune ligne pour une liste, "FAIL" pour des valeurs.
		if (p.donnees.TryGetValue(nom, out string reponse)) {
			return reponse;
		}
		return listes.ContainsKey(nom) ? string.Empty : "FAIL";
	}

	// Le JSON de JSONObject.Print, [{"a":1,"b":"x"},...] (ou null/{} quand rien n'a été ajouté),
	// devient un enregistrement par élément : champs joints par "/-/", chacun fini par "//--//".
	static string Enregistrements(string json, string[] champs) {
		StringBuilder texte = new StringBuilder();
		using (JsonDocument doc = JsonDocument.Parse(json == string.Empty ? "null" : json)) {
			if (doc.RootElement.ValueKind == JsonValueKind.Array) {
				foreach (JsonElement element in doc.RootElement.EnumerateArray()) {
					texte.Append(string.Join("/-/", champs.Select(c => Valeur(element.GetProperty(c))))).Append("//--//");
				}
			}
		}
		return texte.ToString();
	}

	// Les lecteurs font int.Parse : un booléen (bPareBallon) devient 1 ou 0.
	static string Valeur(JsonElement v) {
		switch (v.ValueKind) {
			case JsonValueKind.True: return "1";
			case JsonValueKind.False: return "0";
			case JsonValueKind.Number: return ((long)v.GetDouble()).ToString();
			default: return v.GetString();
		}
	}

	static string Champ(Dictionary<string, string> champs, string nom) {
		return champs.TryGetValue(nom, out string v) ? v : string.Empty;
	}

	// Corps application/x-www-form-urlencoded ou multipart/form-data ; une partie fichier met son
	// contenu dans fichiers et son nom de fichier dans champs.
	static void LireFormulaire(HttpListenerRequest requete, Dictionary<string, string> champs, Dictionary<string, byte[]> fichiers) {
		MemoryStream flux = new MemoryStream();
		requete.InputStream.CopyTo(flux);
		byte[] corps = flux.ToArray();
		Match limite = Regex.Match(requete.ContentType ?? string.Empty, "boundary=\"?([^\";]+)");
		if (!limite.Success) {
			foreach (string paire in Encoding.UTF8.GetString(corps).Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				string[] nv = paire.Split('=', 2);
				champs[WebUtility.UrlDecode(nv[0])] = nv.Length > 1 ? WebUtility.UrlDecode(nv[1]) : string.Empty;
			}
			return;
		}
		// Latin1 : un octet pour un caractère, pour découper sans abîmer les données binaires.
		foreach (string partie in Encoding.Latin1.GetString(corps).Split("--" + limite.Groups[1].Value)) {
			int fin = partie.IndexOf("\r\n\r\n");
			if (fin < 0) {
				continue;
			}
			string entetes = partie.Substring(0, fin);
			string contenu = partie.Substring(fin + 4);
			if (contenu.EndsWith("\r\n")) {
				contenu = contenu.Substring(0, contenu.Length - 2);
			}
			string nom = Regex.Match(entetes, "\\bname=\"?([^\";\r\n]*)", RegexOptions.IgnoreCase).Groups[1].Value;
			Match fichier = Regex.Match(entetes, "filename=\"?([^\";\r\n]*)", RegexOptions.IgnoreCase);
			byte[] octets = Encoding.Latin1.GetBytes(contenu);
			if (fichier.Success) {
				fichiers[nom] = octets;
				champs[nom] = fichier.Groups[1].Value;
			} else {
				champs[nom] = Encoding.UTF8.GetString(octets);
			}
		}
	}

	static void Repondre(HttpListenerContext ctx, byte[] octets, int statut) {
		ctx.Response.StatusCode = statut;
		ctx.Response.ContentLength64 = octets.Length;
		ctx.Response.OutputStream.Write(octets, 0, octets.Length);
		ctx.Response.Close();
	}

	// La boîte d'envoi : pas de passerelle, la ligne va sur la sortie standard.
	void Envoyer(string ligne) {
		lock (Boite) {
			Boite.Add(ligne);
		}
		Console.WriteLine(ligne);
	}
}
