using System.Linq;
using UnityEngine;
using Xunit;

// Accessoires glissés sur les blocs capteurs de la clôture, retirés d'un clic.
public class AccessoiresClotures {

	const string Bloc2mHaut = "Capteurs2mHaut/blocCapteur(Clone)#2";
	const string BlocVelo = "ConteneurCapteursVeloDroite/blocCapteur(Clone)#2";

	// Accessoires posés dans une ligne (enfants directs), par nom de modèle.
	static int Compter(string ligne, string modele) {
		return Programme.Trouver(ligne).transform.Cast<Transform>().Count(t => t.name == modele + "(Clone)");
	}

	static int ToutesLignes() {
		return new[] { "PalissadeHaut", "palissadeBas", "FrontonGauche", "FrontonDroite" }
			.Sum(l => Programme.Trouver(l).GetComponentsInChildren<accessoires>().Length);
	}

	[Fact]
	public void poserEtRetirerUnPortail() {
		Outils.Demarrer();
		Outils.Ouvrir();
		int grilles = Compter("PalissadeHaut", "grille2m");
		Outils.Faire("glisser DragAccessoireRackVelo " + BlocVelo, "Global changeTailleAccessoireInter 2", "glisser DragAccessoirePoubelle CapteursPoubelleHaut/blocCapteur(Clone)#3", "glisser DragInsertAccessoirePortail " + Bloc2mHaut);
		Assert.Equal(1, Compter("PalissadeHaut", "accessoirePortail2m"));
		Assert.Equal(1, Compter("PalissadeHaut", "accessoirePoubelle"));
		Assert.Equal(1, Compter("FrontonDroite", "accessoireRackVelo"));
		Assert.Equal(grilles - 1, Compter("PalissadeHaut", "grille2m"));
		// Un portail de 3 m (cases 5 à 17) qui chevaucherait celui de 2 m (13 à 21) est refusé : rien ne change.
		string[] cases = (string[])Outils.Comp<palissade>("PalissadeHaut").tabAccessoiresConstruction.Clone();
		Outils.Faire("Global changeTailleAccessoireInter 3", "glisser DragInsertAccessoirePortail Capteurs3mHaut/blocCapteur(Clone)#1");
		Assert.Equal(cases, Outils.Comp<palissade>("PalissadeHaut").tabAccessoiresConstruction);
		try {
			Outils.Faire("Global switchBAccessoiresEffacables true", "clic PalissadeHaut/accessoirePortail2m(Clone)");
		} finally {
			Global.bAccessoiresEffacables = false;
		}
		Assert.Equal(0, Compter("PalissadeHaut", "accessoirePortail2m"));
		Assert.Equal(1, Compter("PalissadeHaut", "accessoirePoubelle"));
		Assert.Equal(1, Compter("FrontonDroite", "accessoireRackVelo"));
		Assert.Equal(grilles, Compter("PalissadeHaut", "grille2m"));
	}

	// Lâchée ailleurs que sur un bloc (ici une grille), l'icône ne pose rien et le glisser se termine.
	[Fact]
	public void lacherHorsDUnBloc() {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("glisser DragInsertAccessoirePortail PalissadeHaut/grille2m(Clone)#2");
		Assert.Equal(0, ToutesLignes());
		Assert.False(Global.bDragAccessoire);
		Assert.Null(Global.CapteurReceptionAccessoire);
	}

	// Un bloc n'accepte que son genre : largeur de portail, poubelle, banc, vélo.
	[Theory]
	[InlineData("DragInsertAccessoirePortail", "Capteurs1mHaut/blocCapteur(Clone)#2")]
	[InlineData("DragAccessoirePoubelle", Bloc2mHaut)]
	[InlineData("DragAccessoireBanc", "CapteursPoubelleBas/blocCapteur(Clone)#3")]
	[InlineData("DragAccessoireRackVelo", "ConteneurCapteursPoubelleGauche/blocCapteur(Clone)#2")]
	[InlineData("DragInsertAccessoirePortail", BlocVelo)]
	public void mauvaisGenreRefuse(string icone, string bloc) {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("glisser " + icone + " " + bloc);
		Assert.Equal(0, ToutesLignes());
	}

