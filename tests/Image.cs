using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using StbImageSharp;
using UnityEngine;
using Xunit;
using Img = UnityEngine.UI.Image;

// Capture envoyée par courriel, devis et photo de fond.
public class Images {

	[Fact]
	public void captureEnvoyeeParCourriel() {
		Serveur serveur = new Serveur();
		Outils.Demarrer(serveur.Demarrer(0));
		try {
			Outils.Ouvrir();
			Outils.Faire("screenshot takeScreenshot");
			// L'UI revient, le formulaire du courriel s'ouvre, le fond de la caméra redevient bleu.
			Assert.True(Affichage.Actif("CanvasHeader") && Affichage.Actif("CanvasPanneaux"));
			Assert.True(Affichage.Actif("AlerteScreenWebPlayer"));
			Assert.Equal(115f / 255f, Camera.main.backgroundColor.r, 3);
			// Le serveur sert l'image déposée : deux fois l'écran, fond blanc (UI masquée pendant la prise).
			string url = savePHP.lastScreenshotURL;
			ImageResult png = ImageResult.FromStream(new HttpClient().Send(new HttpRequestMessage(HttpMethod.Get, url)).Content.ReadAsStream(), ColorComponents.RedGreenBlue);
			Assert.Equal((1920, 1200), (png.Width, png.Height));
			Assert.True(png.Data.All(o => o == 255));
			Outils.Faire("InputScreenEmail text a@b.fr", "savePHP majEmail a@b.fr", "savePHP sendEmail");
			Assert.StartsWith("EMAIL a@b.fr : " + url + " ", serveur.Boite.Single());
			Assert.True(Affichage.Actif("PanelMailOK"));
			Assert.Contains("OpenURL " + url, Affichage.Sortie("CameraUI popUpImage"));
			// Dépôt de l'image échoué (rien n'écoute) : l'image précédente n'est ni rouverte ni envoyée.
			Outils.Faire("CameraUI screenShotURL http://127.0.0.1:" + Outils.PortLibre() + "/upload_file.php", "PanelMailOK SetActive false", "screenshot takeScreenshot");
			Assert.DoesNotContain(url, Affichage.Sortie("CameraUI popUpImage", "savePHP sendEmail"));
			Assert.True(Affichage.Actif("PanelMailERROR"));
			Assert.Single(serveur.Boite);
		} finally {
			serveur.Arreter();
		}
	}

	[Fact]
	public void courrielSansArobaseRefuse() {
		Serveur serveur = new Serveur();
		Outils.Demarrer(serveur.Demarrer(0));
		try {
			// Refusé avant tout envoi : le serveur n'est pas appelé.
			Assert.DoesNotContain("sendEmail.php", Affichage.Sortie("InputScreenEmail text ab.fr", "savePHP majEmail ab.fr", "savePHP sendEmail"));
			Assert.True(Affichage.Actif("PanelMailERROR"));
			Assert.Empty(serveur.Boite);
		} finally {
			serveur.Arreter();
		}
	}

	// Le devis du terrain par défaut : sans licence l'alerte, avec elle le CSV dans les Documents.
	[Fact]
	public void devisDuTerrainParDefaut() {
		string[] csv = Devis();
		Assert.True(Affichage.Actif("AlerteDevisCree"));
		// Poteaux simples : ceux de la scène par taille, sans les poteaux de but (moins de 4 m) ni de volley.
		poteau[] poteaux = Cotes().SelectMany(c => c.GetComponentsInChildren<poteau>()).ToArray();
		for (int t = 1; t <= 6; t++) {
			Assert.Equal(poteaux.Count(p => p.taille == t && !p.bBut && !p.bVolley), Qte(csv, ";9572" + (t - 1) + ";;" + t + "m;"));
		}
		// Cadres acier (gris 7040 : galva brut) de la scène par largeur, plus ceux des buts : deux de 1 m
		// par côté de but en acier (3 sur 4), quatre de 1m50 sous chaque but et deux au-dessus.
		grille[] grilles = Cotes().SelectMany(c => c.GetComponentsInChildren<grille>()).ToArray();
		Assert.Equal(grilles.Count(g => g.largeurGrille == 0) + 6, Qte(csv, ";95740;;1m;"));
		Assert.Equal(grilles.Count(g => g.largeurGrille == 1) + 12, Qte(csv, ";95741;;1m50;"));
		Assert.Equal(grilles.Count(g => g.largeurGrille == 2), Qte(csv, ";95742;;2m;"));
		Assert.Equal(0, Qte(csv, ";95740;GP;1m;"));
		Assert.Contains(";95980;;Platine; oui", csv);
	}

