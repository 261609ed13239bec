using System.Linq;
using UnityEngine;
using Xunit;

// Options de la clôture (volley, buts brésiliens, paniers latéraux, angles, cadres, remplissage).
public class OptionsClotures {

	static readonly string[] Palissades = { "PalissadeHaut", "palissadeBas" };

	static void Ouvrir() {
		Outils.Demarrer();
		Outils.Ouvrir();
	}

	// Noms des pièces de la ligne, dans l'ordre de la ligne (sans « (Clone) »).
	static string[] Pieces(string ligne) {
		return Programme.Trouver(ligne).transform.Cast<Transform>().Select(t => t.name.Replace("(Clone)", "")).ToArray();
	}

	static int Compter(string ligne, string modele) {
		return Pieces(ligne).Count(n => n == modele);
	}

	// Vrai si la pièce est posée avant le poteau de volley (côté gauche).
	static bool AGauche(string ligne, string modele) {
		return System.Array.IndexOf(Pieces(ligne), modele) < System.Array.IndexOf(Pieces(ligne), "poteauVolley");
	}

	static grille[] Cadres(string ligne) {
		return Programme.Trouver(ligne).GetComponentsInChildren<grille>().Where(g => g.niveau == 1 && !g.bAngle && !g.bButBresilien).ToArray();
	}

	[Fact]
	public void optionsReconstruisentLesLignes() {
		Ouvrir();
		Assert.Equal(1, Compter("PalissadeHaut", "poteauVolley"));
		Outils.Faire("PalissadeHaut switchBVolley false", "PalissadeHaut switchBButBresilienGauche true");
		Assert.All(Palissades, l => Assert.Equal(new[] { 0, 1 }, new[] { Compter(l, "poteauVolley"), Compter(l, "butBresilien1m") }));
		Assert.False(Programme.Trouver("FiletVolley").activeSelf);
		// Terrain de 4,50 m sans angles : aucun cadre ne tient dans les 2 cases entre poteau d'about et
		// poteau de but, les frontons sont vidés.
		piste.largeurTerrain = 450;
		Outils.Faire("PalissadeHaut changeTypeAngle 0");
		Assert.Equal(0, Programme.Trouver("FrontonGauche").transform.childCount + Programme.Trouver("FrontonDroite").transform.childCount);
	}

	// La largeur choisit le modèle (100 : 1m, 200 : 2m, autre : 1m1), posé du côté choisi.
	[Theory]
	[InlineData("Gauche", 100, "butBresilien1m")]
	[InlineData("Gauche", 200, "butBresilien2m")]
	[InlineData("Droite", 110, "butBresilien1m1")]
	public void largeurDuButBresilien(string cote, int largeur, string modele) {
		Ouvrir();
		Outils.Faire("PalissadeHaut changeLargeurButBresilien" + cote + " " + largeur, "PalissadeHaut switchBButBresilien" + cote + " true");
		foreach (string ligne in Palissades) {
			Assert.Single(Pieces(ligne), n => n.StartsWith("butBresilien"));
			Assert.Equal(1, Compter(ligne, modele));
			Assert.Equal(cote == "Gauche", AGauche(ligne, modele));
		}
	}

	// Panier latéral : poteau de basket du côté choisi, panier de la hauteur choisie ; un but brésilien
	// du même côté prend sa case et porte le panier.
	[Theory]
	[InlineData("Gauche", 0, false)]
	[InlineData("Droite", 1, false)]
	[InlineData("Gauche", 1, true)]
	public void panierLateral(string cote, int hauteur, bool butBresilien) {
		Ouvrir();
		if (butBresilien) {
			Outils.Faire("PalissadeHaut switchBButBresilien" + cote + " true");
		}
		Outils.Faire("PalissadeHaut changeHauteurBPanierBasketLateral" + cote + " " + hauteur, "PalissadeHaut switchBPanierBasketLateral" + cote + " true");
		string modele = butBresilien ? "butBresilien1m" : "poteauBasket";
		foreach (string ligne in Palissades) {
			Assert.Equal(butBresilien ? 0 : 1, Compter(ligne, "poteauBasket"));
			Assert.Equal(cote == "Gauche", AGauche(ligne, modele));
			Transform paniers = Programme.Trouver(ligne + "/" + modele + "(Clone)").transform;
			paniers = butBresilien ? paniers.GetChild(0) : paniers;
			Assert.True(paniers.GetChild(hauteur).gameObject.activeSelf);
			Assert.False(paniers.GetChild(1 - hauteur).gameObject.activeSelf);
		}
	}