	// Taille choisie : le portail inséré a cette largeur ; les PMR (2 m seulement) sont masqués sinon.
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void tailleDesAccessoiresInseres(int taille) {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("Global changeTailleAccessoireInter " + taille,
			"glisser DragInsertAccessoirePortail Capteurs" + taille + "mHaut/blocCapteur(Clone)#2",
			"glisser DragInsertAccessoirePMR Capteurs2mBas/blocCapteur(Clone)#2");
		Assert.Equal(1, Compter("PalissadeHaut", "accessoirePortail" + taille + "m"));
		Assert.Single(Programme.Trouver("PalissadeHaut").GetComponentsInChildren<accessoires>());
		CanvasGroup pmr = Outils.Comp<CanvasGroup>("DragInsertAccessoirePMR");
		Assert.Equal(taille == 2, pmr.interactable);
		Assert.Equal(taille == 2 ? 1f : 0f, pmr.alpha);
		Assert.Equal(taille == 2 ? 1 : 0, Compter("palissadeBas", "accessoirePMR2m"));
	}

	// PMR retiré (ses cases libérées) : le banc et le portail de 3 m restent, à leur place ; le
	// dépassement sur la piste revient à celui du banc.
	[Fact]
	public void retirerUnPMR() {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("Global changeTailleAccessoireInter 3", "glisser DragInsertAccessoirePortail Capteurs3mBas/blocCapteur(Clone)#5", "Global changeTailleAccessoireInter 2",
			"glisser DragAccessoireBanc CapteursAssisDeboutBas/blocCapteur(Clone)#6", "glisser DragInsertAccessoirePMR Capteurs2mBas/blocCapteur(Clone)#2");
		Vector3 portail = Programme.Trouver("palissadeBas/accessoirePortail3m(Clone)").transform.position;
		Assert.Equal(163, Global.accessoireDepassePisteBas);
		try {
			Outils.Faire("Global switchBAccessoiresEffacables true", "clic palissadeBas/accessoirePMR2m(Clone)");
		} finally {
			Global.bAccessoiresEffacables = false;
		}
		Assert.Equal(0, Compter("palissadeBas", "accessoirePMR2m"));
		Assert.Equal(1, Compter("palissadeBas", "accessoireBanc"));
		Assert.Equal(portail, Programme.Trouver("palissadeBas/accessoirePortail3m(Clone)").transform.position);
		Assert.Equal(80, Global.accessoireDepassePisteBas);
	}

	// Fronton : un bloc occupé ne reçoit rien de plus ; effacement coupé, le clic ne retire rien ;
	// retiré, le bloc se libère.
	[Fact]
	public void blocDeFrontonOccupeEtLibere() {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("glisser DragAccessoireRackVelo " + BlocVelo, "glisser DragAccessoireAppuiVelo " + BlocVelo, "clic FrontonDroite/accessoireRackVelo(Clone)");
		Assert.Equal(1, Compter("FrontonDroite", "accessoireRackVelo"));
		Assert.Equal(0, Compter("FrontonDroite", "accessoireAppuiVelo"));
		try {
			Outils.Faire("Global switchBAccessoiresEffacables true", "clic FrontonDroite/accessoireRackVelo(Clone)");
		} finally {
			Global.bAccessoiresEffacables = false;
		}
		Assert.Equal(0, Compter("FrontonDroite", "accessoireRackVelo"));
		Outils.Faire("glisser DragAccessoireAppuiVelo " + BlocVelo);
		Assert.Equal(1, Compter("FrontonDroite", "accessoireAppuiVelo"));
	}
}
