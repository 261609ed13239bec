using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Piste et plateforme.
/// </summary>
public class Piste {

	static string[] Pieces(string conteneur) {
		return Programme.Trouver(conteneur).transform.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray();
	}

	// Longueur affichée « 44.5 m » (le runtime peut écrire 21.199999 où Unity écrivait 21.2).
	static float Metres(string nom) {
		return float.Parse(Outils.Comp<Text>(nom).text.Replace(" m", ""), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void ouvrirConstruitLaPiste() {
		Outils.Demarrer();
		Outils.Ouvrir();
		Assert.False(Programme.Trouver("PanelWait").activeSelf);
		Assert.Equal(0f, Outils.Comp<CanvasGroup>("PanelAlertes").alpha);
		Assert.Equal(44.5f, Metres("ValueLongueurPF"), 3);
		Assert.Equal(21.2f, Metres("ValueLargeurPF"), 3);
		// Reconstruite à la largeur de plateforme donnée par les frontons : 2120/2 - 100 - 35 cm.
		Assert.Equal(12, Pieces("ConteneurPiste").Length);
		Assert.Equal(9.25f, Programme.Trouver("ConteneurPiste/pisteHAUT0").transform.position.z, 3);

		Outils.Faire("Piste largeurCouloirs 90", "Piste ChoixLargeurCouloir");
		foreach (Transform piece in Programme.Trouver("ConteneurPiste").transform) {
			string[] actifs = piece.Cast<Transform>().Where(m => m.gameObject.activeSelf).Select(m => m.name).ToArray();
			Assert.Single(actifs);
			Assert.EndsWith("_90cm", actifs[0]);
		}
		// Longueur refaite dès la première reconstruction, au rayon de la nouvelle largeur : 2200/2 - 100 cm.
		Outils.Faire("Global forcerMajLigne true");
		Assert.Equal(45.3f, Metres("ValueLongueurPF"), 3);

		// Plateforme figée : les tailles tapées (m) font la plateforme (cm).
		Outils.Faire("Piste PFLibre false", "activeBoutons switchActivePF false", "inputlLongueurPF text 52", "inputlLargeurPF text 30", "Piste changerTaillePF");
		Assert.Equal(5200, Outils.Comp<piste>("Piste").longueurPF);
		Assert.Equal("- 52 m", Outils.Comp<Text>("CartoucheLongueurPF").text);
		Assert.Equal("30 m", Outils.Comp<Text>("ValueLargeurPF").text);
		Assert.Equal(3f, Programme.Trouver("PlateForme").transform.localScale.z, 3);
	}

	// Plateforme élargie par un PMR en bas : ses tailles et la piste reviennent telles qu'enregistrées.
	[Fact]
	public void taillesRelues() {
		using (Projets projets = new Projets()) {
			string code = projets.Creer();
			Outils.Faire("Global changeTailleAccessoireInter 2", "glisser DragInsertAccessoirePMR Capteurs2mBas/blocCapteur(Clone)#2", "savePHP sauvegardeProjet");
			projets.Rouvrir(code);
			Assert.Equal(22.83f, Metres("ValueLargeurPF"), 3);
			Assert.Equal(46.12f, Metres("ValueLongueurPF"), 3);
			Assert.Equal(10.06f, Programme.Trouver("ConteneurPiste/pisteHAUT0").transform.position.z, 3);
		}
	}

	[Theory]
	[InlineData(false, "BAS,HAUT,NE,NO,SE,SO", 44.5f)]
	[InlineData(true, "BAS,DROITE,GAUCHE,HAUT,NE,NO,SE,SO", 30.1f)]
	public void deuxFormesDePiste(bool quarts, string sortes, float longueurPF) {
		Outils.Demarrer();
		Outils.Faire("Piste QuartOuDemi " + quarts);
		Outils.Ouvrir();
		string[] attendues = sortes.Split(',');
		Assert.Equal(attendues.SelectMany(s => new[] { "piste" + s + "0", "piste" + s + "1" }).OrderBy(n => n), Pieces("ConteneurPiste"));
		Assert.Equal(attendues.Select(s => "ligne" + s + "1").OrderBy(n => n), Pieces("ConteneurLigne"));
		Assert.Equal(longueurPF, Metres("ValueLongueurPF"), 3);
		Assert.Equal(Outils.Comp<piste>("Piste").longueurPF / 1000f, Programme.Trouver("PlateForme").transform.localScale.x, 3);
	}

	// Terrain court (comme ouvert d'un projet), angle à 45° par défaut, puis clic sur une case
	// d'angle : refusé si la longueur affichée est sous le minimum de ce type d'angle.
	[Theory]
	[InlineData(800, 0, 0, false)]
	[InlineData(900, 0, 0, true)]
	[InlineData(1200, 0, 1, false)]
	[InlineData(1250, 0, 1, true)]
	[InlineData(1000, 200, 0, false)]
	public void longueurMinimaleParTypeAngle(int longueurTerrain, int largeurBut, int type, bool accepte) {
		try {
			Outils.Demarrer();
			piste.longueurTerrain = longueurTerrain;
			Outils.Ouvrir();
			if (largeurBut > 0) {
				Outils.Faire("PalissadeHaut switchBButBresilienGauche true", "PalissadeHaut changeLargeurButBresilienGauche " + largeurBut);
			}
			string caseAngle = type == 0 ? "ToggleDroit" : "ToggleArrondi";
			Outils.Faire("Toggle45 isOn false", caseAngle + " isOn true", "PalissadeHaut changeTypeAngle " + type);
			Assert.Equal(accepte ? type : 2, Global.angleType);
			Assert.Equal(!accepte, Outils.Comp<Toggle>("Toggle45").isOn);
		} finally {
			piste.longueurTerrain = 2400;
		}
	}
}
