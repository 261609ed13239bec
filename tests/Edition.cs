using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Édition d'une grille, d'un poteau, pare-ballons, remplissage des buts.
public class EditionClotures {

	const string Grille = "PalissadeHaut/grille2m(Clone)#2";
	const string Poteau = "FrontonGauche/poteau1(Clone)#2";

	static bool Ouvert(string panneau, string motion) {
		return Outils.Comp<EMSimpleMotion>(panneau).estJoue(motion);
	}

	static bool Actif(string chemin) {
		return Programme.Trouver(chemin).activeSelf;
	}

	// Enfant affiché d'un conteneur de variantes, null si aucun.
	static string Active(string conteneur) {
		return Programme.Trouver(conteneur).transform.Cast<Transform>().Where(e => e.gameObject.activeSelf).Select(e => e.name).SingleOrDefault();
	}

	static string But(string fronton, string conteneur) {
		return Active(fronton + "/but(Clone)/corps/" + conteneur);
	}

	static void Ouvrir() {
		Outils.Demarrer();
		Outils.Ouvrir();
	}

	[Fact]
	public void editerUneGrille() {
		Ouvrir();
		Outils.Faire("Global changeGrilleEditable true", "clic " + Grille);
		grille g = Outils.Comp<grille>(Grille + "/cadre");
		Assert.True(Ouvert("PanelE31", "MotionP3-1"));
		Assert.Same(g, Global.grilleSelec);
		Assert.True(Outils.Comp<Toggle>("ToggleGrillePerso1m").isOn);
		Outils.Faire("Global changeTypeGrille 1", "Global changeHauteurGrille 2");
		Assert.Equal("materiauBois", g.GetComponent<Renderer>().sharedMaterials[2].name);
		Assert.Equal("grilleBois2m", g.GetComponent<MeshFilter>().mesh.name);
		Assert.True(g.grille2m.activeSelf && !g.grille3m.activeSelf);
		Outils.Faire("Global changeAffichageGrille false");
		Assert.False(Actif(Grille + "/selection"));
		Outils.Faire("Global changeAffichageGrille true");
		Assert.True(Actif(Grille + "/selection"));
	}

	// Édition coupée : le clic est ignoré ; couper l'édition referme E31.
	[Fact]
	public void grilleSansEditionIgnoreLeClic() {
		Ouvrir();
		Outils.Faire("clic " + Grille);
		Assert.False(Ouvert("PanelE31", "MotionP3-1"));
		Assert.Null(Global.grilleSelec);
		Assert.False(Actif(Grille + "/selection"));
		Outils.Faire("Global changeGrilleEditable true", "clic " + Grille, "Global changeGrilleEditable false");
		Assert.False(Ouvert("PanelE31", "MotionP3-1"));
	}

	// Une seule grille sélectionnée ; sa hauteur monte ses deux poteaux, pas le suivant.
	[Fact]
	public void grilleSelectionEtPoteauxVoisins() {
		Ouvrir();
		Outils.Faire("Global changeGrilleEditable true", "clic PalissadeHaut/grille2m(Clone)", "clic " + Grille, "Global changeHauteurGrille 3");
		Assert.False(Actif("PalissadeHaut/grille2m(Clone)/selection"));
		Assert.True(Actif(Grille + "/selection"));
		var ligne = Programme.Trouver("PalissadeHaut").transform.Cast<Transform>().ToList();
		int rang = ligne.IndexOf(Programme.Trouver(Grille).transform);
		Assert.Equal(new[] { 3, 3, 1 }, new[] { -1, 1, 3 }.Select(i => ligne[rang + i].GetComponent<poteau>().taille));
	}

	[Fact]
	public void editerUnPoteau() {
		Ouvrir();
		Outils.Faire("Global changePoteauEditable true", "clic " + Poteau);
		poteau p = Outils.Comp<poteau>(Poteau);
		Assert.True(Ouvert("PanelE41", "MotionP4-1"));
		Assert.Same(p, Global.poteauSelec);
		Assert.True(Actif(Poteau + "/hauteur2/selection"));
		Outils.Faire("Global doublerPoteau true");
		Assert.True(p.bDouble);
		Assert.True(Actif(Poteau + "/hauteur2/double"));
	}

