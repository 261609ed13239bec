/*
 * Tests the display side of the program: ground and object colours, display options and camera
 * culling, headset camera switching by Ctrl+G, menus and step animations, and a few tools. Each
 * test starts the program with Outils.Demarrer, usually opens a project with Outils.Ouvrir, drives
 * it with action lines through Outils.Faire, then reads scene objects found by Programme.Trouver.
 * Static state touched here (spacer visibility, screen resolution, the headset flag, the console
 * writer) is put back in finally blocks so it cannot leak into later tests. The Actif and Sortie
 * helpers are also used by the Images tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Img = UnityEngine.UI.Image;

// Couleurs, options d'affichage, menus et panneaux, outils.
public class Affichage {

	/// <summary>
	/// Object 1 with colour 3 must reach both the 3D terrain material and the UI reminder swatch,
	/// name the colour, and switch the ground to its dark-ground markings.
	/// </summary>
	[Fact]
	public void couleurDuSol() {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("majUIcouleurs selectionnerObjet 1", "majUIcouleurs changeCouleur 3");
		Assert.Equal(Global.couleursTerrain[3], Outils.Comp<MeshRenderer>("TerrainCentre").sharedMaterial.color);
		Assert.Equal(Global.couleursTerrain[3], Outils.Comp<Img>("ImageRappelCouleur/Pastille").color);
		Assert.Equal("Blue Night", Outils.Comp<Text>("TextCouleurChoisie").text);
		// Sol foncé : lignes bleues aux deux buts et cercle central bleu.
		Assert.True(Actif("FrontonGauche/lignesBleues") && Actif("FrontonDroite/lignesBleues"));
		Assert.True(Actif("CercleCentreBleu"));
		Assert.False(Actif("CercleCentreBlanc"));
	}

	// Enrobé gris (0) : lignes blanches et cercle blanc ; gazon (1) : le cercle blanc seul.
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void lignesSelonLeSol(int indice, bool lignesBlanches) {
		Outils.Demarrer();
		Outils.Ouvrir();
		// Colour 3 is applied first so the blue markings are on; switching to the tested index
		// must then turn them off, which a fresh start alone would not show.
		Outils.Faire("majUIcouleurs selectionnerObjet 1", "majUIcouleurs changeCouleur 3", "majUIcouleurs changeCouleur " + indice);
		// Index 0 shows the white goal lines and index 1 hides them; the blue lines and blue
		// circle stay off in both cases.
		Assert.Equal(lignesBlanches, Actif("FrontonGauche/lignesBlanches"));
		Assert.False(Actif("FrontonGauche/lignesBleues"));
		Assert.True(Actif("CercleCentreBlanc"));
		Assert.False(Actif("CercleCentreBleu"));
	}

	// Chaque objet montre autant de cases que sa palette, et rappelle sa couleur courante.
	[Theory]
	[InlineData(1, 10, "Enrobé gris")]
	[InlineData(2, 8, "Pacific Green")]
	[InlineData(3, 12, "Gris - RAL 7040")]
	[InlineData(5, 3, "Noir")]
	[InlineData(6, 2, "Pin du nord")]
	public void casesSelonObjet(int objet, int nbCases, string nom) {
		Outils.Demarrer();
		// No project is opened here; selecting the object is enough to fill the colour panel and
		// the colour name.
		Outils.Faire("majUIcouleurs selectionnerObjet " + objet);
		Toggle[] cases = Programme.Trouver("PanneauToggleCouleurs").GetComponentsInChildren<Toggle>();
		// GetComponentsInChildren without its includeInactive flag skips inactive toggles, and a
		// box counts only if it is also interactable and at full alpha, so unused boxes may stay
		// in the panel as long as they are dimmed or disabled; object 6 must show exactly 2.
		Assert.Equal(nbCases, cases.Count(t => t.interactable && t.GetComponent<CanvasGroup>().alpha == 1f));
		Assert.Equal(nom, Outils.Comp<Text>("TextCouleurChoisie").text);
	}

	// Les entretoises masquées prennent la couleur des poteaux, transparente.
	[Fact]
	public void entretoisesSuiventLesPoteaux() {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("majUIcouleurs selectionnerObjet 3", "majUIcouleurs changeCouleur 4");
		Color couleur = Global.tabCouleur[4];
		Assert.Equal(couleur, Programme.Trouver("PalissadeHaut").GetComponentInChildren<poteau>().GetComponentInChildren<MeshRenderer>().sharedMaterial.color);
		// Color is a struct, so this changes only the local copy, giving the expected spacer
		// colour: the RGB of tabCouleur[4] with alpha 0.
		couleur.a = 0;
		Assert.Equal(couleur, Outils.Comp<Global>("Global").matEntretoises.color);
	}

	/// <summary>
	/// One long test walks the options in order: dimension and masking panels, camera culling
	/// masks, plates, spacers, fullscreen switch, then the help video.
	/// </summary>
	[Fact]
	public void optionsDAffichage() {
		Outils.Demarrer();
		Outils.Ouvrir();
		CanvasGroup dimensions = Outils.Comp<CanvasGroup>("AfficherDimensions"), masquage = Outils.Comp<CanvasGroup>("AfficherMasquage");
		Outils.Faire("Global afficheDimensionsInfo false");
		// The tuple checks three values in one assertion: with dimensions off, the dimensions
		// group is hidden while the masking group is shown and usable; turning dimensions on
		// reverses all three.
		Assert.Equal((0f, 1f, true), (dimensions.alpha, masquage.alpha, masquage.interactable));
		Outils.Faire("Global afficheDimensionsInfo true");
		Assert.Equal((1f, 0f, false), (dimensions.alpha, masquage.alpha, masquage.interactable));
		// Masques des cinq caméras : palissades (couche 8) puis buts (couche 9) cachés, puis rendus.
		Camera[] cameras = Hote.TousLesObjets().SelectMany(o => o.GetComponents<Camera>()).ToArray();
		// Requiring exactly five cameras keeps the Assert.All checks below from passing on an
		// empty array.
		Assert.Equal(5, cameras.Length);
		Outils.Faire("Global afficherFrontonsSeuls true");
		// The AND with 768 (256 + 512) keeps only layers 8 and 9; expecting 512 means layer 9
		// still renders while layer 8 is culled.
		Assert.All(cameras, c => Assert.Equal(1 << 9, c.cullingMask & (1 << 8 | 1 << 9)));
		Outils.Faire("Global afficherButsSeuls true");
		Assert.All(cameras, c => Assert.Equal(0, c.cullingMask & (1 << 8 | 1 << 9)));
		Assert.True(Outils.Comp<Toggle>("ToggleAfficherPalissadesSeules").isOn);
		// The frontons toggle is set on before both options are switched off, so the check that
		// follows shows that switching the option off also clears the toggle.
		Outils.Faire("ToggleAfficherFrontonsSeuls isOn true", "Global afficherButsSeuls false", "Global afficherFrontonsSeuls false");
		// A mask of -1 has every bit set, so every layer is rendered again on all five cameras.
		Assert.All(cameras, c => Assert.Equal(-1, c.cullingMask));
		Assert.False(Outils.Comp<Toggle>("ToggleAfficherFrontonsSeuls").isOn);
		// Platines cachées, entretoises montrées.
		Outils.Faire("Global switchPlatinesVisibles false");
		// Only plates active in the hierarchy are checked; the first child of each must be hidden.
		Assert.All(Hote.TousLesObjets().Where(o => o.GetComponent<platine>() != null && o.activeInHierarchy), p => Assert.False(p.transform.GetChild(0).gameObject.activeSelf));
		// Spacer visibility and screen size are global, so the finally block resets them to hidden
		// spacers and a 960 x 600 window, the same values the test expects after the second
		// switch.
		try {
			Outils.Faire("Global switchEntretoises true");
			// Visible spacers raise the material alpha to 1, against the 0 checked for hidden
			// spacers in entretoisesSuiventLesPoteaux.
			Assert.Equal(1f, Outils.Comp<Global>("Global").matEntretoises.color.a);
			// Each call flips the mode: the first goes fullscreen at 1920 wide, the second returns
			// to a 960 x 600 window.
			Outils.Faire("Global swithGlobal");
			Assert.Equal((true, 1920), (Screen.fullScreen, Screen.width));
			Outils.Faire("Global swithGlobal");
			Assert.Equal((false, 960, 600), (Screen.fullScreen, Screen.width, Screen.height));
		} finally {
			Global.bEntretoiseVisible = false;
			Screen.SetResolution(960, 600, false);
		}
		// Only the printed OpenURL line is checked, through the console capture of Sortie.
		Assert.Contains("OpenURL https://www.youtube.com/", Sortie("Global lancerAideVideo"));
	}

	// Ctrl+G échange les caméras de l'UI et du casque quand l'hôte en déclare un (argument « casque ») ; rien sinon.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void casqueParCtrlG(bool casque) {
		// The finally block clears the headset display flag so a run with the headset argument
		// cannot leave a headset present for later tests.
		try {
			Outils.Demarrer();
			// Standard input is set before Main so the run starts with this action line; the host
			// arguments get "casque" only in the true case.
			Console.SetIn(new StringReader("accueil ouvrirAppli"));
			Programme.Main(casque ? new[] { Programme.Adresse, "casque" } : new[] { Programme.Adresse });
			GameObject ui = Programme.Trouver("CameraUI"), oculus = Programme.Trouver("OVRCameraRig");
			Outils.Faire("touche G");
			// G without Ctrl must leave the UI camera on and the headset rig off.
			Assert.Equal((true, false), (ui.activeSelf, oculus.activeSelf));
			Outils.Faire("touche G ctrl");
			// With a headset, Ctrl+G swaps the two cameras; without one, the state stays (true,
			// false).
			Assert.Equal((!casque, casque), (ui.activeSelf, oculus.activeSelf));
			Outils.Faire("touche G ctrl");
			// A second Ctrl+G swaps back, so the shortcut toggles rather than only switching to
			// the headset.
			Assert.Equal((true, false), (ui.activeSelf, oculus.activeSelf));
		} finally {
			OVRManager.display.isPresent = false;
		}
	}

	[Fact]
	public void menusEtPanneaux() {
		Outils.Demarrer();
		Outils.Ouvrir();
		Outils.Faire("PanelE51 ouvrirPanneau51 true");
		Assert.True(Outils.Comp<EMSimpleMotion>("PanelE51").estJoue("MotionP5-1"));
		Animation anim = Outils.Comp<Animation>("MenuDeroulantOptions");
		Outils.Faire("MenuDeroulantOptions lancerAnim true");
		// Opening enables the forward animation state and lets the menu catch raycasts; closing
		// enables the reverse state, disables the forward one and stops blocking raycasts.
		Assert.True(anim["AnimMenusDeroulants"].enabled && Outils.Comp<CanvasGroup>("MenuDeroulantOptions").blocksRaycasts);
		Outils.Faire("MenuDeroulantOptions lancerAnim false");
		Assert.True(anim["AnimMenusDeroulantsReverse"].enabled && !anim["AnimMenusDeroulants"].enabled);
		Assert.False(Outils.Comp<CanvasGroup>("MenuDeroulantOptions").blocksRaycasts);
		Img pied = Outils.Comp<Img>("MenuEtape2");
		Outils.Faire("MenuEtape2 ouvrirMenu");
		// Sprite names ending in _1 mark an open menu and _0 a closed one; opening step 3 and then
		// closing step 2 leaves step 3 highlighted and step 2 back to normal.
		Assert.Equal("footer-etape2-all-536x226_1", pied.overrideSprite.name);
		Outils.Faire("MenuEtape3 ouvrirMenu", "MenuEtape2 fermerMenu");
		Assert.Equal("footer-etape2-all-536x226_0", pied.overrideSprite.name);
		Assert.Equal("footer-etape3-all-526x226_1", Outils.Comp<Img>("MenuEtape3").overrideSprite.name);
		// Plateforme figée : virages réglables, dimensions grisées ; puis l'inverse.
		Outils.Faire("activeBoutons switchActivePF true");
		// A frozen platform allows the turn toggles, greys out the size fields and sets the
		// platform label to half alpha; unfreezing reverses this, checked on other controls of the
		// same groups.
		Assert.Equal((true, false, 0.5f), (Outils.Comp<Toggle>("ToggleDemiCercle").interactable, Outils.Comp<InputField>("inputlLongueurPF").interactable, Outils.Comp<Text>("TextePF").color.a));
		Outils.Faire("activeBoutons switchActivePF false");
		Assert.Equal((false, true, 1f), (Outils.Comp<Toggle>("Toggle14cercle").interactable, Outils.Comp<InputField>("inputlLargeurPF").interactable, Outils.Comp<Text>("TexteLargeurPF").color.a));
		Assert.Equal(0.5f, Outils.Comp<Text>("TexteQuartOuDemi").color.a);
	}

	// Sens des animations des étapes : l'argument qui la joue ; l'autre la ramène au début.
	[Theory]
	[InlineData("Etape1", "lancerAnim", "Motion1-off", true)]
	[InlineData("Etape2", "lancerAnimAutres", "Motion2-on", false)]
	[InlineData("Etape1", "lancerAnimOff", "Motion-1-off", true)]
	[InlineData("Etape2", "lancerAnimOff2", "Motion-2-off", true)]
	[InlineData("Etape2", "masquerEtape2", "Motion2-masquer", true)]
	[InlineData("Etape2", "masquerEtape2", "Motion2-retour", false)]
	[InlineData("Etape3", "lancerAnim3", "Motion3-on", false)]
	public void sensDesAnimations(string panneau, string methode, string clip, bool joue) {
		Outils.Demarrer();
		EMSimpleMotion motion = Outils.Comp<EMSimpleMotion>(panneau);
		// bool.ToString gives "True" or "False", which ends the action line; for example Etape2
		// lancerAnimAutres False must play Motion2-on, and the same method with True must stop it.
		Outils.Faire(panneau + " " + methode + " " + joue);
		Assert.True(motion.estJoue(clip));
		Outils.Faire(panneau + " " + methode + " " + !joue);
		Assert.False(motion.estJoue(clip));
	}

	[Fact]
	public void outilsDivers() {
		Outils.Demarrer();
		// Le logo de l'accueil tourne de 100° par seconde de l'horloge du moteur.
		Transform logo = Programme.Trouver("LogoAccueil").transform;
		float angle = logo.eulerAngles.y, temps = Time.time;
		Outils.Faire("attendre 40");
		// The expected angle is the start angle plus 100 degrees per elapsed second, taken modulo
		// 360 because eulerAngles stays in [0, 360), and compared to one decimal place; a start of
		// 10 degrees and 0.5 s elapsed gives 60.
		Assert.Equal(((Time.time - temps) * 100f + angle) % 360f, logo.eulerAngles.y, 1);
		// toto désactive le collider cliqué.
		Outils.Faire("toto SetActive true");
		BoxCollider cible = new GameObject("cibleToto").AddComponent<BoxCollider>();
		// The new collider is found by its name in the click output, and the click must also
		// disable it.
		Assert.Contains("cibleToto", Sortie("attendre", "clic cibleToto"));
		Assert.False(cible.enabled);
		// test.toto écrit « toto », que la visionneuse du journal redessine.
		Outils.Faire("Reporter SetActive true");
		// The Reporter object is activated first so that the log line carrying the "[Reporter]"
		// prefix is written to the output.
		Assert.Contains("[Reporter] toto", Sortie("test toto"));
	}

	/// <summary>
	/// Reads activeSelf, not activeInHierarchy, so an object switched on under an inactive parent
	/// still counts as active.
	/// </summary>
	public static bool Actif(string nom) {
		return Programme.Trouver(nom).activeSelf;
	}

	// Les lignes d'action données, la sortie standard (Debug.Log, print) recueillie.
	public static string Sortie(params string[] lignes) {
		TextWriter avant = Console.Out;
		StringWriter sortie = new StringWriter();
		// Console output is redirected to a StringWriter while the lines run and restored in the
		// finally block, so a failing action cannot leave the console captured; everything written
		// in between is returned.
		Console.SetOut(sortie);
		try {
			Outils.Faire(lignes);
		} finally {
			Console.SetOut(avant);
		}
		return sortie.ToString();
	}
}
