/*
 * Tests startup, restart and quit, and the new-project form. The first test empties static tables
 * before starting to show that startup fills them, then changes options and checks that a restart
 * builds a new Global object with the defaults back. The form tests type into a field and run the
 * matching accueil method through Saisir, then read the validation button through Valider; a wrong
 * value must restore the last accepted one in both the field and its reminder copy.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Démarrage, relance et sortie, formulaire du nouveau projet.
/// </summary>
public class Demarrage {

	[Fact]
	public void demarrerRelancerQuitter() {
		// Awake doit remplir les tables : on les vide avant la construction.
		Global.tailleObjets.Clear();
		// Transparent black is set here so that the later equality with tabCouleur[12] proves
		// startup overwrote the entry.
		Global.couleursPiste[0] = new Color(0, 0, 0, 0);
		Outils.Demarrer();
		Assert.Equal(200, (int)Global.tailleObjets["grille2m"]);
		Assert.Equal(Global.tabCouleur[12], Global.couleursPiste[0]);
		majUIcouleurs couleurs = Outils.Comp<majUIcouleurs>("majUIcouleurs");
		Assert.Equal(Global.tabCouleur[9], couleurs.matGrilles.color);
		Assert.Equal(Global.couleursPiste[0], couleurs.materiauPiste.color);
		Assert.True(Programme.Trouver("PanelAccueil").activeInHierarchy);

		Outils.Ouvrir();
		// Volley off and object 4 recoloured before the restart; the assertions after it show that
		// volley is back on and the grid material has returned to the startup colour tabCouleur[9]
		// checked earlier.
		Outils.Faire("PalissadeHaut switchBVolley false", "majUIcouleurs selectionnerObjet 4", "majUIcouleurs changeCouleur 2");
		Assert.False(Global.bVolley);
		GameObject ancien = Programme.Trouver("Global");
		Outils.Faire("Global restartGame");
		// NotSame shows that the restart replaced the Global object rather than resetting the old
		// one in place.
		Assert.NotSame(ancien, Programme.Trouver("Global"));
		Assert.True(Global.bVolley);
		Assert.Equal(Global.tabCouleur[9], Outils.Comp<majUIcouleurs>("majUIcouleurs").matGrilles.color);
		Assert.True(Programme.Trouver("PanelAccueil").activeInHierarchy);
		// After a restart the welcome panel shows again and the header buttons are hidden.
		Assert.False(Programme.Trouver("BoutonsHeader").activeSelf);
		// Cadres des frontons de 2 m comme au démarrage : leur pare-ballon de 3 m reste permis.
		Outils.Faire("Global switchModePareBallon true");
		Assert.True(Outils.Comp<Toggle>("ToggleHauteurPB20B").interactable && Outils.Comp<Toggle>("ToggleHauteurPB30B").interactable);

		Outils.Faire("Global QuitterAppli");
		Assert.True(Hote.Quitte);
	}

	[Fact]
	public void relancerRemetLeTerrainParDefaut() {
		// The finally block restores 2400 x 1500 so later tests start from the defaults even if an
		// assertion fails here.
		try {
			// Dimensions d'un projet ouvert (savePHP les pose), puis « Nouveau ».
			piste.longueurTerrain = 3000;
			piste.largeurTerrain = 2000;
			// Starting again must bring the 3000 x 2000 sizes set above back to 2400 x 1500.
			Outils.Demarrer();
			Assert.Equal(2400, piste.longueurTerrain);
			Assert.Equal(1500, piste.largeurTerrain);
		} finally {
			piste.longueurTerrain = 2400;
			piste.largeurTerrain = 1500;
		}
	}

	// Saisie dans un champ puis fin d'édition liée à la méthode d'accueil.
	static void Saisir(string champ, string methode, string valeur) {
		Outils.Faire(champ + " text " + valeur, "accueil " + methode + " " + valeur);
	}

	static bool Valider() {
		// The form counts as valid only through the interactable state of this button.
		return Outils.Comp<Button>("BoutonValiderInfos").interactable;
	}

	[Fact]
	public void formulaireNouveauProjet() {
		Outils.Demarrer();
		Outils.Faire("accueil nouveauProjet");
		Assert.True(Programme.Trouver("PanelInfos").activeInHierarchy);
		Assert.False(Programme.Trouver("PanelAccueil").activeInHierarchy);
		Saisir("InputTelephone", "testerPhone", "612345678");
		Saisir("InputCP", "testerCP", "75001");
		// Phone and postcode alone leave the form invalid; the town completes it.
		Assert.False(Valider());
		Saisir("InputVille", "entrerVille", "Paris");
		Assert.True(Valider());
		// Le numéro gardé n'a plus la longueur voulue pour la Belgique.
		Saisir("InputTelephoneInternational", "testerInternationalTel", "32");
		Assert.False(Valider());
		// The entered code "32" is copied into the reminder field's code.
		Assert.Equal("32", Outils.Comp<InputField>("InputRappelTelephoneInternational").text);
	}

	[Theory]
	[InlineData("testerInternationalTel", "33", "612345678", true)]
	[InlineData("testerInternationalTel", "41", "612345678", true)]
	[InlineData("testerInternationalRappel", "32", "61234567", true)]
	[InlineData("testerInternationalTel", "32", "612345678", false)]
	[InlineData("testerInternationalRappel", "41", "61234567", false)]
	[InlineData("testerInternationalTel", "44", "61234567", false)]
	public void longueurDuTelephoneSelonLePays(string methode, string indicatif, string tel, bool valide) {
		Outils.Demarrer();
		Outils.Faire("accueil nouveauProjet");
		// Selects which of the two international fields receives the code; the other is the mirror
		// checked at the end.
		bool rappel = methode == "testerInternationalRappel";
		Saisir(rappel ? "InputRappelTelephoneInternational" : "InputTelephoneInternational", methode, indicatif);
		Saisir("InputTelephone", "testerPhone", tel);
		Saisir("InputCP", "testerCP", "75001");
		Saisir("InputVille", "entrerVille", "Paris");
		// From the data: codes 33 and 41 accept 9 digits, 32 accepts 8 and refuses 9, and 44 with
		// 8 digits is refused.
		Assert.Equal(valide, Valider());
		// L'autre formulaire suit un indicatif connu ; un inconnu ne change rien.
		string miroir = rappel ? "InputTelephoneInternational" : "InputRappelTelephoneInternational";
		// The unknown code 44 leaves the mirror at "33", its value before the entry.
		Assert.Equal(indicatif == "44" ? "33" : indicatif, Outils.Comp<InputField>(miroir).text);
	}

	[Theory]
	[InlineData("InputTelephone", "testerPhone", "InputRappelTel", "612345678", "61234x")]
	[InlineData("InputTelephone", "testerPhone", "InputRappelTel", "", "12")]
	[InlineData("InputTelephone", "testerPhone", "InputRappelTel", "612345678", "6123456789")]
	[InlineData("InputCP", "testerCP", "InputRappelCP", "75001", "750")]
	[InlineData("InputCP", "testerCP", "InputRappelCP", "", "ab")]
	[InlineData("InputCP", "testerCP", "InputRappelCP", "75001", "750012")]
	public void saisieFausseRemetLaDerniereBonne(string champ, string methode, string rappel, string bonne, string fausse) {
		Outils.Demarrer();
		Outils.Faire("accueil nouveauProjet");
		Saisir("InputVille", "entrerVille", "Paris");
		// Fills whichever of phone and postcode is not under test, so only the tested field
		// decides validity.
		if (champ == "InputCP") {
			Saisir("InputTelephone", "testerPhone", "612345678");
		} else {
			Saisir("InputCP", "testerCP", "75001");
		}
		// An empty good value means no accepted entry comes first; the bad entry must then leave
		// both fields empty and the form invalid.
		if (bonne != "") {
			Saisir(champ, methode, bonne);
		}
		Saisir(champ, methode, fausse);
		// For example, "75001" followed by "750" must put "75001" back in the field and in its
		// reminder.
		Assert.Equal(bonne, Outils.Comp<InputField>(champ).text);
		Assert.Equal(bonne, Outils.Comp<InputField>(rappel).text);
		Assert.Equal(bonne != "", Valider());
	}

	[Fact]
	public void villeVideRemetLaPrecedente() {
		Outils.Demarrer();
		Outils.Faire("accueil nouveauProjet");
		Saisir("InputTelephone", "testerPhone", "612345678");
		Saisir("InputCP", "testerCP", "75001");
		// L'hôte ne passe pas d'argument vide : fin d'édition d'un champ vidé, comme l'événement lié.
		accueil formulaire = Outils.Comp<accueil>("accueil");
		// With no earlier town, an empty end-of-edit keeps the form invalid.
		formulaire.entrerVille("");
		Assert.False(Valider());
		Saisir("InputVille", "entrerVille", "Paris");
		Outils.Comp<InputField>("InputVille").text = "";
		// The field is emptied before the call, as in the UI; the end-of-edit must put back
		// "Paris" and the form stays valid.
		formulaire.entrerVille("");
		Assert.Equal("Paris", Outils.Comp<InputField>("InputVille").text);
		Assert.True(Valider());
	}
}