	// Édition des grilles, des poteaux et mode pare-ballon s'excluent : chacun défait la sélection de l'autre.
	[Fact]
	public void editionsExclusives() {
		Ouvrir();
		Outils.Faire("Global changeGrilleEditable true", "clic " + Grille, "Global changePoteauEditable true");
		Assert.Null(Global.grilleSelec);
		Assert.False(Actif(Grille + "/selection"));
		Outils.Faire("clic " + Poteau, "Global switchModePareBallon true");
		Assert.Null(Global.poteauSelec);
		Assert.False(Actif(Poteau + "/hauteur2/selection"));
	}

	// Pare-ballon d'une palissade : ce côté seul, filets des grilles et du portillon, attache du poteau de
	// basket ; clic sur un poteau : pare-ballon posé puis retiré ; razHauteurPB.
	[Fact]
	public void pareBallonPalissadeEtPoteau() {
		Ouvrir();
		string p = "PalissadeHaut/poteau1(Clone)#3";
		Outils.Faire("PalissadeHaut switchBPanierBasketLateralGauche true", "glisser DragInsertAccessoirePortail Capteurs2mHaut/blocCapteur(Clone)#2",
			"Global switchModePareBallon true", "PalissadeHaut switchPareBallon 4");
		Assert.Equal(new[] { 4, 0, 0, 0 }, new[] { Global.hauteurPareBallonDefaut0, Global.hauteurPareBallonDefaut1, Global.hauteurPareBallonDefaut2, Global.hauteurPareBallonDefaut3 });
		Assert.Equal("filet4m", Active(Grille + "/cadre/pareFilet45"));
		Assert.Equal("filet4m", Active("PalissadeHaut/accessoirePortail2m(Clone)/pareFilet45"));
		Assert.Equal("attache4m", Active("PalissadeHaut/poteauBasket(Clone)/attaches"));
		Assert.Null(Active("palissadeBas/grille2m(Clone)#2/cadre/pareFilet45"));
		// Une hauteur de 1 m n'a pas de filet.
		Outils.Faire("PalissadeHaut switchPareBallon 1");
		Assert.Null(Active(Grille + "/cadre/pareFilet45"));
		Outils.Faire("PalissadeHaut switchPareBallon 4");
		Outils.Faire("clic " + p);
		Assert.True(Outils.Comp<poteau>(p).bPareBallon);
		Assert.Equal(4, Outils.Comp<poteau>(p).taille);
		Outils.Faire("clic " + p, "Global razHauteurPB");
		Assert.Equal(1, Outils.Comp<poteau>(p).taille);
		Assert.Equal(0, Global.hauteurPareBallonDefaut0);
	}

	// Pare-ballon d'un fronton aux cadres de 3 m : filet maille 140 au-dessus de 3 m, filet du but, poteaux
	// du but à sa hauteur mais jamais sous le but (3 m).
	[Theory]
	[InlineData("FrontonGauche", 5)]
	[InlineData("FrontonDroite", 6)]
	[InlineData("FrontonGauche", 0)]
	public void pareBallonFronton(string fronton, int hauteur) {
		Ouvrir();
		Outils.Faire(fronton + " changeHauteurGrilles 3", "Global switchModePareBallon true", fronton + " switchPareBallon " + hauteur);
		bool gauche = fronton == "FrontonGauche";
		Assert.Equal(new[] { hauteur, 0 }, gauche ? new[] { Global.hauteurPareBallonDefaut2, Global.hauteurPareBallonDefaut3 } : new[] { Global.hauteurPareBallonDefaut3, Global.hauteurPareBallonDefaut2 });
		string filet = hauteur >= 4 ? "filet" + hauteur + "m" : null;
		Assert.Equal(filet, Active(fronton + "/grille1m(Clone)/cadre/pareFilet140"));
		Assert.Equal(filet, But(fronton, "pareFilet"));
		Assert.All(Programme.Trouver(fronton).GetComponentsInChildren<poteau>().Where(x => x.bBut), x => Assert.Equal(System.Math.Max(hauteur, 3), x.taille));
	}

