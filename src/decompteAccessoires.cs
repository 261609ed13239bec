/*
 * Counts the parts of a configured multisport court and writes them out as a semicolon-separated
 * quote file. DecomptePalissades resets every counter with razVar, then walks the grille, poteau
 * and accessoires components under the two palissades and the two frontons. It then adds
 * quantities fixed by Global settings, derives spacer counts and net surfaces from post positions,
 * and writes a CSV into the folder prepared in Start. Every pass adds to the same private counters
 * and lists, so the passes must run in that order and right after a reset. demandeDevis starts the
 * count only for admin users and otherwise shows an alert panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Holds running totals for one quote; each array slot matches one reference line written by
/// redigerFichier.
/// </summary>
public class decompteAccessoires : MonoBehaviour {

	/// <summary>
	/// The four sides scanned for components; palissadeFronton values 0 to 3 on grids and posts
	/// follow the same order: top, bottom, left, right.
	/// </summary>
	public palissade palissadeHaut;
	public palissade palissadeBas;
	public fronton frontonGauche;
	public fronton frontonDroite;

	//parcourt les grilles des palissades HAUT & BAS, verifie visibilite accessoire/pour chaque accessoire calcul printemps co -> qtes à saisir dans tab[]

	private int[] nbPoteaux = new int[6]; //95720=1m - 95721=2m - 95722=3m - 95723=4m - 95724=5m - 95725=6m
	/// <summary>
	/// Indexed by post taille minus 2, so only double posts of taille 2 to 6 fit.
	/// </summary>
	private int[] nbPoteauxDoubles = new int[5];//95726=2m - 95727=3m - 95728=4m - 95729=5m - 95730=6m
	private int nbJambesForce = 0; //95763
	private int[] nbCadresAcier = new int[3];//95740 - 95741 - 95742
	private int[] nbCadresBois = new int[3];//95750 - 95751 - 95752
	private int[] nbCadresPlastique = new int[3];//95754 - 95755 - 95756
	private int[] nbCadresInox = new int[3];//95740 - 95741 - 95742
	private int nbCadresRond = 0; //95743
	/// <summary>
	/// Indexed directly by the four Global goal-side fill values, which must therefore stay between
	/// 0 and 4.
	/// </summary>
	private int[] nbCadresCotesBut = new int[5];//0=droite - 1=semi ouvert - 2=triphase - 3=sans but - 4=passage handicapé
	/// <summary>
	/// Starts at 2 and is reset to 2, not 0, because razVar copies these initial values.
	/// </summary>
	private int nbStructureButs = 2;//95520

	private int nbFiletsBasket = 2; //9.3641.01

	private int nbPanierBasketBut=0; //95680
	private int nbPanneauInfo = 1; //95693

	/// <summary>
	/// Pairs of slots per gate width: the lower slot of each pair is used when the gate's first
	/// child is active, the other slot (or slots 5 and 6 for 3m) otherwise.
	/// </summary>
	private int[] nbPortail = new int[7];
	//0;9567X1m - 1;9567X2m
	//2;9567X1m - 3;9567X2m
	//4;9567X1m - 5;9567X2m - 6;9567Y2m

	private int nbPMR = 0;
	/// <summary>
	/// Filled only for accessories passed with side 0 (top) or 1 (bottom); fronton accessories
	/// count in nbPMR alone.
	/// </summary>
	private int nbPMRPalissadeHaut = 0;
	private int nbPMRPalissadeBas = 0;
	/// <summary>
	/// Only slots 1, 3, 5 and 6 are ever filled; they let redigerFichier remove posts per palissade
	/// height.
	/// </summary>
	private int[] nbPortailPalissadeHaut = new int[7];
	//9567X1m - 9567X2m - 9567X1m - 9567X2m - 9567X1m - 9567X2m - 9567Y2m
	private int[] nbPortailPalissadeBas = new int[7];
	//9567X1m - 9567X2m - 9567X1m - 9567X2m - 9567X1m - 9567X2m - 9567Y2m

	private int nbAssisDebout = 0;
	private int nbPoubelle = 0;
	private int nbAppuiVelo = 0;
	private int nbRackVelo = 0;


	private int[] nbButsBresilien = new int[3]; //95610 - 95611 - 95612
	private int nbBasketButBresilien = 0; //95682, 9.3641.01
	private int nbPanierBasketPalissade = 0;

	/// <summary>
	/// Written verbatim as "oui" or "non"; parcoursGlobales sets exactly one of the two to "oui".
	/// </summary>
	private string platine = "non";
	private string scellement = "non";
	private string ville = string.Empty;

	/// <summary>
	/// filePath is set in Start; sr is opened and closed inside ecrireFichier only.
	/// </summary>
	private string filePath;
	private string fileName;
	private StreamWriter sr;

	public majUIcouleurs scriptCouleurs;
	public piste scriptPiste;

	//FILET
	private float surfaceFilet140 = 0f;
	private float surfaceFilet45 = 0f;

	//ENTRETOISES
	private int[] nbEntretoises = new int[11]; // 0 : 1m | 1 : 1m50 | 2 : 2m | 3 : 2m50 | 4 : 3m | 5 : 3m50 | 6 : 4m | 7 : 4m50 | 8 : 5m | 9 : 5m50 | 10 : 6m
	/// <summary>
	/// Set when any gap between consecutive pare-ballon posts exceeds 6 m; the gap is then left out
	/// of nbEntretoises.
	/// </summary>
	private bool erreurEntretoise = false;
	/// <summary>
	/// Post indices collected per side by parcoursPoteaux, sorted and paired later by
	/// calculeEntretoises.
	/// </summary>
	private List<int> indicesEntretoisesPalissadeHaut = new List<int>();
	private List<int> indicesEntretoisesPalissadeBas = new List<int>();
	private List<int> indicesEntretoisesPalissadeGauche = new List<int>();
	private List<int> indicesEntretoisesPalissadeDroite = new List<int>();

	//HAUTEUR MINIMUM POUR CALCUL FILET
	private int hauteurMinimumPalissadeHaut = 3;
	private int hauteurMinimumPalissadeBas = 3;
	private int hauteurMinimumFrontonGauche = 3;
	private int hauteurMinimumFrontonDroite = 3;

	/// <summary>
	/// Alert container and the two panels shown after a quote is written or refused.
	/// </summary>
	public CanvasGroup ContainerAlerte;
	public GameObject panelAlerte;
	public GameObject panelDEVISCREE;

	// Use this for initialization
	void Start () {
		// Targets a fixed subfolder of the user's Documents folder; ecrireFichier appends the file
		// name directly, so the trailing slash is needed.
		filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments)+ "/ZalreVex-3D/";

		//verifie si le dossier existe, le cree sinon
		if( !System.IO.Directory.Exists(filePath) ){
			// Created up front so that opening the StreamWriter later does not fail on a missing
			// folder.
			System.IO.Directory.CreateDirectory(filePath);
		}
	}

	/// <summary>
	/// Must restore every field to its initial value; any field left out here would carry totals
	/// from a previous quote into the next one.
	/// </summary>
	void razVar(){
		nbPoteaux =  new int[6];
		nbPoteauxDoubles = new int[5];
		nbJambesForce = 0;
		nbCadresAcier =  new int[3];
		nbCadresBois =  new int[3];
		nbCadresPlastique =  new int[3];
		nbCadresInox =  new int[3];
		nbCadresRond = 0;
		nbCadresCotesBut =  new int[5];
		nbStructureButs = 2;
		nbFiletsBasket = 2;
		nbPanierBasketBut=0;
		nbPanneauInfo = 1;
		nbPortail =  new int[7];
		nbPMR = 0;
		nbPMRPalissadeHaut = 0;
		nbPMRPalissadeBas = 0;
		nbPortailPalissadeHaut = new int[7];
		nbPortailPalissadeBas = new int[7];
		nbAssisDebout = 0;
		nbPoubelle = 0;
		nbAppuiVelo = 0;
		nbRackVelo = 0;
		nbButsBresilien =  new int[3];
		nbBasketButBresilien = 0;
		platine = "non";
		scellement = "non";
		ville= string.Empty;
		nbPanierBasketPalissade = 0;

		surfaceFilet140 = 0f;
		surfaceFilet45 = 0f;

		nbEntretoises = new int[11];
		erreurEntretoise = false;
		indicesEntretoisesPalissadeHaut = new List<int>();
		indicesEntretoisesPalissadeBas = new List<int>();
		indicesEntretoisesPalissadeGauche = new List<int>();
		indicesEntretoisesPalissadeDroite = new List<int>();

		hauteurMinimumPalissadeHaut = 3;
		hauteurMinimumPalissadeBas = 3;
		hauteurMinimumFrontonGauche = 3;
		hauteurMinimumFrontonDroite = 3;
	}

	/// <summary>
	/// Order matters: grids set the minimum heights and posts fill the index lists before
	/// calculeEntretoises reads them, and everything is counted before ecrireFichier writes.
	/// </summary>
	public void DecomptePalissades(){

		razVar ();

		// GetComponentsInChildren without an argument also includes the root object but skips
		// inactive objects, so hidden parts are not counted.
		grille[] grillesPalissadeHaut = palissadeHaut.gameObject.GetComponentsInChildren<grille>();
		poteau[] poteauxPalissadeHaut = palissadeHaut.gameObject.GetComponentsInChildren<poteau>();
		accessoires[] accessoiresPalissadeHaut = palissadeHaut.gameObject.GetComponentsInChildren<accessoires>();

		grille[] grillesPalissadeBas = palissadeBas.gameObject.GetComponentsInChildren<grille>();
		poteau[] poteauxPalissadeBas = palissadeBas.gameObject.GetComponentsInChildren<poteau>();
		accessoires[] accessoiresPalissadeBas = palissadeBas.gameObject.GetComponentsInChildren<accessoires>();

		grille[] grillesFrontonGauche = frontonGauche.gameObject.GetComponentsInChildren<grille>();
		poteau[] poteauxFrontonGauche = frontonGauche.gameObject.GetComponentsInChildren<poteau>();
		accessoires[] accessoiresFrontonGauche = frontonGauche.gameObject.GetComponentsInChildren<accessoires>();

		grille[] grillesFrontonDroite = frontonDroite.gameObject.GetComponentsInChildren<grille>();
		poteau[] poteauxFrontonDroite = frontonDroite.gameObject.GetComponentsInChildren<poteau>();
		accessoires[] accessoiresFrontonDroite = frontonDroite.gameObject.GetComponentsInChildren<accessoires>();

		parcoursGrilles(grillesPalissadeHaut);
		parcoursGrilles(grillesPalissadeBas);
		parcoursGrilles(grillesFrontonGauche);
		parcoursGrilles(grillesFrontonDroite);

		parcoursPoteaux(poteauxPalissadeHaut);
		parcoursPoteaux(poteauxPalissadeBas);
		parcoursPoteaux(poteauxFrontonGauche);
		parcoursPoteaux(poteauxFrontonDroite);

		// The second argument tags the side: 0 top, 1 bottom, -1 for frontons, which are kept out
		// of the per-palissade PMR and gate counts.
		parcoursAccessoires(accessoiresPalissadeHaut, 0);
		parcoursAccessoires(accessoiresPalissadeBas, 1);
		parcoursAccessoires(accessoiresFrontonGauche, -1);
		parcoursAccessoires(accessoiresFrontonDroite, -1);

		parcoursGlobales();

		calculeEntretoises ();

		ecrireFichier ();
	}

	/// <summary>
	/// Counts visible frames by material and width, records the lowest niveau 1 frame per side, and
	/// adds corner net for corner frames that show spacers.
	/// </summary>
	void parcoursGrilles(grille[] listeGrilles){

		foreach(grille unCadre in listeGrilles){
			if(unCadre.bCompter){
				// Rounded corner frames are counted only here; they skip the material arrays and
				// the minimum-height tracking.
				if (unCadre.bAngleRond){
					nbCadresRond++;
				}else{
					// largeurGrille 0, 1 or 2 is used as the index for 1m, 1m50 and 2m; wider
					// frames and perso values outside 0 to 3 add to no material count.
					if (unCadre.largeurGrille < 3){
						if(unCadre.perso == 0){
							nbCadresAcier[unCadre.largeurGrille] ++;
						}else if(unCadre.perso == 1){
							nbCadresBois[unCadre.largeurGrille] ++;
						}else if(unCadre.perso == 2){
							nbCadresPlastique[unCadre.largeurGrille] ++;
						}else if(unCadre.perso == 3){
							nbCadresInox[unCadre.largeurGrille] ++;
						}
					}

					// Calcul hauteur minimum d'une palissade/fronton pour calcul filet
					if(unCadre.niveau == 1){
						switch(unCadre.palissadeFronton){
						case 0:
							if(unCadre.taille < hauteurMinimumPalissadeHaut){
								hauteurMinimumPalissadeHaut = unCadre.taille;
							}
							break;
						case 1:
							if(unCadre.taille < hauteurMinimumPalissadeBas){
								hauteurMinimumPalissadeBas = unCadre.taille;
							}
							break;
						case 2:
							if(unCadre.taille < hauteurMinimumFrontonGauche){
								hauteurMinimumFrontonGauche = unCadre.taille;
							}
							break;
						case 3:
							if(unCadre.taille < hauteurMinimumFrontonDroite){
								hauteurMinimumFrontonDroite = unCadre.taille;
							}
							break;
						}

						// Ajout filet ou entretoise pour les cadres d'angle
						if(Global.angleType == 2 && unCadre.bAngle){

							grilleparefilet45 childDiagonal45 = unCadre.GetComponentInChildren<grilleparefilet45>();
							grilleparefilet140 childDiagonal140 = unCadre.GetComponentInChildren<grilleparefilet140>();

							bool aDesEntretoises = false;

							// The frame counts as having spacers if any direct child of either
							// diagonal component is active.
							if(childDiagonal45 != null){
								for(int i=0; i<childDiagonal45.transform.childCount; i++){
									if(childDiagonal45.transform.GetChild(i).gameObject.activeSelf){
										aDesEntretoises = true;
									}
								}
							}

							// The 140 scan is skipped once the 45 scan has already found an active
							// child.
							if(childDiagonal140 != null && !aDesEntretoises){
								for(int i=0; i<childDiagonal140.transform.childCount; i++){
									if(childDiagonal140.transform.GetChild(i).gameObject.activeSelf){
										aDesEntretoises = true;
									}
								}
							}

							if(aDesEntretoises){

								bool aFilet140 = true;
								int deltaHauteurPB = 0;

								// Filet 140
								if(unCadre.taille < 3){
									aFilet140 = false;
								}

								// Filet 45
								if(Global.bAnglesDansPalissade){
									switch(unCadre.palissadeFronton){
									case 0:
										deltaHauteurPB = Global.hauteurPareBallonDefaut0 - unCadre.taille;
										break;
									case 1:
										deltaHauteurPB = Global.hauteurPareBallonDefaut1 - unCadre.taille;
										break;
									}

								}else{
									// Otherwise fronton heights are used: the left height by
									// default, the right one once the frame's indice exceeds 6.
									int hauteurPB = Global.hauteurPareBallonDefaut2;

									switch(unCadre.palissadeFronton){
									case 0:
										if(unCadre.indice > 6){
											hauteurPB = Global.hauteurPareBallonDefaut3;
										}
										deltaHauteurPB = hauteurPB - unCadre.taille;
										break;
									case 1:
										if(unCadre.indice > 6){
											hauteurPB = Global.hauteurPareBallonDefaut3;
										}
										deltaHauteurPB = hauteurPB - unCadre.taille;
										break;
									}
								}

								// Example: fronton height 5 and frame taille 2 give a delta of 3,
								// so ajoutSurfaceFiletAngle45(false, 3) adds 4.5 m² of 45 mesh.
								if(deltaHauteurPB > 0){
									ajoutSurfaceFiletAngle45(aFilet140, deltaHauteurPB);
								}

							}

						}
					}
				}

			}
		}
	}

	/// <summary>
	/// Counts simple, double and goal posts and records where pare-ballon posts stand.
	/// </summary>
	void parcoursPoteaux(poteau[] listePoteaux){

		foreach(poteau unPoteau in listePoteaux){
			// Volley posts of taille 2 and goal posts shorter than 4 are left out of the
			// simple-post count; the index taille minus 1 expects tailles 1 to 6.
			if(!(unPoteau.bVolley && unPoteau.taille == 2)){
				if(!(unPoteau.bBut && unPoteau.taille < 4)){
					nbPoteaux[unPoteau.taille-1]++;
					if(unPoteau.bBut){
						Debug.Log("taille " + unPoteau.taille);
					}
				}
			}

			// Each goal post taller than 3 needs one jambe de force.
			if(unPoteau.bBut && unPoteau.taille > 3){
				nbJambesForce++;
			}

			// A double post is counted here as well as in the simple-post count above when it
			// passes those filters.
			if(unPoteau.bDouble){
				nbPoteauxDoubles[unPoteau.taille-2]++;
			}

			// Only pare-ballon posts feed the spacer and net calculations, through their indice.
			if(unPoteau.bPareBallon){
				switch(unPoteau.palissadeFronton){
				case 0:
					indicesEntretoisesPalissadeHaut.Add(unPoteau.indice);
					break;
				case 1:
					indicesEntretoisesPalissadeBas.Add(unPoteau.indice);
					break;
				case 2:
					indicesEntretoisesPalissadeGauche.Add(unPoteau.indice);
					break;
				case 3:
					indicesEntretoisesPalissadeDroite.Add(unPoteau.indice);
					break;
				}
			}

		}

	}

	/// <summary>
	/// Accessories are classified by substring of nomAccessoire; the first match in this chain
	/// wins, so a name holding both "Banc" and "PMR" counts only as a bench.
	/// </summary>
	void parcoursAccessoires(accessoires[] listeAccessoires, int paliAccessoire){

		foreach(accessoires unAccessoire in listeAccessoires){
			string nomAcc = unAccessoire.nomAccessoire;

			if(nomAcc.Contains("Poubelle")){
				nbPoubelle ++;
			}else if(nomAcc.Contains("AppuiVelo")){
				nbAppuiVelo++;
			}else if(nomAcc.Contains("RackVelo")){
				nbRackVelo++;
			}else if(nomAcc.Contains("Banc")){
				nbAssisDebout++;
			}else if(nomAcc.Contains("PMR")){
				nbPMR++;
				if(paliAccessoire > -1){
					if(paliAccessoire == 0){
						nbPMRPalissadeHaut ++;
					}else{
						nbPMRPalissadeBas ++;
					}
				}
			}else if(nomAcc.Contains("Portail")){
				// "1m" is tested before "2m" and "3m", so a name containing several of these is
				// counted under the first one found.
				if(nomAcc.Contains("1m")){
					// The first child being active marks the lower gate variant; GetChild needs at
					// least one child here and two in the 3m branch.
					if(unAccessoire.transform.GetChild(0).gameObject.activeSelf){
						nbPortail[0]++;
					}else{
						nbPortail[1]++;
						if(paliAccessoire > -1){
							if(paliAccessoire == 0){
								nbPortailPalissadeHaut[1] ++;
							}else{
								nbPortailPalissadeBas[1] ++;
							}
						}
					}
				}else if(nomAcc.Contains("2m")){
					if(unAccessoire.transform.GetChild(0).gameObject.activeSelf){
						nbPortail[2]++;
					}else{
						nbPortail[3]++;
						if(paliAccessoire > -1){
							if(paliAccessoire == 0){
								nbPortailPalissadeHaut[3] ++;
							}else{
								nbPortailPalissadeBas[3] ++;
							}
						}
					}
				}else if(nomAcc.Contains("3m")){
					if(unAccessoire.transform.GetChild(0).gameObject.activeSelf){
						nbPortail[4]++;
					}else if(unAccessoire.transform.GetChild(1).gameObject.activeSelf){
						nbPortail[5]++;
						if(paliAccessoire > -1){
							if(paliAccessoire == 0){
								nbPortailPalissadeHaut[5] ++;
							}else{
								nbPortailPalissadeBas[5] ++;
							}
						}
					}else{
						nbPortail[6]++;
						if(paliAccessoire > -1){
							if(paliAccessoire == 0){
								nbPortailPalissadeHaut[6] ++;
							}else{
								nbPortailPalissadeBas[6] ++;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds quantities that depend only on Global settings rather than on scene components.
	/// </summary>
	void parcoursGlobales(){

		if (Global.bButBresilienDroite){
			// Width 100 goes to slot 0, 200 to slot 1, any other value to slot 2; each side adds
			// two goals.
			if (Global.largeurButBresilienDroite == 100){
				nbButsBresilien[0] +=2;
			}else if (Global.largeurButBresilienDroite == 200){
				nbButsBresilien[1] +=2;
			}else{
				nbButsBresilien[2] +=2;
			}
			// A lateral basket goes behind the Brazilian goal when that side has one, otherwise
			// into the palissade; both add two nets.
			if(Global.bPanierBasketLateralDroite){
				nbBasketButBresilien +=2;
				nbFiletsBasket +=2;
			}
		}else if (Global.bPanierBasketLateralDroite){
			nbPanierBasketPalissade +=2;
			nbFiletsBasket +=2;
		}

		if (Global.bButBresilienGauche){
			if (Global.largeurButBresilienGauche == 100){
				nbButsBresilien[0] +=2;
			}else if (Global.largeurButBresilienGauche == 200){
				nbButsBresilien[1] +=2;
			}else{
				nbButsBresilien[2] +=2;
			}
			if(Global.bPanierBasketLateralGauche){
				nbBasketButBresilien +=2;
				nbFiletsBasket +=2;
			}
		}else if (Global.bPanierBasketLateralGauche){
			nbPanierBasketPalissade +=2;
			nbFiletsBasket +=2;
		}

		if(Global.bPlatine){
			platine = "oui";
		}else{
			scellement = "oui";
		}

		// Builds the transport line from the town and postal code held by accueil.
		ville = accueil.ville+" - "+accueil.CodePostal;

		// Each of the four goal-side fill values is used as an index; the same value on several
		// sides adds several times to one slot.
		nbCadresCotesBut[Global.butDroiteRemplissageCoteDroite] ++;
		nbCadresCotesBut[Global.butDroiteRemplissageCoteGauche] ++;
		nbCadresCotesBut[Global.butGaucheRemplissageCoteDroite] ++;
		nbCadresCotesBut[Global.butGaucheRemplissageCoteGauche] ++;

		// Fill value 3 adds one gate counted in slot 2 for each side that has it.
		if(Global.butDroiteRemplissageCoteDroite == 3){
			nbPortail[2] +=1;
		}

		if(Global.butDroiteRemplissageCoteGauche == 3){
			nbPortail[2] +=1;
		}

		if(Global.butGaucheRemplissageCoteDroite == 3){
			nbPortail[2] +=1;
		}

		if(Global.butGaucheRemplissageCoteGauche == 3){
			nbPortail[2] +=1;
		}

		// Fill value 0 adds two 1m steel frames per side.
		if(Global.butDroiteRemplissageCoteDroite == 0){
			nbCadresAcier[0] += 2; //1M
		}
		if(Global.butDroiteRemplissageCoteGauche == 0){
			nbCadresAcier[0] += 2; //1M
		}
		if(Global.butGaucheRemplissageCoteDroite == 0){
			nbCadresAcier[0] += 2; //1M
		}
		if(Global.butGaucheRemplissageCoteGauche == 0){
			nbCadresAcier[0] += 2; //1M
		}

		// Material codes 0 to 3 follow the perso order used in parcoursGrilles: the bottom fill
		// adds four 1m50 frames per goal, the top fill two.
		switch(Global.butDroiteRemplissageBas){
		case 0:
			nbCadresAcier[1] +=4; //1m50 gcb / galva
			break;
		case 1:
			nbCadresBois[1] +=4; //1m50 bois pin classe 4
			break;
		case 2:
			nbCadresPlastique[1] +=4; //1m50 plastique
			break;
		case 3:
			nbCadresInox[1] +=4; //1m50 inox
			break;
		}

		switch(Global.butDroiteRemplissageHaut){
		case 0:
			nbCadresAcier[1] += 2; //1m50 gcb / galva
			break;
		case 1:
			nbCadresBois[1] += 2; //1m50 bois pin classe 4
			break;
		case 2:
			nbCadresPlastique[1] += 2; //1m50 plastique
			break;
		case 3:
			nbCadresInox[1] += 2; //1m50 inox
			break;
		}

		switch(Global.butGaucheRemplissageBas){
		case 0:
			nbCadresAcier[1] +=4; //1m50 gcb / galva
			break;
		case 1:
			nbCadresBois[1] +=4; //1m50 bois pin classe 4
			break;
		case 2:
			nbCadresPlastique[1] +=4; //1m50 plastique
			break;
		case 3:
			nbCadresInox[1] +=4; //1m50 inox
			break;
		}

		switch(Global.butGaucheRemplissageHaut){
		case 0:
			nbCadresAcier[1] += 2; //1m50 gcb / galva
			break;
		case 1:
			nbCadresBois[1] += 2; //1m50 bois pin classe 4
			break;
		case 2:
			nbCadresPlastique[1] += 2; //1m50 plastique
			break;
		case 3:
			nbCadresInox[1] += 2; //1m50 inox
			break;
		}

		// Each goal basket panel adds one panel and one net.
		if(Global.bPanierBasketDroite){
			nbFiletsBasket ++;
			nbPanierBasketBut ++;
		}
		if(Global.bPanierBasketGauche){
			nbFiletsBasket ++;
			nbPanierBasketBut ++;
		}
	}

	/// <summary>
	/// Sides whose pare-ballon height is 0 get no spacers and no net.
	/// </summary>
	void calculeEntretoises(){

		if(Global.hauteurPareBallonDefaut0 > 0){
			indicesEntretoisesPalissadeHaut.Sort();
			ajouteEntretoise(indicesEntretoisesPalissadeHaut);
			calculeSurfaceFilet(indicesEntretoisesPalissadeHaut, hauteurMinimumPalissadeHaut, Global.hauteurPareBallonDefaut0);
		}

		if(Global.hauteurPareBallonDefaut1 > 0){
			indicesEntretoisesPalissadeBas.Sort();
			ajouteEntretoise(indicesEntretoisesPalissadeBas);
			calculeSurfaceFilet(indicesEntretoisesPalissadeBas, hauteurMinimumPalissadeBas, Global.hauteurPareBallonDefaut1);
		}

		if(Global.hauteurPareBallonDefaut2 > 0){
			// With angleType 0, index 1 and the last index of tabBase are added so the fronton
			// ends count as span endpoints.
			if(Global.angleType == 0){
				indicesEntretoisesPalissadeGauche.Add(1);
				indicesEntretoisesPalissadeGauche.Add(frontonGauche.tabBase.Length -1);
			}
			// Sorting is needed because indices arrive in component order and ajouteEntretoise
			// pairs neighbours.
			indicesEntretoisesPalissadeGauche.Sort();
			ajouteEntretoise(indicesEntretoisesPalissadeGauche);
			calculeSurfaceFilet(indicesEntretoisesPalissadeGauche, hauteurMinimumFrontonGauche, Global.hauteurPareBallonDefaut2);
		}

		if(Global.hauteurPareBallonDefaut3 > 0){
			if(Global.angleType == 0){
				indicesEntretoisesPalissadeDroite.Add(1);
				indicesEntretoisesPalissadeDroite.Add(frontonDroite.tabBase.Length -1);
			}
			indicesEntretoisesPalissadeDroite.Sort();
			ajouteEntretoise(indicesEntretoisesPalissadeDroite);
			calculeSurfaceFilet(indicesEntretoisesPalissadeDroite, hauteurMinimumFrontonDroite, Global.hauteurPareBallonDefaut3);
		}

	}

	/// <summary>
	/// Pairs each index with the previous one; indices are treated as quarter metres, so a gap is
	/// divided by 4 to get metres.
	/// </summary>
	void ajouteEntretoise(List<int> ligne){
		// With fewer than two indices there is no span and nothing is counted.
		if(ligne.Count > 1){
			for(int i=1; i < ligne.Count; i++){
				float taille = (ligne[i]-ligne[i-1])/4f;

				if(taille > 6){
					erreurEntretoise = true;
				}else{
					// Example: indices 4 and 12 give 8 / 4 = 2.0, so 200 and slot 2; gaps under 1
					// m or not a multiple of 0.5 m, such as 1.25 m (125), match no case and are
					// not counted.
					switch((int)(taille*100)){
					case 100 :
						nbEntretoises[0]++;
						break;
					case 150 :
						nbEntretoises[1]++;
						break;
					case 200 :
						nbEntretoises[2]++;
						break;
					case 250 :
						nbEntretoises[3]++;
						break;
					case 300 :
						nbEntretoises[4]++;
						break;
					case 350 :
						nbEntretoises[5]++;
						break;
					case 400 :
						nbEntretoises[6]++;
						break;
					case 450 :
						nbEntretoises[7]++;
						break;
					case 500 :
						nbEntretoises[8]++;
						break;
					case 550 :
						nbEntretoises[9]++;
						break;
					case 600 :
						nbEntretoises[10]++;
						break;
					}
				}
			}
		}

	}

	/// <summary>
	/// Net for one side covers the span from the first to the last pare-ballon index, above the
	/// lowest frame of that side.
	/// </summary>
	void calculeSurfaceFilet(List<int> ligne, int hauteurMinimum, int hauteurPB){
		if(ligne.Count > 1 && hauteurPB > 0){
			int hauteurFilet = hauteurPB - hauteurMinimum;
			if(hauteurFilet > 0){
				Debug.Log("HAUTEUR MINIMUM " + hauteurMinimum);
				// Example: indices 0 and 24, height 5 and minimum 3 give 6 m by 2 m, so 12 m² of
				// 140 mesh.
				float longueurFilet = (ligne[ligne.Count -1]-ligne[0])/4f;
				// A minimum above 2 selects 140 mesh, otherwise 45 mesh; with no niveau 1 frame
				// the minimum stays at 3.
				if(hauteurMinimum > 2){
					surfaceFilet140 += longueurFilet * hauteurFilet;
				}else{
					surfaceFilet45 += longueurFilet * hauteurFilet;
				}
			}
		}
	}

	/// <summary>
	/// Corner net is a fixed 1.5 m wide strip times the height gap; each call also adds one 1m50
	/// spacer when spacers are shown.
	/// </summary>
	void ajoutSurfaceFiletAngle45(bool bFilet140, int deltaHauteurPBGrille){
		if(bFilet140){
			surfaceFilet140 += 1.5f * deltaHauteurPBGrille;
		}else{
			surfaceFilet45 += 1.5f * deltaHauteurPBGrille;
		}

		if(Global.bEntretoiseVisible){
			nbEntretoises[1] ++;
		}
	}

	void ecrireFichier(){

		// Name built from postal code, international prefix, phone and the current date and time
		// to the second.
		fileName = string.Format("{0}-+{1}{2}--{3}--a--{4}h{5}mn{6}s.csv",accueil.CodePostal,accueil.international,accueil.telephone,
		                         System.DateTime.Now.ToString("dd-MM-yyyy"),System.DateTime.Now.ToString("HH"),System.DateTime.Now.ToString("mm"), System.DateTime.Now.ToString("ss"));
		string fic = filePath+fileName;

		// If a file with the same name exists, nothing is written and the confirmation panel stays
		// hidden.
		if(File.Exists(fic)){
			Debug.Log(fic + " existe déjà.");
		}else{
			sr = new StreamWriter(fic);
			
			redigerFichier();
			
			// The writer is closed before the confirmation panel appears, so the file is complete
			// once the user sees it.
			sr.Close();
			ContainerAlerte.alpha = 1f;
			ContainerAlerte.interactable = true;
			ContainerAlerte.blocksRaycasts = true;
			panelDEVISCREE.SetActive(true);
		}
	}

	/// <summary>
	/// Writes header lines, then one line per reference in the form
	/// category;ref;complement;label;quantity; sr must already be open.
	/// </summary>
	void redigerFichier(){

		sr.WriteLine ("Références PMI pour multisports à {0} - ({1})", accueil.ville, accueil.CodePostal);

		// Reads the values shown in the named UI Text objects as displayed, without parsing.
		string valLong = GameObject.Find("ValueLongueur").GetComponent<UnityEngine.UI.Text>().text;
		string valLarg = GameObject.Find("ValueLargeur").GetComponent<UnityEngine.UI.Text>().text;
		string valLongPF = GameObject.Find("ValueLongueurPF").GetComponent<UnityEngine.UI.Text>().text;
		string valLargPF = GameObject.Find("ValueLargeurPF").GetComponent<UnityEngine.UI.Text>().text;
		
		sr.WriteLine("Dimensions");
		sr.WriteLine(";Longueur multisport;;; {0}",valLong);
		sr.WriteLine(";Largeur multisport;;; {0}",valLarg);
		sr.WriteLine(";Longueur plate-forme;;; {0}",valLongPF);
		sr.WriteLine(";Largeur plate-forme;;; {0}",valLargPF);

		sr.WriteLine("Piste");
		sr.WriteLine(";Nombre couloirs;;; {0}",scriptPiste.nbCouloirs);
		// Lane width is written only when there is at least one lane.
		if(scriptPiste.nbCouloirs > 0){
			sr.WriteLine(";Largeur couloirs;;; {0}",scriptPiste.largeurCouloirs);
		}

		sr.WriteLine("Coloris");
		// Colour indices from scriptCouleurs select names from Global arrays and must be within
		// their bounds.
		sr.WriteLine(";Couleur terrain;;; {0}",Global.sCouleursTerrain[scriptCouleurs.indiceCouleurTerrain]);
		sr.WriteLine(";Couleur raquette;;; {0}",Global.sCouleursRaquette[scriptCouleurs.indiceCouleurRaquette]);
		sr.WriteLine(";Couleur poteaux;;; {0}",Global.tabNomCouleur[scriptCouleurs.indiceCouleurPoteaux]);
		sr.WriteLine(";Couleur acier;;; {0}",Global.tabNomCouleur[scriptCouleurs.indiceCouleurGrilles]);
		sr.WriteLine(";Couleur plastique;;; {0}",Global.sCouleursPlastique[scriptCouleurs.indiceCouleurPlastique]);
		sr.WriteLine(";Couleur bois;;; {0}",Global.sCouleursBois[scriptCouleurs.indiceCouleurBois]);

		sr.WriteLine("---------------------------");
		sr.WriteLine("---------------------------");
		sr.WriteLine("---------------------------");

		// Arrays are reference types, so tabPoteaux is nbPoteaux itself and the subtractions below
		// change the stored counts; razVar gives a fresh array for the next quote.
		int[] tabPoteaux = nbPoteaux;

		// Example: both default frame heights at 1 and two 2m Brazilian goals remove 4 posts from
		// the 1m count; with just one side at height 1 only 2 are removed.
		if(Global.hauteurCadresDefaut0 +Global.hauteurCadresDefaut1 ==2){
			tabPoteaux[0] -= 2*nbButsBresilien[0];
			tabPoteaux[0] -= 2*nbButsBresilien[1];
			tabPoteaux[0] -= 2*nbButsBresilien[2];
		}else if(Global.hauteurCadresDefaut0 ==1 && Global.hauteurCadresDefaut1 >1 || Global.hauteurCadresDefaut0 > 1 && Global.hauteurCadresDefaut1 ==1){
			tabPoteaux[0] -= nbButsBresilien[0];
			tabPoteaux[0] -= nbButsBresilien[1];
			tabPoteaux[0] -= nbButsBresilien[2];
		}
		// Gates from the lower slots replace 1m posts: one per 1m or 3m gate, two per 2m gate.
		tabPoteaux[0] -= nbPortail[0];
		tabPoteaux[0] -= 2*nbPortail[2];
		tabPoteaux[0] -= nbPortail[4];

		// Each PMR passage on a palissade of height 1 removes two 1m posts.
		if(Global.hauteurCadresDefaut0 == 1 && nbPMRPalissadeHaut > 0){
			tabPoteaux[0] -= 2*nbPMRPalissadeHaut;
		}
		if(Global.hauteurCadresDefaut1 == 1 && nbPMRPalissadeBas > 0){
			tabPoteaux[0] -= 2*nbPMRPalissadeBas;
		}
		
		// On palissades of height 2, the upper gate variants remove 2m posts: one per 1m or 3m
		// gate, two per 2m gate.
		if(Global.hauteurCadresDefaut0 == 2 && nbPortailPalissadeHaut[1] > 0){
			tabPoteaux[1] -= nbPortailPalissadeHaut[1];
		}
		if(Global.hauteurCadresDefaut1 == 2 && nbPortailPalissadeBas[1] > 0){
			tabPoteaux[1] -= nbPortailPalissadeBas[1];
		}
		if(Global.hauteurCadresDefaut0 == 2 && nbPortailPalissadeHaut[3] > 0){
			tabPoteaux[1] -= 2*nbPortailPalissadeHaut[3];
		}
		if(Global.hauteurCadresDefaut1 == 2 && nbPortailPalissadeBas[3] > 0){
			tabPoteaux[1] -= 2*nbPortailPalissadeBas[3];
		}
		if(Global.hauteurCadresDefaut0 == 2 && nbPortailPalissadeHaut[5] > 0){
			tabPoteaux[1] -= nbPortailPalissadeHaut[5];
		}
		if(Global.hauteurCadresDefaut1 == 2 && nbPortailPalissadeBas[5] > 0){
			tabPoteaux[1] -= nbPortailPalissadeBas[5];
		}
		// Each gate in slot 6 removes one 3m post.
		tabPoteaux[2] -= nbPortail[6];

		sr.WriteLine("Catégorie; Ref;Complément;Désignation;Qté");

		sr.WriteLine("Poteaux simples");
		sr.WriteLine(";95720;;1m; {0}", tabPoteaux[0]);
		sr.WriteLine(";95721;;2m; {0}", tabPoteaux[1]);
		sr.WriteLine(";95722;;3m; {0}", tabPoteaux[2]);
		sr.WriteLine(";95723;;4m; {0}", nbPoteaux[3]);
		sr.WriteLine(";95724;;5m; {0}", nbPoteaux[4]);
		sr.WriteLine(";95725;;6m; {0}", nbPoteaux[5]);

		sr.WriteLine("Poteaux doubles");
		sr.WriteLine(";95726;;2m; {0}",nbPoteauxDoubles[0]);
		sr.WriteLine(";95727;;3m; {0}",nbPoteauxDoubles[1]);
		sr.WriteLine(";95728;;4m; {0}",nbPoteauxDoubles[2]);
		sr.WriteLine(";95729;;5m; {0}",nbPoteauxDoubles[3]);
		sr.WriteLine(";95730;;6m; {0}",nbPoteauxDoubles[4]);

		sr.WriteLine("Accessoires pour pare-ballons");
		sr.WriteLine(";95763;;Jambe de force; {0}",nbJambesForce);

		sr.WriteLine("Filet de protection (m²)");
		sr.WriteLine(";95600;;Maille 140; {0}", surfaceFilet140);
		sr.WriteLine(";95601;;Maille 45; {0}", surfaceFilet45);

		sr.WriteLine("Entretoise");
		// The spacer lines appear only when spacers are shown; otherwise a single notice line
		// replaces them.
		if(!Global.bEntretoiseVisible){
			sr.WriteLine(";;;;OPTION ENTRETOISE NON RETENUE");
		}else{
			if(erreurEntretoise){
				sr.WriteLine("UNE DISTANCE ENTRE POTEAUX PARE-BALLON EST SUPERIEURE A 6M. ELLE NE SERA PAS RAPPORTEE DANS CE COMPTE-RENDU;;;;");
			}
			sr.WriteLine(";95764;;1m; {0}", nbEntretoises[0]);
			sr.WriteLine(";95765;;1m50; {0}", nbEntretoises[1]);
			sr.WriteLine(";95766;;2m; {0}", nbEntretoises[2]);
			sr.WriteLine(";95767;;2m50; {0}", nbEntretoises[3]);
			sr.WriteLine(";95768;;3m; {0}", nbEntretoises[4]);
			sr.WriteLine(";95769;;3m50; {0}", nbEntretoises[5]);
			sr.WriteLine(";95770;;4m; {0}", nbEntretoises[6]);
			sr.WriteLine(";95771;;4m50; {0}", nbEntretoises[7]);
			sr.WriteLine(";95772;;5m; {0}", nbEntretoises[8]);
			sr.WriteLine(";95773;;5m50; {0}", nbEntretoises[9]);
			sr.WriteLine(";95774;;6m; {0}", nbEntretoises[10]);
		}

		// Steel frames go to powder coated by default; colour index 9 moves every steel count to
		// bare galvanised instead.
		int [] cadresGalvaBrut = new int[3];
		int [] cadresGalvaPoudre = nbCadresAcier;

		if(scriptCouleurs.indiceCouleurGrilles == 9){ //gcb
			cadresGalvaBrut = nbCadresAcier;
			cadresGalvaPoudre = new int[3];
		}
		sr.WriteLine("Cadres acier barreaudés galva brut");
		sr.WriteLine(";95740;;1m; {0}", cadresGalvaBrut[0]);
		sr.WriteLine(";95741;;1m50; {0}", cadresGalvaBrut[1]);
		sr.WriteLine(";95742;;2m; {0}", cadresGalvaBrut[2]);
		
		sr.WriteLine("Cadres acier barreaudés galva poudre");
		sr.WriteLine(";95740;GP;1m; {0}", cadresGalvaPoudre[0]);
		sr.WriteLine(";95741;GP;1m50; {0}", cadresGalvaPoudre[1]);
		sr.WriteLine(";95742;GP;2m; {0}", cadresGalvaPoudre[2]);

		int [] cadresBoisPin = nbCadresBois;
		int [] cadresBoisExotique = new int[3];

		// Wood colour index 1 moves every wood count from pine to exotic wood.
		if(scriptCouleurs.indiceCouleurBois == 1){
			cadresBoisExotique = nbCadresBois;
			cadresBoisPin = new int[3];
		}
		sr.WriteLine("Cadres acier/bois pin classe IV");
		sr.WriteLine(";95750;PIN;1m; {0}", cadresBoisPin[0]);
		sr.WriteLine(";95751;PIN;1m50; {0}", cadresBoisPin[1]);
		sr.WriteLine(";95752;PIN;2m; {0}", cadresBoisPin[2]);

		sr.WriteLine("Cadres acier/bois exotique");
		sr.WriteLine(";95750;;1m; {0}", cadresBoisExotique[0]);
		sr.WriteLine(";95751;;1m50; {0}", cadresBoisExotique[1]);
		sr.WriteLine(";95752;;2m; {0}", cadresBoisExotique[2]);

		sr.WriteLine("Cadres acier/plastique recyclé");
		sr.WriteLine(";95754;;1m; {0}", nbCadresPlastique[0]);
		sr.WriteLine(";95755;;1m50; {0}", nbCadresPlastique[1]);
		sr.WriteLine(";95756;;2m; {0}", nbCadresPlastique[2]);

		sr.WriteLine("Cadres inox");
		sr.WriteLine(";95740;I;1m; {0}", nbCadresInox[0]);
		sr.WriteLine(";95741;I;1m50; {0}", nbCadresInox[1]);
		sr.WriteLine(";95742;I;2m; {0}", nbCadresInox[2]);

		sr.WriteLine("Cadres spécifiques");
		sr.WriteLine(";95743;;Courbe; {0}", nbCadresRond);
		sr.WriteLine(";95745;;Coté semi ouvert pour but; {0}", nbCadresCotesBut[1]);

		// Volley posts and net are written as 1 when volley is enabled, 0 otherwise.
		int volley = 0;
		if(Global.bVolley){
			volley=1;
		}
		sr.WriteLine("Poteaux Volley");
		sr.WriteLine(";95620;;; {0}", volley);
		sr.WriteLine(";9.010207M;;1 filet de volleyball; {0}", volley);

		sr.WriteLine("Portillon");
		sr.WriteLine(";95672;Hauteur 1m;1m - 1 vantail; {0}", nbPortail[0]);
		sr.WriteLine(";95673;Hauteur 2m;1m - 1 vantail; {0}", nbPortail[1]);
		sr.WriteLine(";95674;Hauteur 1m;2m - 1 vantail; {0}", nbPortail[2]);
		sr.WriteLine(";95675;Hauteur 2m;2m - 2 vantaux; {0}", nbPortail[3]);
		sr.WriteLine(";95676;Hauteur 1m;3m - 2 vantaux; {0}", nbPortail[4]);
		sr.WriteLine(";9567X;Hauteur 2m;3m - 2 vantaux; {0}", nbPortail[5]);
		sr.WriteLine(";9567Y;Hauteur 3m;3m - 2 vantaux; {0}", nbPortail[6]);

		sr.WriteLine("But multisports tout acier");
		// The basketball net line for goal structures is written with a fixed quantity of 2.
		sr.WriteLine(";9.3641.01;;1 filet de basket; {0}", 2);
		sr.WriteLine(";95520;S;Structure de but ouvert; {0}", nbStructureButs);

		sr.WriteLine("Assis debout");
		sr.WriteLine(";95631;;Cintré; {0}", nbAssisDebout);

		sr.WriteLine("Poubelle");
		sr.WriteLine(";95640;;; {0}", nbPoubelle);

		sr.WriteLine("Option filet renforcé");

		sr.WriteLine("Appui Vélo");
		sr.WriteLine(";76200;;; {0}", nbAppuiVelo);

		sr.WriteLine("Rack Vélo");
		sr.WriteLine(";95650;;; {0}", nbRackVelo);

		// Slot 4 of nbCadresCotesBut holds goal sides filled with value 4.
		sr.WriteLine("Passage handicapé coté but");
		sr.WriteLine(";95679;;; {0}", nbCadresCotesBut[4]);

		sr.WriteLine("Basket double jeu");
		sr.WriteLine(";95680;;; {0}", nbPanierBasketBut);
		sr.WriteLine(";9.3641.01;;1 filet; {0}", nbPanierBasketBut);

		sr.WriteLine("But basket cintré");
		sr.WriteLine(";95681.1;;But basket intégré à la palissade; {0}", nbPanierBasketPalissade);
		sr.WriteLine(";95682;;But basket intégré derrière le but brésilien; {0}", nbBasketButBresilien);
		// Nets for lateral baskets equal the sum of both lateral basket counts.
		sr.WriteLine(";9.3641.01;;1 filet; {0}", nbBasketButBresilien + nbPanierBasketPalissade);

		sr.WriteLine("But Brésilien");
		sr.WriteLine(";95610;;2m; {0}", nbButsBresilien[1]);
		sr.WriteLine(";95611;;1m Circulaire; {0}", nbButsBresilien[0]);
		sr.WriteLine(";95612;;1m Compact; {0}", nbButsBresilien[2]);

		sr.WriteLine("Passage sélectif (PMR palissades)");
		sr.WriteLine(";95671;;; {0}", nbPMR);

		sr.WriteLine("Panneau information");
		sr.WriteLine(";95693;;; {0}", nbPanneauInfo);

		sr.WriteLine("Kit montage");
		// The two mounting kit lines receive the "oui"/"non" strings set in parcoursGlobales.
		sr.WriteLine(";95980;;Platine; {0}", platine);
		sr.WriteLine(";95981;;Scellement direct; {0}", scellement);

		sr.WriteLine("Transport");
		sr.WriteLine(";00114;;; {0}", ville);
	}

	/// <summary>
	/// Only admin users get the count and file; others see the alert panel and no file is written.
	/// </summary>
	public void demandeDevis(){
		if(Global.bAdmin){
			DecomptePalissades();
		}else{
			ContainerAlerte.interactable = true;
			ContainerAlerte.blocksRaycasts = true;
			ContainerAlerte.alpha = 1f;
			panelAlerte.SetActive(true);
		}
	}
}