	// Une autre couleur que le gris 7040 fait passer les cadres acier en galva poudre.
	[Fact]
	public void devisCadresPoudresSelonCouleur() {
		string[] csv = Devis("majUIcouleurs selectionnerObjet 4", "majUIcouleurs changeCouleur 2");
		Assert.Equal(0, Qte(csv, ";95740;;1m;"));
		Assert.True(Qte(csv, ";95740;GP;1m;") > 6);
	}

	[Fact]
	public void photoDeFondChoisieDansLaFenetre() {
		string fichier = Path.Combine(Directory.CreateTempSubdirectory("photo-").FullName, "fond.png");
		using (FileStream f = File.Create(fichier)) {
			new StbImageWriteSharp.ImageWriter().WritePng(new byte[4 * 2 * 3], 4, 2, StbImageWriteSharp.ColorComponents.RedGreenBlue, f);
		}
		Outils.Demarrer();
		Outils.Faire("importTexture openBrowser");
		Assert.True(Affichage.Actif("AlerteLicence"));
		Assert.False(UniFileBrowser.use.fenetreOuverte);
		try {
			Global.bAdmin = true;
			Outils.Demarrer();
			Img fond = Outils.Comp<Img>("ImageFond");
			UltimateOrbitCamera orbite = Outils.Comp<UltimateOrbitCamera>("CameraUI");
			Outils.Faire("importTexture openBrowser");
			Assert.True(UniFileBrowser.use.fenetreOuverte);
			Assert.False(orbite.enabled);
			Outils.Faire("UniFileBrowser choisirFichier " + fichier);
			Assert.True(fond.enabled && orbite.enabled);
			Assert.Equal((4, 2), (fond.sprite.texture.width, fond.sprite.texture.height));
			Assert.True(Affichage.Actif("TexteEffacer"));
			// Un second clic efface la photo.
			Outils.Faire("importTexture openBrowser");
			Assert.Same(Outils.Comp<importTexture>("importTexture").pixelBleu, fond.sprite);
			// Hauteur de la caméra remise à zéro : elle revient à sa hauteur de départ.
			float hauteur = orbite.transform.position.y;
			Outils.Faire("importTexture changeHauteurCamera 2", "importTexture changeHauteurCamera 3", "importTexture changeHauteurCamera 0");
			Assert.Equal(hauteur, orbite.transform.position.y);
			// Fenêtre fermée sans choix : la caméra et l'effacement des accessoires reviennent.
			Outils.Faire("Global switchBAccessoiresEffacables true", "importTexture openBrowser", "CameraUI fieldOfView 60", "UniFileBrowser fermerFenetre");
			Assert.True(orbite.enabled && Global.bAccessoiresEffacables);
			Assert.Equal(45f, Camera.main.fieldOfView);
		} finally {
			Global.bAdmin = false;
			Global.bAccessoiresEffacables = false;
			Directory.Delete(Path.GetDirectoryName(fichier), true);
		}
	}

	static GameObject[] Cotes() {
		return new[] { "PalissadeHaut", "palissadeBas", "FrontonGauche", "FrontonDroite" }.Select(Programme.Trouver).ToArray();
	}

	static int Qte(string[] csv, string debut) {
		return int.Parse(csv.Single(l => l.StartsWith(debut)).Substring(debut.Length));
	}

	// Après les lignes données, sans licence le devis montre l'alerte et n'écrit rien ; avec elle il
	// écrit le CSV (rendu) dans les Documents d'un HOME temporaire.
	static string[] Devis(params string[] lignes) {
		string home = Environment.GetEnvironmentVariable("HOME");
		string dossier = Directory.CreateTempSubdirectory("home-").FullName;
		Directory.CreateDirectory(Path.Combine(dossier, "Documents"));
		Environment.SetEnvironmentVariable("HOME", dossier);
		try {
			Outils.Demarrer();
			Outils.Ouvrir();
			Outils.Faire(lignes);
			Outils.Faire("decompteAccessoires demandeDevis");
			Assert.True(Affichage.Actif("AlerteLicence"));
			Assert.Empty(Directory.GetFiles(dossier, "*.csv", SearchOption.AllDirectories));
			Global.bAdmin = true;
			Outils.Faire("decompteAccessoires demandeDevis");
			return File.ReadAllLines(Directory.GetFiles(dossier, "*.csv", SearchOption.AllDirectories).Single());
		} finally {
			Global.bAdmin = false;
			Environment.SetEnvironmentVariable("HOME", home);
			Directory.Delete(dossier, true);
		}
	}
}