	// Hors mode pare-ballon : hauteur de côté ignorée, clic sur un poteau sans effet.
	[Fact]
	public void pareBallonHorsModeIgnore() {
		Ouvrir();
		Outils.Faire("PalissadeHaut switchPareBallon 4", "clic PalissadeHaut/poteau1(Clone)#3");
		Assert.Equal(0, Global.hauteurPareBallonDefaut0);
		Assert.Null(Active(Grille + "/cadre/pareFilet45"));
		Assert.False(Outils.Comp<poteau>("PalissadeHaut/poteau1(Clone)#3").bPareBallon);
	}

	[Fact]
	public void remplirLeBut() {
		Ouvrir();
		Outils.Faire("Global setRemplissageCotesButCoteBut 1", "Global setRemplissageCotesBut 2", "Global setRemplissageHautBut 1", "Global setRemplissageBasBut 3", "Global setBasketBut 2");
		Assert.Equal(new[] { "droit", "triphase", "bois", "inox", "hauteur2" }, new[] { "coteGauche", "coteDroite", "fondHaut", "fondBas", "panierBasket" }.Select(c => But("FrontonGauche", c)));
		Assert.Equal(new[] { "passageHandicape", "acier", null }, new[] { "coteDroite", "fondHaut", "panierBasket" }.Select(c => But("FrontonDroite", c)));
	}

	// But droit : aucune action de l'UI ne change Global.coteTerrainChoisi, le test le règle lui-même.
	[Fact]
	public void remplirLeButDroit() {
		Ouvrir();
		try {
			Global.coteTerrainChoisi = 3;
			Outils.Faire("Global setRemplissageCotesButCoteBut 2", "Global setRemplissageCotesBut 3", "Global setRemplissageBasBut 2", "Global setBasketBut 1");
			Assert.Equal(new[] { "portillon2m", "plastique", "hauteur1" }, new[] { "coteGauche", "fondBas", "panierBasket" }.Select(c => But("FrontonDroite", c)));
			Assert.Equal(new[] { "droit", "acier", null }, new[] { "coteGauche", "fondBas", "panierBasket" }.Select(c => But("FrontonGauche", c)));
		} finally {
			Global.coteTerrainChoisi = 2;
		}
	}

	// Panier du but : la plateforme s'allonge de l'espace basket ; hauteur 0 l'enlève.
	[Fact]
	public void panierDuButEtPlateforme() {
		Ouvrir();
		InputField longueurPF = Outils.Comp<InputField>("inputlLongueurPF");
		float longueur = float.Parse(longueurPF.text);
		Outils.Faire("Global setBasketBut 1");
		Assert.Equal(longueur + Global.espaceBasket / 100f, float.Parse(longueurPF.text), 3);
		Outils.Faire("Global setBasketBut 0");
		Assert.False(Global.bPanierBasketGauche);
		Assert.Null(But("FrontonGauche", "panierBasket"));
		Assert.Equal(longueur, float.Parse(longueurPF.text), 3);
	}

	// Un but reconstruit (fronton refait par une option) garde ses remplissages et son panier.
	[Fact]
	public void butReconstruitGardeSesChoix() {
		Ouvrir();
		Outils.Faire("Global setRemplissageCotesBut 4", "Global setRemplissageHautBut 2", "Global setBasketBut 1");
		but avant = Outils.Comp<but>("FrontonGauche/but(Clone)");
		Outils.Faire("PalissadeHaut switchBVolley false");
		Assert.NotSame(avant, Outils.Comp<but>("FrontonGauche/but(Clone)"));
		Assert.Equal(new[] { "passageHandicape", "plastique", "hauteur1" }, new[] { "coteGauche", "fondHaut", "panierBasket" }.Select(c => But("FrontonGauche", c)));
	}
}