	// Type d'angle accepté : chaque palissade prend un angle du type à chaque bout (le rond a son modèle en bas).
	[Theory]
	[InlineData(0, null, null)]
	[InlineData(1, "grilleAngleRond", "grilleAngleRondBas")]
	public void typeAngle(int type, string modeleHaut, string modeleBas) {
		Ouvrir();
		Outils.Faire("PalissadeHaut changeTypeAngle " + type);
		Assert.Equal(type, Global.angleType);
		string[] attendus = modeleHaut == null ? new string[0] : new[] { modeleHaut, modeleHaut };
		Assert.Equal(attendus, Pieces("PalissadeHaut").Where(n => n.Contains("Angle")));
		attendus = modeleBas == null ? new string[0] : new[] { modeleBas, modeleBas };
		Assert.Equal(attendus, Pieces("palissadeBas").Where(n => n.Contains("Angle")));
	}

	// Angles dans le fronton : ils passent sur la couche des frontons et prennent la hauteur des frontons (2 m).
	[Fact]
	public void anglesDansPalissadeOuFronton() {
		Ouvrir();
		try {
			Outils.Faire("Global switchGrilleAnglePalissade false");
			GameObject angle = Programme.Trouver("PalissadeHaut/grilleAngleDroit(Clone)");
			Assert.Equal(LayerMask.NameToLayer("Frontons"), angle.layer);
			Assert.Equal(2, angle.GetComponentInChildren<grille>().taille);
			Outils.Faire("Global switchGrilleAnglePalissade true");
			angle = Programme.Trouver("PalissadeHaut/grilleAngleDroit(Clone)");
			Assert.Equal(LayerMask.NameToLayer("Palissades"), angle.layer);
			Assert.Equal(1, angle.GetComponentInChildren<grille>().taille);
		} finally {
			Global.bAnglesDansPalissade = true;
		}
	}

	// Hauteur des cadres par côté : seuls les cadres de ce côté changent.
	[Theory]
	[InlineData("PalissadeHaut", 0, 2, "palissadeBas")]
	[InlineData("palissadeBas", 1, 3, "PalissadeHaut")]
	[InlineData("FrontonDroite", 3, 1, "FrontonGauche")]
	public void hauteurCadresParCote(string ligne, int cote, int hauteur, string autre) {
		Ouvrir();
		int hauteurAutre = Cadres(autre)[0].taille;
		Outils.Faire(ligne + " changeHauteurGrilles " + hauteur);
		Assert.Equal(hauteur, new[] { Global.hauteurCadresDefaut0, Global.hauteurCadresDefaut1, Global.hauteurCadresDefaut2, Global.hauteurCadresDefaut3 }[cote]);
		Assert.All(Cadres(ligne), g => Assert.Equal(new[] { hauteur >= 2, hauteur == 3 }, new[] { g.grille2m.activeSelf, g.grille3m.activeSelf }));
		Assert.All(Cadres(ligne), g => Assert.Equal(hauteur, g.taille));
		Assert.All(Cadres(autre), g => Assert.Equal(hauteurAutre, g.taille));
	}

	// Remplissage par défaut : tous les cadres le prennent, y compris ceux d'une ligne reconstruite ensuite.
	[Theory]
	[InlineData(1, "materiauBois")]
	[InlineData(2, "materiauPlastique")]
	public void remplissageParDefaut(int type, string materiau) {
		Ouvrir();
		foreach (string action in new[] { "PalissadeHaut changeTypeGrilleGlobal " + type, "PalissadeHaut switchBVolley false" }) {
			Outils.Faire(action);
			foreach (string ligne in new[] { "PalissadeHaut", "palissadeBas", "FrontonGauche", "FrontonDroite" }) {
				Assert.All(Cadres(ligne), g => Assert.Equal(materiau, g.GetComponent<Renderer>().sharedMaterials[2].name));
			}
		}
	}
}
