/*
 * Tests for creating, reopening, recovering and saving projects against a local replacement
 * server. xUnit builds a new Projets instance for each test: the constructor starts its own
 * Serveur and rebuilds the scene pointed at it, and Dispose stops it. Demander runs the
 * new-project form up to the SMS and reads the code from the server's last message. Creer enters
 * that code to open the configurator, and Rouvrir restarts and reopens the project by code. Etat
 * turns a side's grids, posts and accessories into one string, so a test can compare a side before
 * saving with the same side after reopening.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Projets sur le serveur de remplacement : créer, rouvrir par le code, code oublié, sauvegarder.
public class Projets : IDisposable {
	/// <summary>
	/// The field initializer runs before the constructor body, so the server exists when the
	/// constructor passes its address on.
	/// </summary>
	Serveur serveur = new Serveur();

	/// <summary>
	/// The address from serveur.Demarrer goes to Outils.Demarrer, so savePHP and takeScreenshot
	/// requests reach this server, and the scene is rebuilt and restarted before any test body
	/// runs.
	/// </summary>
	public Projets() {
		Outils.Demarrer(serveur.Demarrer(0));
	}

	/// <summary>
	/// xUnit calls Dispose after every test, failed ones included, so each test's server is
	/// stopped.
	/// </summary>
	public void Dispose() {
		serveur.Arreter();
	}

	// Nouveau projet jusqu'au SMS ; rend le code reçu.
	string Demander() {
		Outils.Faire("accueil nouveauProjet", "accueil testerPhone 612345678", "accueil testerCP 75001",
			"accueil entrerVille Paris", "savePHP saveProject");
		// Only the last line in Boite is checked. For "SMS +33612345678 : code 123456" the group
		// gives "123456". Any other text leaves Groups[1].Value empty, which creerUnProjet asserts
		// against.
		return Regex.Match(serveur.Boite.Last(), "^SMS \\+33612345678 : code (\\d{6})$").Groups[1].Value;
	}

	/// <summary>
	/// Uses testCode true, while Rouvrir uses testCode false.
	/// </summary>
	internal string Creer() {
		string code = Demander();
		Outils.Faire("TextCode text " + code, "savePHP testCode true");
		return code;
	}

	internal void Rouvrir(string code) {
		// restartGame runs first, so the values checked afterwards come from the reopened project
		// and not from the session that saved it.
		Outils.Faire("Global restartGame", "accueil ouvrirProjet", "TextCode text " + code, "savePHP testCode false", "attendre");
	}

	// Ce que montre un côté : grilles (indice, niveau, type, hauteur, visible), poteaux (double) et accessoires.
	static string Etat(string cote) {
		GameObject go = Programme.Trouver(cote);
		// Grids are read with includeInactive true, so hidden grid levels appear with False. Posts
		// and accessories count only active components. Entries follow hierarchy order, so two
		// strings match only if the order matches too. A grid reads as, for example,
		// "7:1:0:2:True".
		return string.Join(" ", go.GetComponentsInChildren<grille>(true).Select(g => g.indice + ":" + g.niveau + ":" + g.perso + ":" + g.getHauteur() + ":" + g.gameObject.activeInHierarchy)
			.Concat(go.GetComponentsInChildren<poteau>().Select(p => "P" + p.indice + ":" + p.bDouble))
			.Concat(go.GetComponentsInChildren<accessoires>().Select(a => a.nomAccessoire + "@" + a.indicePos)));
	}

	static bool Actif(string nom) {
		// activeInHierarchy is also false when a parent is inactive.
		return Programme.Trouver(nom).activeInHierarchy;
	}

	[Fact]
	public void creerUnProjet() {
		string code = Demander();
		// An empty code means the SMS line did not match the pattern in Demander.
		Assert.NotEqual(string.Empty, code);
		Assert.True(Actif("PanelSMS"));
		Assert.StartsWith("- Code " + code + " du ", Outils.Comp<Text>("CartoucheCodeProjet").text);
		Assert.NotEqual(0, accueil.id_projet);
		Outils.Faire("TextCode text " + code, "savePHP testCode true");
		Assert.False(Actif("PanneauxAccueil"));
		Assert.True(Actif("BoutonsHeader"));
		foreach (string cote in new[] { "PalissadeHaut", "palissadeBas", "FrontonGauche", "FrontonDroite" }) {
			Assert.NotEmpty(Programme.Trouver(cote).GetComponentsInChildren<grille>());
			Assert.NotEmpty(Programme.Trouver(cote).GetComponentsInChildren<poteau>());
		}
		Assert.NotEqual(0, Outils.Comp<piste>("Piste").ConteneurPiste.transform.childCount);
		Assert.False(Actif("PanelWait"));
		Assert.Equal(0f, Outils.Comp<CanvasGroup>("PanelAlertes").alpha);
	}

	[Fact]
	public void rouvrirUnProjetParSonCode() {
		string code = Creer();
		// The default state is captured first. If the edits did not change Etat, the equality
		// after reopening would prove nothing.
		string defaut = Etat("PalissadeHaut") + Etat("palissadeBas");
		// Grid and post edit modes are turned on before each clic and off after it, and the
		// project is saved last.
		Outils.Faire("PalissadeHaut switchBVolley false", "Piste largeurCouloirs 90", "Piste ChoixLargeurCouloir",
			"majUIcouleurs selectionnerObjet 5", "majUIcouleurs changeCouleur 2",
			"glisser DragInsertAccessoirePortail Capteurs2mHaut/blocCapteur(Clone)#2",
			"Global changeGrilleEditable true", "clic PalissadeHaut/grille2m(Clone)#7/cadre", "Global changeHauteurGrille 3",
			"Global changeGrilleEditable false", "Global changePoteauEditable true", "clic palissadeBas/poteau1(Clone)#3",
			"Global doublerPoteau true", "Global changePoteauEditable false", "savePHP sauvegardeProjet");
		string sauve = Etat("PalissadeHaut") + Etat("palissadeBas");
		Assert.NotEqual(defaut, sauve);
		Rouvrir(code);
		Assert.Equal("Paris - 75001", Outils.Comp<Text>("HeaderCPVille").text);
		Assert.Equal(612345678, accueil.telephone);
		Assert.Equal(90, Outils.Comp<piste>("Piste").largeurCouloirs);
		Assert.True(Outils.Comp<Toggle>("Toggle90cm").isOn && !Outils.Comp<Toggle>("Toggle70cm").isOn);
		Assert.False(Global.bVolley);
		Assert.False(Outils.Comp<Toggle>("ToggleVolley").isOn);
		Assert.Equal(2, Outils.Comp<majUIcouleurs>("majUIcouleurs").indiceCouleurPlastique);
		Assert.Equal(0, Outils.Comp<majUIcouleurs>("majUIcouleurs").indiceCouleurBois);
		Assert.Equal(sauve, Etat("PalissadeHaut") + Etat("palissadeBas"));
		Assert.False(Actif("PanelWait"));
	}

	[Fact]
	public void codeOublieEtRenvoi() {
		string code = Demander();
		string sms = "SMS +33612345678 : code " + code;
		Outils.Faire("savePHP renvoiCodeProject");
		// Counts exact matches of the whole line: one SMS from Demander plus one from the resend.
		Assert.Equal(2, serveur.Boite.Count(l => l == sms));
		Assert.False(Actif("BoutonRenvoiCode"));
		Outils.Faire("Global restartGame", "accueil ouvrirProjet", "accueil oubliCode", "InputRappelTelephoneInternational text 33",
			"InputRappelTel text 612345678", "InputRappelCP text 75001", "savePHP recoverCode");
		// The third identical SMS comes from recoverCode, found by phone number and postal code.
		Assert.Equal(3, serveur.Boite.Count(l => l == sms));
	}

	[Fact]
	public void sauvegarderUnProjet() {
		string code = Creer();
		try {
			Outils.Faire("savePHP sauvegardeProjet");
			Assert.EndsWith(" .rev1", Outils.Comp<Text>("CartoucheCodeProjet").text);
			Assert.True(Actif("AlerteSave"));
			Assert.Equal(1f, Outils.Comp<CanvasGroup>("PanelAlertes").alpha);
			Outils.Faire("Global switchSaveAndQuit", "savePHP sauvegardeProjet");
			// The second save adds "rev2" after a date in dd/mm/yyyy form.
			Assert.Matches("^- Code " + code + " du \\d\\d/\\d\\d/\\d{4} \\.rev2$", Outils.Comp<Text>("CartoucheCodeProjet").text);
			Assert.True(Actif("AlerteSaveEtQuit"));
		} finally {
			// saveAndQuit is static and tests run one after another, so it is reset even if an
			// assertion fails.
			Global.saveAndQuit = false;
		}
		Rouvrir(code);
		Assert.Equal(2, Global.nbSave);
		Assert.EndsWith(" .rev2", Outils.Comp<Text>("CartoucheCodeProjet").text);
	}

	[Fact]
	public void unMauvaisCodeNOuvreRien() {
		Demander();
		// Demander created a project, but a wrong code must leave id_projet at 0 and keep the open
		// panel showing.
		Outils.Faire("Global restartGame", "accueil ouvrirProjet", "TextCode text 000000", "savePHP testCode false");
		Assert.Equal(0, accueil.id_projet);
		Assert.True(Actif("PanelOuvrir"));
		Assert.False(Actif("BoutonsHeader"));
	}

	// Une sauvegarde remplace la précédente : l'accessoire enlevé (puis remis ailleurs ou non) ne revient pas.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void uneSauvegardeRemplaceLaPrecedente(bool bReposer) {
		string code = Creer();
		Outils.Faire("glisser DragInsertAccessoirePortail Capteurs2mHaut/blocCapteur(Clone)#2", "savePHP sauvegardeProjet",
			"Global switchBAccessoiresEffacables true", "clic PalissadeHaut/accessoirePortail2m(Clone)",
			"Global switchBAccessoiresEffacables false");
		if (bReposer) {
			Outils.Faire("glisser DragInsertAccessoirePortail Capteurs2mHaut/blocCapteur(Clone)#5");
		}
		Outils.Faire("savePHP sauvegardeProjet");
		string sauve = Etat("PalissadeHaut");
		// Checks that the accessoire was removed, and put back if bReposer is true, before the
		// save is compared after reopening.
		Assert.Equal(bReposer ? 1 : 0, Programme.Trouver("PalissadeHaut").GetComponentsInChildren<accessoires>().Length);
		Rouvrir(code);
		Assert.Equal(sauve, Etat("PalissadeHaut"));
	}

	// Chaque genre d'accessoire (taille, ligne, côté) revient à sa case après l'enregistrement et la relecture.
	[Theory]
	[InlineData(1, "DragInsertAccessoirePortail", "Capteurs1mBas/blocCapteur(Clone)#3", "palissadeBas")]
	[InlineData(3, "DragInsertAccessoirePortail", "Capteurs3mHaut/blocCapteur(Clone)#2", "PalissadeHaut")]
	[InlineData(2, "DragAccessoireBanc", "CapteursAssisDeboutBas/blocCapteur(Clone)#2", "palissadeBas")]
	[InlineData(2, "DragAccessoireAppuiVelo", "ConteneurCapteursVeloDroite/blocCapteur(Clone)#2", "FrontonDroite")]
	public void accessoireRelu(int taille, string icone, string bloc, string cote) {
		string code = Creer();
		Outils.Faire("Global changeTailleAccessoireInter " + taille, "glisser " + icone + " " + bloc, "savePHP sauvegardeProjet");
		string sauve = Etat(cote);
		// Ensures the dropped accessory is really in the saved state, so the later equality is not
		// trivial.
		Assert.Contains("accessoire", sauve);
		Rouvrir(code);
		Assert.Equal(sauve, Etat(cote));
	}

	// Grilles et poteaux personnalisés des frontons (côtés 2 et 3), au niveau 1 ou 2 d'une grille.
	[Theory]
	[InlineData("FrontonGauche", "grille2m(Clone)#1/cadre", "poteau1(Clone)#2")]
	[InlineData("FrontonDroite", "grille1m(Clone)#2/cadre/niveau2", "poteau1(Clone)#4")]
	public void grilleEtPoteauDUnFronton(string cote, string grille, string poteau) {
		string code = Creer();
		Outils.Faire("Global changeGrilleEditable true", "clic " + cote + "/" + grille, "Global changeTypeGrille 1",
			"Global changeHauteurGrille 2", "Global changeGrilleEditable false", "Global changePoteauEditable true",
			"clic " + cote + "/" + poteau, "Global doublerPoteau true", "Global changePoteauEditable false", "savePHP sauvegardeProjet");
		string sauve = Etat(cote);
		// Looks for the consecutive fields 1 and 2 somewhere in the string, which the type 1 and
		// height 2 set above would produce.
		Assert.Contains(":1:2:", sauve);
		// At least one post must read as doubled.
		Assert.Matches("P\\d+:True", sauve);
		Rouvrir(code);
		Assert.Equal(sauve, Etat(cote));
	}
}
