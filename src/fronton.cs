using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class fronton : MonoBehaviour {

	/// <summary>
	/// Copied from piste only when the component is created. majLigne copies both values again
	/// before each build, and majLignesTerrain reads these copies.
	/// </summary>
	public int longueurTerrain = piste.longueurTerrain; // longueur terrain
	public int largeurTerrain=piste.largeurTerrain; // largeur terrain
	
	/// <summary>
	/// Cell plan that creerTableaux resizes to nbCases+1. Index 0 is never used: odd cells hold
	/// "poteau1", even cells "intervalle", and case50 holds "but".
	/// </summary>
	public string[] tabBase = new string[10];
	/// <summary>
	/// Build plan read by construireLigne. Each entry is both a prefab path under "objets/" and a
	/// key of Global.tailleObjets. A run of equal names becomes one object.
	/// </summary>
	public string[] tabConstruction = new string[10];
	private int largeur=0;
	/// <summary>
	/// Usable width, rounded down to a multiple of 50 and then to a multiple of 100 by the parity
	/// step in majLigne. It also caps posObjets in construireLigne.
	/// </summary>
	private int largeurArrondie=0;
	/// <summary>
	/// Once majLigne ends this equals 4*(largeurArrondie/100)+1, so it is always odd.
	/// </summary>
	private int nbCases=0;
	/// <summary>
	/// Either 2 or 3. Start sets 3 when the object's name contains "Droite". Built panels and posts
	/// copy it into palissadeFronton.
	/// </summary>
	private int ligneActu=2;
	/// <summary>
	/// Middle cell index and centre of the goal. getFirstLastGrille and getFirstLastPoteau also
	/// start their search from it.
	/// </summary>
	public int case50=0;
	private int deltaButsBresilien=0;
	
	public GameObject palissadeRef; // la palissade centrale sert de référence position par rapport à centre terrain
	public GameObject palissadeRefBas; // la palissade du bas sert de référence
	/// <summary>
	/// Running length of the built row, as tailleObjets values divided by 100. Posts add no length.
	/// majInfos, creerTerrain, majLignesTerrain and creerBlocsCapteurs read it after a build.
	/// </summary>
	public float posObjets=0f;
	/// <summary>
	/// Set by construireLigne. majLignesTerrain walks its children, so a successful build of this
	/// line must come first.
	/// </summary>
	public GameObject butFronton = null;
	public GameObject frontonGauche;
	public GameObject frontonDroite;
	public GameObject cercleCentreTerrain;
	public GameObject Terrain0;
	public majUIcouleurs scriptCouleurs;
	public GameObject ConteneurCapteursPoubelle;
	public GameObject ConteneurCapteursVelo;
	public string[] tabAccessoiresPoubelle = new string[10];
	public string[] tabAccessoiresVelo = new string[10];
	/// <summary>
	/// Both panel references are filled by construireLigne. The corner branches read these fields
	/// on the palissade components, not on this one.
	/// </summary>
	public grille premiereGrille; // première grille
	public grille derniereGrille; // dernière grille
	public GameObject FiletVolley;


	// Use this for initialization
	void Start () {
		// ligneActu is otherwise 2. Its value feeds the text of the toggle names and the x offsets
		// of accessories.
		if( gameObject.name.Contains("Droite") == true ) {
			ligneActu=3;
		}
	}
	
	public int getLigneActu(){
		return ligneActu;
	}

	/// <summary>
	/// Rebuilds the whole line from piste's current size. Trace for a width of 2000 with no
	/// corners: 1990, then 1950, then 79 cells, trimmed to 77 cells and 1900, which gives case50 =
	/// 39.
	/// </summary>
	public void majLigne(){
		RazLigne();

		longueurTerrain = piste.longueurTerrain; // longueur terrain
		largeurTerrain=piste.largeurTerrain; // largeur terrain

		largeur = largeurTerrain;

		// gestion des angles
		if( Global.angleType > 0 ) {
			string refObjet="grilleAngleDroit";
			if( Global.angleType == 1 ){
				refObjet="grilleAngleRond";
			}
			int tailleAngle = int.Parse(Global.tailleObjets[refObjet].ToString());
			// Every corner panel wider than 100 shortens the straight run at both ends by the
			// extra width. For example, a corner size of 150 removes 100.
			largeur -= 2*(tailleAngle-100);
		}

		largeur-=10; // 0.05 de marge de chaque côté

		// arrondir le résultat de la division entière
		if( largeur/100f - Mathf.Floor(largeur/100f) < 0.5f ) {
			largeurArrondie = Mathf.FloorToInt(Mathf.Floor(largeur/100f)*100f);
		}
		else {
			largeurArrondie = Mathf.FloorToInt((Mathf.Floor(largeur/100f)+0.5f)*100f);
		}

		// 1 case pour 0,5m + 1 final
		nbCases = ((largeurArrondie*4)/100)+1;

		// si nb cases / 2 est pair, forcer nbCases --
		if( Mathf.Floor(nbCases/2f)%2 != 0){
			// Here largeurArrondie/50 is odd. Removing two cells and 50 makes it a multiple of
			// 100. For example, 1950 gives 79 cells and Floor(39.5) = 39, which is odd, so the
			// result is 77 cells and 1900.
			nbCases-=2;

			// et largeur terrain --
			largeurArrondie-=50;
		}

		// After the parity step nbCases = 4m+1 with m = largeurArrondie/100, so this value is
		// 2m+1: odd and exactly the middle cell. With 77 cells it is 39, the first test fails and
		// the second keeps 39.
		int pValCase50 = (nbCases+1)/2;

		// la case centrale doit être toujours une case 50
		if(pValCase50%2 == 0 ) {
			case50 = pValCase50-1;
		}
		else if( (pValCase50 -Mathf.Ceil(pValCase50)) == 0 ){ // pas besoin de - 1
			case50=pValCase50;
		}		       
		else {
			case50=pValCase50-2;
		}

		creerTableaux();
	}

	/// <summary>
	/// Also the failure path of CreerGrille and construireLigne. Children are destroyed at the end
	/// of the frame, and the arrays keep their length but hold only nulls afterwards.
	/// </summary>
	private void RazLigne() {
		deltaButsBresilien=0;

		foreach (Transform child in gameObject.transform) {
			Destroy(child.gameObject);
		}

		Array.Clear(tabBase, 0,tabBase.Length);
		Array.Clear(tabConstruction,0,tabConstruction.Length);
		Array.Clear(tabAccessoiresPoubelle,0,tabAccessoiresPoubelle.Length);
		Array.Clear(tabAccessoiresVelo,0,tabAccessoiresPoubelle.Length);

		butFronton=null;
		
		gameObject.transform.position = new Vector3(0f, 0f, 0f);
		gameObject.transform.Rotate(new Vector3(0f, 0f, 0f));
	}

	/// <summary>
	/// Array.Resize keeps the nulls left by RazLigne. tabConstruction stays empty apart from what
	/// setButs, setCasesAngles and the gap filling write.
	/// </summary>
	private void creerTableaux() {

		// redimentionner tableaux
		Array.Resize(ref tabBase, nbCases+1);
		Array.Resize(ref tabConstruction, nbCases+1);
		Array.Resize(ref tabAccessoiresPoubelle, nbCases+1);
		Array.Resize(ref tabAccessoiresVelo, nbCases+1);

		// initialiser tableau des intervalles et des buts
		for(int i=1; i < tabBase.Length;i++) {
			if( i%2 == 0 ) {
				tabBase[i]="intervalle";
			}
			else {
				tabBase[i]="poteau1";
			}
		}

		setButs();
		setCasesAngles();
	}

	private void setButs() {
		// définit l'emplacement des buts en fonction de la taille de la piste
		tabBase[case50]="but";
		tabConstruction[case50]=tabBase[case50];
			
		setCasesButs();
	}

	private void setCasesButs() {
			// Goal cells run from case50-5 to case50+5, with goal posts at case50-6 and case50+6,
			// both odd like case50. With case50 = 39 this gives cells 34..44 and posts 33 and 45.
			// This needs case50 ≥ 7 and case50+6 inside the array, otherwise the writes throw.
			int b1=case50-5; // pour la longueur des buts 6m au lieu de 5
			int b2=case50+6;
			for(int i=b1;i<b2;i++) {
				tabConstruction[i]=tabBase[case50];
			}
			
			// poteaux des buts
			tabConstruction[b1-1]="poteauBut";
			tabConstruction[b2]="poteauBut";
	}

	private void setCasesAngles() {
		
		// verifier que angleType pas > 3
		if( Global.angleType > 3 ) {
			// A value of 3 passes this check but matches no case below, so no end posts get
			// written.
			Global.angleType=0;
		}

		switch (Global.angleType) {
		case 0 :
			// Without corners the straight run ends on posts at index 1 and at the last index.
			tabConstruction[1]="poteau1";
			for( int i=2; i < 6; i++) {
				if( tabConstruction[i] != null && tabConstruction[i].Contains("Angle") == true ) {
					tabConstruction[i]=null;
				}
			}
			
			tabConstruction[tabConstruction.Length - 1]="poteau1";
			for( int i=tabConstruction.Length - 5; i < tabConstruction.Length-2; i++) {
				if( tabConstruction[i] != null && tabConstruction[i].Contains("Angle")==true ) {
					tabConstruction[i]=null;
				}
			}
			
			break;
		case 1 :
			string grilleAngle = "grilleAngleRond";
			
			// Corner panels fill cells 1..4 and the last four cells. The posts at 5 and Length-5
			// become the outer posts of the straight run.
			for(int i=1;i<5;i++) {
				tabConstruction[i]=grilleAngle;
			}
			
			tabConstruction[5]="poteau1";
			
			for(int i=tabConstruction.Length-4;i<tabConstruction.Length;i++) {
				tabConstruction[i]=grilleAngle;
			}
			
			tabConstruction[tabConstruction.Length-5]="poteau1";
			
			break;
		case 2 :
			for(int i=1;i<5;i++) {
				tabConstruction[i]="grilleAngleDroit";
			}
			
			tabConstruction[5]="poteau1";
			
			for(int i=tabConstruction.Length-4;i<tabConstruction.Length;i++) {
				tabConstruction[i]="grilleAngleDroit";
			}
			
			tabConstruction[tabConstruction.Length-5]="poteau1";
			break;
		}
		
		// remplissage réel
		remplirIntervalles();
	}

	/// <summary>
	/// Splits each side into panels, starting from the goal posts. With no corners and 77 cells the
	/// posts are [1,33,45,77]. The left side fills from 33 down to 1, and the right side from 45 up
	/// to 77.
	/// </summary>
	private void remplirIntervalles () {
		
		ArrayList tabPoteauxInter = new ArrayList();
		ArrayList tabPoteauxInterInv = new ArrayList();
		int[] tabIndicePoteauxBut = new int[2];

		// lister les index des poteaux et des intervalles
		int idxPoteauBut=0;
		for( int idx=1; idx<tabConstruction.Length;idx++) {
			if( tabConstruction[idx] == "poteau1" || tabConstruction[idx] == "poteauBut" ) {
				tabPoteauxInter.Add(idx);
				tabPoteauxInterInv.Add(idx);

				if( tabConstruction[idx] == "poteauBut" ) {
					// Stores the list position of each goal post, not its cell index. In the
					// example these are 1 and 2.
					tabIndicePoteauxBut[idxPoteauBut] = tabPoteauxInter.Count-1;
					idxPoteauBut++;
				}
			}
		}


		// Zero means no goal post was found, or it is first in the list. The build then stops
		// before construireLigne.
		if( tabIndicePoteauxBut[0] != 0 ) {
			// remplissage de droite à gauche à partir du premier poteau de but
			tabPoteauxInterInv.Reverse();
			// The reversed list holds the same cell indices, so the goal post's position is looked
			// up again. [77,45,33,1] puts 33 at 2, and starting there leaves the goal span and the
			// right side alone.
			int indicePoteauInv = tabPoteauxInterInv.IndexOf(tabPoteauxInter[tabIndicePoteauxBut[0]]);
			remplirFronton(tabPoteauxInterInv, indicePoteauInv, 0);
		}
		else {
			return; // erreur de création : armoire vidée
		}

		if( tabIndicePoteauxBut[1] != 0 ) {
			// remplissage de gauche à droite
			remplirFronton(tabPoteauxInter, tabIndicePoteauxBut[1], 1);
		}
		else {
			return;
		}

		// construction réelle, sauf si un intervalle trop petit a vidé l'armoire (CreerGrille)
		if( tabConstruction[case50] != null ) {
			construireLigne();
		}
	}

	/// <summary>
	/// The loop bound is read on every pass. Posts that CreerGrille inserts just after the current
	/// one are visited next, so a long gap is cut up until the last post of the list.
	/// </summary>
	private void remplirFronton(ArrayList tabPoteauxInter, int indicePoteau, int poteauButRef){

		if( poteauButRef == 0 ) {
			for(int idxTab=indicePoteau; idxTab < tabPoteauxInter.Count-1; idxTab++) {
				CreerGrille(tabPoteauxInter, idxTab, 0);
			}
		} 
		else {
			for(int idxTab=indicePoteau; idxTab < tabPoteauxInter.Count-1; idxTab++) {
				CreerGrille(tabPoteauxInter, idxTab, 1);
			}
		} 
	}

	/// <summary>
	/// In both directions b is the higher post index and a the lower. A gap is skipped when the
	/// cell just below b is already set, as the goal cells are.
	/// </summary>
	private void CreerGrille(ArrayList tabPoteauxInter, int indiceTableau, int sens) {
		int b,a,crea;

		if( sens == 0 ) {
			b = (int) tabPoteauxInter [indiceTableau ];
			a = (int) tabPoteauxInter [indiceTableau + 1];
			crea = b-1;
		}
		else {
			a = (int) tabPoteauxInter [indiceTableau ];
			b = (int) tabPoteauxInter [indiceTableau + 1];
			crea = b-1;
		}

		// si la case de construction est libre, remplir
		if( tabConstruction [crea] == null || tabConstruction [crea] == string.Empty ) {
			// All posts, including inserted ones, sit on odd cells, so gaps are even. Gaps of 6,
			// 10 and 12 share one case, as do gaps of 8, 14 and 16.
			switch (b - a) {
			case 0: // on ne fait rien
				break;
			case 2: // grille trop petite => recreer une armoire
				// The whole line is cleared here. The CreerGrille calls still left in both loops
				// keep running on the cleared array, but construireLigne is skipped.
				RazLigne ();
				return; // erreur de création : armoire vidée
			// Three cells next to the starting post. The direction of the fill follows sens.
			case 4: // grille de 1m
				if( sens == 1 ) {
					for( int i = a + 1; i < a + 4; i++ ) {
						tabConstruction[i] = "grille1m";
					}
				}
				else {
					for( int i = b - 1; i > b - 4; i-- ) {
						tabConstruction[i] = "grille1m";
					}
				}
				break;
			case 6:
			case 10:
			case 12:
				// Gaps of 10 and 12 get a post 6 cells from the start, leaving 4 or 6 cells for
				// the next pass. For sens 1, a=45 and b=55: a post goes at 51, cells 46..50 get
				// grille1m55, and the pass from 51 to 55 gets grille1m.
				if( b - a > 6 ) {
					// ajouter un poteau intermédiaire et le cas échéant le finaliser
					if( sens == 1 ) {
						tabPoteauxInter.Insert( indiceTableau + 1, a+6);
						// A cell already holding a goal post keeps that name, but it is still
						// added to the list.
						if(tabConstruction[a+6] != "poteauBut"){
							tabConstruction[a+6]="poteau1";
						}
					}
					else {
						tabPoteauxInter.Insert( indiceTableau + 1, b-6);
						if(tabConstruction[b-6] != "poteauBut"){
							tabConstruction[b-6]="poteau1";
						}
					}
				}
				
				// remplsir grille de 1m50
				if( sens == 1 ) {
					for( int i = a + 1; i < a + 6; i++ ) {
						tabConstruction[i] = "grille1m55";
					}
				}
				else {
					for( int i = b - 1; i > b - 6; i-- ) {
						tabConstruction[i] = "grille1m55";
					}
				}
				break;
				
			case 8:
			case 14:
			case 16:
				// Gaps of 14 and 16 get a post 8 cells from the start, leaving 6 or 8 cells.
				if( b - a > 8 ) {
					// ajouter un poteau intermédiaire et le cas échéant le finaliser
					if( sens == 1 ) {
						tabPoteauxInter.Insert( indiceTableau + 1, a+8);
						if(tabConstruction[a+8] != "poteauBut"){
							tabConstruction[a+8]="poteau1";
						}
					}
					else {
						tabPoteauxInter.Insert( indiceTableau + 1, b-8);
						if(tabConstruction[b-8] != "poteauBut"){
							tabConstruction[b-8]="poteau1";
						}
					}
				}
				
				// remplsir grille de 2m
				if( sens == 1 ) {
					for( int i = a + 1; i < a + 8; i++ ) {
						tabConstruction[i] = "grille2m";
					}
				}
				else {
					for( int i = b - 1; i > b - 8; i-- ) {
						tabConstruction[i] = "grille2m";
					}
				}
				break;
				
			// Gaps of 18 or more lose 8 cells per pass. For example, sens 0 from 33 down to 1 (gap
			// 32) inserts 25, 17 and 9, then fills 9 to 1 as a plain gap of 8, giving four
			// grille2m runs.
			default:
				// ajouter un poteau intermédiaire et le cas échéant le finaliser
				if( sens == 1 ) {
					tabPoteauxInter.Insert( indiceTableau + 1, a+8);
					if(tabConstruction[a+8] != "poteauBut"){
						tabConstruction[a+8]="poteau1";
					}
				}
				else {
					tabPoteauxInter.Insert( indiceTableau + 1, b-8);
					if(tabConstruction[b-8] != "poteauBut"){
						tabConstruction[b-8]="poteau1";
					}
				}
				
				// remplsir grille de 2m
				if( sens == 1 ) {
					for( int i = a + 1; i < a + 8; i++ ) {
						tabConstruction[i] = "grille2m";
					}
				}
				else {
					for( int i = b - 1; i > b - 8; i-- ) {
						tabConstruction[i] = "grille2m";
					}
				}
				break;
			} // fin switch()
		}
	}

	private void construireLigne() {
		string lastTypeObj=string.Empty;
		posObjets=0f;
		float deltaPosX = palissadeRef.GetComponent<palissade>().posObjets;
		float deltaPosXCentre = palissadeRef.transform.position.x;
		float deltaPosObjets = deltaPosX/2f;
		int posXGrilleStart=0;
		int posXGrilleStop=largeurArrondie;
		bool premiereGrilleSet=false;
		bool derniereGrilleSet=false;
		grille derniereGrilleTmp=null;

		if( Global.angleType > 0 ) {
			posXGrilleStart += Mathf.FloorToInt(deltaPosXCentre*100);

			if( Global.angleType == 1 ){
				posXGrilleStop = largeur-int.Parse(Global.tailleObjets["grilleAngleRond"].ToString());
			}
			else{
				posXGrilleStop = largeur-int.Parse(Global.tailleObjets["grilleAngleDroit"].ToString());
			}
		}

		// Starts at 2 and stops before the last cell. Contains is called on every entry in that
		// range, so each must be non-null.
		for(int pos=2;pos<(tabConstruction.Length-1);pos++) {
			if( tabConstruction[pos].Contains("Angle")==false ) {
				// Only a change of name starts a new object, so the eleven "but" cells or seven
				// grille2m cells each give one prefab. A post between two equal panels makes them
				// two objects.
				if( lastTypeObj != tabConstruction[pos] ) {
					lastTypeObj=tabConstruction[pos];
					float tailleObjet = int.Parse(Global.tailleObjets[tabConstruction[pos]].ToString()) * 0.01f;

					// Each object is placed at z = -posObjets, right after the previous one. The
					// row grows toward negative z and is centred after the loop.
					GameObject leObjet = (GameObject)Instantiate(Resources.Load("objets/"+tabConstruction[pos]), new Vector3(0,0,-posObjets), Quaternion.Euler(-90f, -90f, 0));
					leObjet.transform.parent=gameObject.transform;
					// Contains is case sensitive, so "poteauBut" does not match "but" and goes to
					// the post branch.
					if( tabConstruction[pos].Contains("but") == true ){
						butFronton = leObjet;
						but leBut = leObjet.GetComponentInChildren<but>();
						leBut.majPareFilet();
					}
					else {
						Global.ChangeLayers(leObjet, "Frontons");
						
						if( tabConstruction[pos].Contains("grille") == true ) {
							grille grille1 = leObjet.GetComponentInChildren<grille>();
							grille1.indice=pos;
							grille1.palissadeFronton=ligneActu;
							grille1.majPareFilet();

							// The last panel instantiated so far. The corner and no-corner rules
							// below choose when it becomes derniereGrille.
							derniereGrilleTmp = grille1;

							if( premiereGrilleSet==false){
								premiereGrille=grille1;
								premiereGrilleSet=true;
							}

							// chercher indice dernière grille
							// on a besoin de la dernière grille sur le bord pour les angles droits car elle doit toujours être profonde
							if( derniereGrilleSet == true ) {
								derniereGrille=grille1;
							}
							
							if( Global.typeGrille != 0 ) {
								grille1.changeMesh(-1);
							}
							else {
								grille1.lancerChangeMateriau(0);
							}
						}
					}
					
					if( ligneActu == 2 && tabConstruction[pos].Contains("but") == true ) {
						leObjet.transform.GetChild(0).transform.Rotate(new Vector3(0f, 180f, 0f));

						// but caméra invisible
						leObjet.GetComponent<but>().cameraBut.initialAngleX=250f;
					}
					
					// Only non-post objects add length. The limit is largeurArrondie+50 divided by
					// 100, so 1900 gives 19.5. Past it the line is cleared and the rest of the
					// build is skipped.
					if( tabConstruction[pos].Contains("poteau") == false ) {
						posObjets+=tailleObjet;

						
						if( posObjets > (largeurArrondie+50)/100f) {
							RazLigne();
							return;
						}
					}
					else {
						// aspect pareBallon
						if( tabConstruction[pos].Contains("But") == true ) {
							Global.ChangeLayers(leObjet, "Default");
							poteau pot = leObjet.GetComponentInChildren<poteau>();
							pot.bPareBallon = true;
							pot.indice = pos;
							pot.palissadeFronton = ligneActu;
							pot.paliFrontonObjet=gameObject;
							
							// ajuster les poteaux pour l'orientation
							
							if( ligneActu == 2 ) {
								if( Global.hauteurPareBallonDefaut2 < 4 ) {
									pot.changeHauteur(3);
								}
								else {
									pot.changeHauteur(Global.hauteurPareBallonDefaut2);
								}
								leObjet.transform.localRotation = Quaternion.Euler(-90f,-90f+180,0);
							}
							else {
								if( Global.hauteurPareBallonDefaut3 < 4 ) {
									pot.changeHauteur(3);
								}
								else {
									pot.changeHauteur(Global.hauteurPareBallonDefaut3);
								}
								// de toutes façons il n'y a pas de but en ligne 3.
							}
						}
						
						if( tabConstruction[pos].Contains("poteau1") == true ) {
							leObjet.GetComponent<poteau>().indice=pos;
							leObjet.GetComponent<poteau>().palissadeFronton=ligneActu;
							// -1 marks the first post of the straight run and +1 the last. These
							// are index 1 and the last index, or 5 and Length-5 when corners take
							// the four end cells.
							if( pos == 1 || ( Global.angleType > 0 && pos == 5) ) {
								leObjet.GetComponent<poteau>().iDernierPremier=-1;
							}
							else if( pos == tabBase.Length-1 || ( Global.angleType > 0 && pos == tabBase.Length-5) ) {
								leObjet.GetComponent<poteau>().iDernierPremier=1;
							}

							// With no corners, derniereGrille is taken after the post at Length-3.
							// The next panel becomes the last one, and the angleType == 0 block after
							// the loop sets it again.
							if( Global.angleType == 0 && pos == tabBase.Length-3 ) {
								// on retient juste le premier
								derniereGrilleSet = true;
							}
							else if( Global.angleType > 0 && pos == tabBase.Length-5) {
								// With corners, the last panel built before the post at Length-5
								// is kept as derniereGrille.
								derniereGrille = derniereGrilleTmp;
							}

							// opposer poteau pour ligne 2
							if( ligneActu == 2 ) {
								leObjet.transform.Rotate(0f,0f,180f);
							}
						}
					}
				}
			}
			// si angle InDroit, grille doit être aussi grande que possible
			else {
				// Corner cells build nothing here. With square corners outside the palissade, the
				// matching end panel of both palissades is refreshed once per corner cell visited.
				if( Global.angleType == 2 && Global.bAnglesDansPalissade == false ) {
					if( ligneActu == 2 ) {
						palissadeRef.GetComponent<palissade>().premiereGrille.majPareFilet();
						palissadeRefBas.GetComponent<palissade>().premiereGrille.majPareFilet();
					}
					else {
						palissadeRef.GetComponent<palissade>().derniereGrille.majPareFilet();
						palissadeRefBas.GetComponent<palissade>().derniereGrille.majPareFilet();
					}
				}
			}
		}

		if( Global.angleType == 0 ) {
			// Without corners, the last panel of the row becomes derniereGrille.
			derniereGrille = derniereGrilleTmp;
		}

		// initialiser grilles
		foreach(grille aGrid in gameObject.GetComponentsInChildren<grille>()) {
			if( aGrid.niveau == 1) {
				aGrid.initGrille(true);
			}
		}
		
		if( ligneActu == 2 ) {
			deltaPosObjets = -deltaPosObjets;
		}
		
		// le centre de l'objet doit être au centre piste
		float deltaPos = posObjets/2f;
		gameObject.transform.position = new Vector3(deltaPosObjets, 0, deltaPos);
		
		
		// droite
		if( ligneActu == 2 ){
			palissadeRef.GetComponent<palissade>().deplacePalissade();
			palissadeRefBas.GetComponent<palissade>().deplacePalissade();
			
			// gérer terrain si utile
			creerTerrain();
			
			// maj infos largeur / longueur
			majInfos();

			// gérer le filet de volley
			FiletVolley.SetActive( Global.bVolley);
			Transform pFLContainer = FiletVolley.transform.parent;
			float valScale = pFLContainer.localScale.z;
			// The net texture repeats ten times for each unit of the parent's z scale.
			FiletVolley.GetComponent<MeshRenderer>().material.SetTextureScale("_MainTex",new Vector2(valScale*10,1));
		}
		
		// Sensors are rebuilt after each build because RazLigne does not touch the two sensor
		// containers.
		creerBlocsCapteurs(deltaPosObjets);
	}

	/// <summary>
	/// Does nothing while Global.bRechargeUI is set. Otherwise it shows the built width and sends
	/// the full width, including safety gaps, lanes and margins, to piste.
	/// </summary>
	public void majInfos() {

		if( Global.bRechargeUI == false ) {
			// maj InfosLargeur
			float tailleAngles = 0f;
			if( Global.angleType == 1 ) {
				tailleAngles = 2*(int.Parse(Global.tailleObjets["grilleAngleRond"].ToString())/100f);
			}
			else if( Global.angleType == 2 ) {
				tailleAngles = 2*(int.Parse(Global.tailleObjets["grilleAngleDroit"].ToString())/100f);
			}

			// det max jutqu'au plus loin entre tables diverses de part et d'autre du terrain, que ce soit buts bresilien ou accessoires
			int valSafetyGapsHaut=0;
			int valSafetyGapsBas=0;
			int safetyGaps=0;
			
			// safetyGaps is the deeper of the enabled brazilian goals, keyed by width. Widths 100
			// and 200 have their own keys, any other width uses the 1m1 key, and the result is 0
			// if neither goal is on.
			if( Global.bButBresilienDroite == true ) {
				if( Global.largeurButBresilienDroite == 100 ) {
					safetyGaps = int.Parse(Global.profondeurObjets["butBresilien1m"].ToString());
				}
				else if( Global.largeurButBresilienDroite == 200 ) {
					safetyGaps = int.Parse(Global.profondeurObjets["butBresilien2m"].ToString());
				}
				else {
					safetyGaps = int.Parse(Global.profondeurObjets["butBresilien1m1"].ToString());
				}
			}

			if( Global.bButBresilienGauche == true ) {
				if( Global.largeurButBresilienGauche == 100 ) {
					safetyGaps = Mathf.Max(safetyGaps, int.Parse(Global.profondeurObjets["butBresilien1m"].ToString()));
				}
				else if( Global.largeurButBresilienGauche == 200 ) {
					safetyGaps = Mathf.Max(safetyGaps, int.Parse(Global.profondeurObjets["butBresilien2m"].ToString()));
				}
				else {
					safetyGaps = Mathf.Max(safetyGaps, int.Parse(Global.profondeurObjets["butBresilien1m1"].ToString()));
				}
			}
			
			valSafetyGapsHaut = Mathf.Max(Global.accessoireDepassePisteHaut, safetyGaps);
			valSafetyGapsBas = Mathf.Max(Global.accessoireDepassePisteBas, safetyGaps);
			
			// Example: posObjets 19, round corners of 150 each (3), safetyGaps 50,
			// accessoireDepassePisteHaut 0 and Bas 80. The total is 19+3+1.3 = 23.3 and the
			// terrain width is 22.
			float valTotalLargeur = posObjets + tailleAngles + (valSafetyGapsHaut + valSafetyGapsBas)/100f;
			float valTerrainLargeur = posObjets+tailleAngles;
			
			// pour les vélo : position relative
			int relativeAxisCyclodrome = Mathf.RoundToInt((posObjets+tailleAngles)*100);
			relativeAxisCyclodrome += safetyGaps*2; // on récupère l'écart secu
			
			GameObject.Find("ValueLargeur").GetComponent<Text>().text = valTerrainLargeur + " m";
			GameObject.Find("CartoucheLargeurTerrain").GetComponent<Text>().text = "- " + valTerrainLargeur + " m";

			piste laPiste = FindObjectOfType(typeof(piste)) as piste;

			// Large / Long FIELD
			if( laPiste.PFLibre == true ) {
				if( laPiste.nbCouloirs > 0 ) {
					valTotalLargeur  += (laPiste.securiteAutourPiste*2)/100f; // en m
					valTotalLargeur  += (laPiste.securiteInterieurPiste*2)/100f; // en m
					// Two lane counts of width are added, one per side, along with both outer and
					// both inner safety margins.
					valTotalLargeur  += (2*laPiste.nbCouloirs*laPiste.largeurCouloirs)/100f;
				}
				else {
					valTotalLargeur  += (laPiste.securiteAutourPiste*2)/100f; // en m
				}
				
				GameObject.Find("inputlLargeurPF").GetComponent<InputField>().text = string.Empty + valTotalLargeur;
				
				GameObject valLargeurPF = GameObject.Find("ValueLargeurPF");
				if( valLargeurPF != null ) {
					valLargeurPF.GetComponent<Text>().text = string.Empty + valTotalLargeur + " m";
				}
				
				GameObject cartoucheLargeurPF = GameObject.Find("CartoucheLargeurPF");
				if( cartoucheLargeurPF != null ) {
					cartoucheLargeurPF.GetComponent<Text>().text = "- " + valTotalLargeur + " m";
				}

				laPiste.changerLargeurTerrain(Mathf.RoundToInt(valTotalLargeur*100f), relativeAxisCyclodrome);

			}
			else {
	
				// When PFLibre is off, the width typed by the user is kept and only mirrored into
				// the labels.
				string valTxt = GameObject.Find("inputlLargeurPF").GetComponent<InputField>().text;
				
				GameObject valLargeurPF = GameObject.Find("ValueLargeurPF");
				if( valLargeurPF != null ) {
					valLargeurPF.GetComponent<Text>().text = string.Empty + valTxt + " m";
				}
				
				GameObject cartoucheLargeurPF = GameObject.Find("CartoucheLargeurPF");
				if( cartoucheLargeurPF != null ) {
					cartoucheLargeurPF.GetComponent<Text>().text = "- " + valTxt + " m";
				}

				laPiste.largeurTerrainVraie = relativeAxisCyclodrome;
			}
			
		}
	}

	/// <summary>
	/// Scans from index 1 up, or from the last index down to 1 when sens is true, and returns the
	/// first match. Index 0 is never read, and -1 means not found.
	/// </summary>
	private int IndexOfString(string[] arr, string value, bool sens)
	{
		if( sens == false ) {
			for (int i = 1; i < arr.Length; i++) {
				if (arr[i] == value) {
					return i;
				}
			}
		}
		else {
			for (int i = arr.Length-1; i >0; i--) {
				if (arr[i] == value) {
					return i;
				}
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Same forward scan over an ArrayList of boxed ints, skipping element 0.
	/// </summary>
	private int IndexOfInt(ArrayList arr, int value)
	{
		for (int i = 1; i < arr.Count; i++) {
			if ((int)arr[i] == value) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Stores the frame height for this line, unlocks its six ball-stop height toggles and applies
	/// the height to the level-1 panels.
	/// </summary>
	public void changeHauteurGrilles(int iHauteur ) {
		if( ligneActu == 2 ) {
			Global.hauteurCadresDefaut2=iHauteur;
		}
		else if( ligneActu == 3 ) {
			Global.hauteurCadresDefaut3=iHauteur;
		}

		// GameObject.Find returns null for missing or inactive objects, so each toggle must exist
		// and be active or GetComponent throws.
		GameObject.Find("ToggleHauteurPB"+ligneActu+"0").GetComponent<Toggle>().interactable=true;
		GameObject.Find("ToggleHauteurPB"+ligneActu+"0B").GetComponent<Toggle>().interactable=true;
		GameObject.Find("ToggleHauteurPB"+ligneActu+"1").GetComponent<Toggle>().interactable=true;
		GameObject.Find("ToggleHauteurPB"+ligneActu+"2").GetComponent<Toggle>().interactable=true;
		GameObject.Find("ToggleHauteurPB"+ligneActu+"3").GetComponent<Toggle>().interactable=true;
		GameObject.Find("ToggleHauteurPB"+ligneActu+"4").GetComponent<Toggle>().interactable=true;

		grille[] tabGrilles = gameObject.transform.GetComponentsInChildren<grille>();
		foreach(grille item in tabGrilles ) {
			// il faut éviter les combos en double de hauteurs cadres! que des 1 sans redimensionnement hors éléments ajustés à la main
			if( item.niveau == 1 ) {
				item.changeHauteur(iHauteur, true);
			}
		}
		
		// maj grilles angles
		if( Global.angleType > 0 && Global.bAnglesDansPalissade == false ) {
			if( ligneActu == 2 ) {
				palissadeRef.GetComponent<palissade>().premiereGrille.changeHauteur(iHauteur, true);
				palissadeRefBas.GetComponent<palissade>().premiereGrille.changeHauteur(iHauteur, true);
			}
			else {
				palissadeRef.GetComponent<palissade>().derniereGrille.changeHauteur(iHauteur, true);
				palissadeRefBas.GetComponent<palissade>().derniereGrille.changeHauteur(iHauteur, true);
			}
		}
	}

	// RE AFFICHAGE
	public void rafficheGrillePerso(int[] grillePerso) {
		// test présence ligne
		if( grillePerso[1] == ligneActu ) {
			// Only acts when element 1 names this line. Element 4 picks the panel by indice, 2 is
			// the height, 5 == 1 sets bPareFiletSet, 3 picks the mesh holder (2 for grille2m,
			// above 2 for grille3m, else the panel itself) and 0 is the mesh value. Only the first
			// match is changed.
			grille[] theGrilles = gameObject.transform.GetComponentsInChildren<grille>();
			foreach(grille g in theGrilles ) {
				if( g.indice == grillePerso[4] ) {
					g.changeHauteur(grillePerso[2], false);
					g.initGrille(false);
					
					// pareFilet méthode simple
					bool bPF=false;
					if( grillePerso[5] == 1 ) {
						bPF=true;
					}
					g.bPareFiletSet=bPF;
					
					// changer matériau grille perso
					if( grillePerso[3] > 1 ) {
						if( grillePerso[3] == 2 ){
							g.grille2m.GetComponent<grille>().changeMesh(grillePerso[0]);
						}
						else {
							g.grille3m.GetComponent<grille>().changeMesh(grillePerso[0]);
						}
					}
					else {
						g.changeMesh(grillePerso[0]);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Element 1 is the post indice. Element 0 == 1 makes a double post, and 3 == 1 resets
	/// bPareBallon before switching it, so the switch always starts from false. Only the first
	/// matching post changes.
	/// </summary>
	public void raffichePoteauPerso(int[] poteauPerso) {
		if(poteauPerso[0]==1 || poteauPerso[3]==1) {
			poteau[] thePoteaux = gameObject.transform.GetComponentsInChildren<poteau>();
			foreach(poteau g in thePoteaux ) {
				if( g.indice == poteauPerso[1] ) {
					
					// test angle / double poteau
					if( poteauPerso[0] == 1 ) {
						g.changeDoublePoteau(true);
					}
					
					// pareBallon
					if( poteauPerso[3] == 1) {
						g.bPareBallon=false;
						g.switchPareBallon();
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Child 1 is the main pitch, sized from the palissade length on x and this row's length on z.
	/// Children 0 and 2 are the end strips, shown only when corners exist.
	/// </summary>
	private void creerTerrain(){
		if( ligneActu == 2 ) {
			if( Global.angleType == 0 ) {
				Terrain0.transform.GetChild(0).gameObject.SetActive(false);
				Terrain0.transform.GetChild(2).gameObject.SetActive(false);

				Terrain0.transform.GetChild(1).localScale = new Vector3(10f*palissadeRef.GetComponent<palissade>().posObjets, 0.1f, 10f*posObjets);
			}
			else {
				float rajoutORI=0f;
				float rajoutLONG=0f;
				
				// Square corners widen the strips and narrow the middle. Round corners do the
				// reverse.
				if( Global.angleType == 2 ) {
					rajoutORI=-0.1f;
					rajoutLONG=0.01f;
				}
				
				if( Global.angleType == 1 ) {
					rajoutORI=0.1f;
					rajoutLONG=-0.01f;
				}
				
				Terrain0.transform.GetChild(0).gameObject.SetActive(true);
				Terrain0.transform.GetChild(2).gameObject.SetActive(true);

				Terrain0.transform.GetChild(0).localScale = new Vector3(100f*(0.1f+rajoutLONG), 0.1f, 10f*posObjets);
				Terrain0.transform.GetChild(0).position = new Vector3(-(palissadeRef.GetComponent<palissade>().posObjets-1.1f)/2f, 0, 0);
				Vector3 posLocale = Terrain0.transform.GetChild(0).localPosition;
				Terrain0.transform.GetChild(0).localPosition = new Vector3(posLocale.x,posLocale.y,0);
				
				Terrain0.transform.GetChild(1).localScale = new Vector3(10f*(palissadeRef.GetComponent<palissade>().posObjets-2.1f+rajoutORI), 0.1f, 10f*(posObjets+2f));
				
				Terrain0.transform.GetChild(2).localScale = new Vector3(100f*(0.1f+rajoutLONG), 0.1f, 10*posObjets);
				Terrain0.transform.GetChild(2).position = new Vector3((palissadeRef.GetComponent<palissade>().posObjets-1.1f)/2, 0, 0);
				posLocale = Terrain0.transform.GetChild(2).localPosition;
				Terrain0.transform.GetChild(2).localPosition = new Vector3(posLocale.x,posLocale.y,0);
			}
			
			majLignesTerrain();
		}
	}

	public void majLignesTerrain() {
		// Circles are redrawn only for a length over 1700 and a width over 699. A length under
		// 1500 only clears the goal circles, and the range in between leaves them as they are.
		if( longueurTerrain > 1700  && largeurTerrain > 699 ) {
			cercleCentreTerrain.transform.GetChild(0).gameObject.SetActive(false);
			cercleCentreTerrain.transform.GetChild(1).gameObject.SetActive(false);

			// rérdinit cercle et switch couleurs
			razLignesCercles(frontonGauche.GetComponentInChildren<but>());
			
			razLignesCercles(frontonDroite.GetComponentInChildren<but>());
			
			majLignesCercles(frontonGauche.GetComponentInChildren<but>());
			
			majLignesCercles(frontonDroite.GetComponentInChildren<but>());

			// centrage automatique à partir du podium
			Transform Podium = butFronton.transform.GetChild(0).GetChild(8).GetChild(0);
			// The centre circle follows the z of the first circle under this line's goal.
			if( Podium ) {
				Vector3 zPos = Podium.position;
				cercleCentreTerrain.transform.position = new Vector3(0, 0.015f, zPos.z+0.1f);
			}
		}
		else if( longueurTerrain < 1500 ) {
			razLignesCercles(frontonGauche.GetComponentInChildren<but>());
			
			razLignesCercles(frontonDroite.GetComponentInChildren<but>());
			
		}
		
		
		// allonger lignes terrain selon cas
		// mettre le centre à allongement lignes centre terrain
		float deltaAngles=0f;
		if( Global.angleType > 0 ) {
			deltaAngles=2;
		}
		
		// The centre line spans the row plus 2 for the corners, scaled down by 10. For example,
		// posObjets 19 with corners gives 2.1.
		cercleCentreTerrain.transform.GetChild(2).localScale = new Vector3( 0.005f, 1, (posObjets+deltaAngles)/10f);
	}

	/// <summary>
	/// Colour index 0 shows the first circle set and values above 1 show the second set. Index 1
	/// shows only the first centre circle and leaves the goal circles off.
	/// </summary>
	private void majLignesCercles(but monbut) {
		if( scriptCouleurs.indiceCouleurTerrain == 0 ) {
			monbut.transform.GetChild(0).GetChild(8).GetChild(0).gameObject.SetActive( true );
			cercleCentreTerrain.transform.GetChild(0).gameObject.SetActive( true );
		}
		else if( scriptCouleurs.indiceCouleurTerrain > 1 ) {
			monbut.transform.GetChild(0).GetChild(8).GetChild(1).gameObject.SetActive( true );
			cercleCentreTerrain.transform.GetChild(1).gameObject.SetActive( true );
		}
		else { // centre terrain toujours (bleu sur fond rouge marche pas)
			cercleCentreTerrain.transform.GetChild(0).gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// Turns off both circle sets of a goal. majLignesCercles then turns one of them back on.
	/// </summary>
	private void razLignesCercles(but monbut) {
		monbut.transform.GetChild(0).GetChild(8).GetChild(0).gameObject.SetActive( false );
		monbut.transform.GetChild(0).GetChild(8).GetChild(1).gameObject.SetActive( false );
	}

	/// <summary>
	/// Places an accessory beside the post whose indice equals position. If several match, the last
	/// one wins, and z falls back to 0 if none does.
	/// </summary>
	public void ajoutAccessoire( string nomAccessoire, int position ){
		float posZ = 0f;
		poteau[] lesPoteaux = gameObject.GetComponentsInChildren<poteau>();
		foreach(poteau p in lesPoteaux ) {
			if( p.indice == position ) {
				posZ = p.transform.localPosition.z;
			}
		}

		int angleY=-90;
		if( ligneActu == 2) {
			angleY=90;
		}
		GameObject objetAccessoire = (GameObject)Instantiate(Resources.Load("objets/"+nomAccessoire), new Vector3(0f, 0f, -posZ), Quaternion.Euler(-90f, angleY, 0));
		Global.ChangeLayers(objetAccessoire, "Frontons");
		objetAccessoire.transform.parent=gameObject.transform;
		objetAccessoire.transform.localPosition =  new Vector3(-0.8f+(ligneActu-2)*1.6f, 0, posZ);
		objetAccessoire.GetComponent<accessoires>().indicePos = position;
		objetAccessoire.GetComponent<accessoires>().nomAccessoire=nomAccessoire;
		
		// Every accessory is recorded in tabAccessoiresVelo, and creerBlocsCapteurs skips those
		// cells.
		tabAccessoiresVelo[position] = nomAccessoire;
	}

	/// <summary>
	/// Clears the entry and rebuilds all sensors at the line's current x.
	/// </summary>
	public void suppressionAccessoire( string nomAccessoire, int position ){

		tabAccessoiresVelo[position] = null;

		creerBlocsCapteurs(transform.position.x);
	}

	// repositionner l'ensemble des blocs capteur sur chaque suppression car plusieurs objets proches et résidus avec scale !
	public void creerBlocsCapteurs( float positionX ) {
		// Old sensors are destroyed at the end of the frame, so the old and new ones coexist until
		// then.
		foreach (Transform child in ConteneurCapteursPoubelle.transform) {
			Destroy(child.gameObject);
		}
		foreach (Transform child in ConteneurCapteursVelo.transform) {
			Destroy(child.gameObject);
		}

		ConteneurCapteursPoubelle.SetActive(true);
		ConteneurCapteursVelo.SetActive(true);

		// boucler sur les grilles simples comme laréférence (pas 1m)
		for(int i=1; i < tabAccessoiresPoubelle.Length-1; i+=2) {
			// Only odd cells are checked. A cell gets a sensor when it holds a post, has no
			// accessory and has no goal cell on either side. tabConstruction[0] is never written,
			// so cell 1 never passes. tabConstruction[i+1] must be non-null.
			if( tabAccessoiresVelo[i] == null || tabAccessoiresVelo[i] == string.Empty ) {
				if( tabConstruction[i] != null && tabConstruction[i].Contains("poteau") == true
				   && tabConstruction[i-1] != null && tabConstruction[i-1].Contains("but") == false && tabConstruction[i+1].Contains("but") == false) {
					float decalageX=0.8f;
					if( ligneActu == 3 ) {
						decalageX = -0.8f;
					}

					float delAngInDroit=0;
					if( Global.angleType > 0 ) {
						delAngInDroit=1;
					}
					if( Global.angleType == 2 ) {
						delAngInDroit=1.1f;
					}

					// The starting z comes from the cell index at 0.25 per cell. It is overwritten
					// further down by the matching post's position.
					GameObject blocCapteurPoubelle = (GameObject)Instantiate(Resources.Load("objets/blocCapteur"), new Vector3(positionX-decalageX, 0, i*0.25f-0.25f-delAngInDroit-posObjets/2), Quaternion.Euler(0,90,0));
					blocCapteurPoubelle.GetComponentInChildren<capteurAccessoire>().indiceBloc=i;
					blocCapteurPoubelle.transform.parent=ConteneurCapteursPoubelle.transform;
					Global.ChangeLayers(blocCapteurPoubelle, "Frontons");

					GameObject blocCapteurVelo = (GameObject)Instantiate(Resources.Load("objets/blocCapteur"), new Vector3(positionX-decalageX, 0, i*0.25f-0.25f-delAngInDroit-posObjets/2), Quaternion.Euler(0,90,0));
					blocCapteurVelo.GetComponentInChildren<capteurAccessoire>().indiceBloc=i;
					blocCapteurVelo.transform.parent=ConteneurCapteursVelo.transform;
					Global.ChangeLayers(blocCapteurVelo, "Frontons");

					poteau[] lesPoteaux = gameObject.GetComponentsInChildren<poteau>();
					Vector3 posPoteau = new Vector3(0, 0, 0);
					foreach(poteau p in lesPoteaux ) {
						if( p.indice == i ) {
							posPoteau = p.transform.position;
						}
					}
					// Both sensors take the matching post's world x and z, offset by decalageX, as
					// their local position in their container. Without a matching post they fall
					// to the offset alone.
					blocCapteurPoubelle.transform.localPosition = new Vector3(posPoteau.x-decalageX, 0, posPoteau.z);
					blocCapteurVelo.transform.localPosition = new Vector3(posPoteau.x-decalageX, 0, posPoteau.z);
				}
			}
		}
	}

	// sens < 0 left first
	public Transform getFirstLastGrille(int sens){
		// Each match moves lastIndice further out, so sens < 0 returns the level-1 panel with the
		// highest indice above case50, and sens > 0 the lowest below it. sens 0 or no match gives
		// null.
		int lastIndice = case50;
		Transform firstLastGrille=null;

		grille[] lesGrilles=gameObject.GetComponentsInChildren<grille>();
		
		foreach(grille g in lesGrilles) {
			if(g.niveau == 1 ) {
				if(sens < 0) {
					if(  lastIndice < g.indice ) {
						firstLastGrille = g.transform;
						lastIndice = g.indice;
					}
				}
				else if(sens > 0) {
					if(  lastIndice > g.indice ) {
						firstLastGrille = g.transform;
						lastIndice = g.indice;
					}
				}
			}
		}

		return firstLastGrille;
	}

	/// <summary>
	/// Same mechanics, starting from indicePoteau. With panels at 5, 15 and 25 and indicePoteau 20,
	/// sens &lt; 0 returns the size of the panel at 5 and sens &gt; 0 that of the panel at 25.
	/// </summary>
	public int getHauteurPrecNextGrille(int indicePoteau, int sens){

		// à partir du poteau, aller au prec grille et prendre sa taille pour connaître la hauteur des poteaux impactés suite à ajout grille

		// sens < 0 left first
		int lastIndice = indicePoteau;
		grille firstLastGrille=null;

		grille[] lesGrilles=gameObject.GetComponentsInChildren<grille>();
		
		foreach(grille g in lesGrilles) {
			if(g.niveau == 1 ) {
				if(sens < 0) {
					if(  lastIndice > g.indice ) {
						firstLastGrille = g;
						lastIndice = g.indice;
					}
				}
				else if(sens > 0) {
					if(  lastIndice < g.indice ) {
						firstLastGrille = g;
						lastIndice = g.indice;
					}
				}
			}
		}
		
		if( firstLastGrille != null ) {
			return firstLastGrille.taille;
		}

		// Fallback when no level-1 panel lies on that side.
		return 1; // min là mais ne doit pas arriver
	}

	// sens < 0 left first
	public Transform getFirstLastPoteau(int sens){
		// Like getFirstLastGrille, but over all posts of the line with no level filter.
		int lastIndice = case50;
		Transform firstLastPoteau=null;
		
		poteau[] lesPoteaux=gameObject.GetComponentsInChildren<poteau>();
		
		foreach(poteau p in lesPoteaux) {
			if(sens < 0) {
				if(  lastIndice < p.indice ) {
					firstLastPoteau = p.transform;
					lastIndice = p.indice;
				}
			}
			else if(sens > 0) {
				if(  lastIndice > p.indice ) {
					firstLastPoteau = p.transform;
					lastIndice = p.indice;
				}
			}
		}

		return firstLastPoteau;
	}

	/// <summary>
	/// Does nothing unless Global.bModePareBallon is set.
	/// </summary>
	public void switchPareBallon( int hauteurPareBallon ) {


		// Saves the height and greys out the height-2 toggle when the ball stop is 2. All panels,
		// corner panels, the goal and the posts are then refreshed. Goal posts take the new height,
		// with a minimum of 3.
		if( Global.bModePareBallon == true ) {

			// en ligne 2
			if( ligneActu == 2 ) {
				Global.hauteurPareBallonDefaut2=hauteurPareBallon;
				
				Toggle hT22=GameObject.Find("ToggleHauteurGrilles22").GetComponent<Toggle>(); 
				
				if( hauteurPareBallon == 2 ) {
					hT22.interactable=false;
					hT22.GetComponentInChildren<Text>().color = new Color(180f/255f, 180f/255f, 180f/255f);
				}
				else {
					hT22.interactable=true;
					hT22.GetComponentInChildren<Text>().color = new Color(255f/255f, 255f/255f, 255f/255f);
				}
			}
			// en ligne 3
			else {
				Global.hauteurPareBallonDefaut3=hauteurPareBallon;
				
				Toggle hT32=GameObject.Find("ToggleHauteurGrilles32").GetComponent<Toggle>(); 
				
				if( hauteurPareBallon == 2 ) {
					hT32.interactable=false;
					hT32.GetComponentInChildren<Text>().color = new Color(180f/255f, 180f/255f, 180f/255f);
				}
				else {
					hT32.interactable=true;
					hT32.GetComponentInChildren<Text>().color = new Color(255f/255f, 255f/255f, 255f/255f);
				}
			}
			
			
			// recalculer les hauteurs grilles i si pareBallon
			foreach(grille g in gameObject.GetComponentsInChildren<grille>()) {
				// il faut éviter les combos en double de hauteurs cadres! que des 1 sans redimensionnement hors éléments ajustés à la main
				if( g.niveau == 1) {
					g.majPareFilet();
				}
			}
			
			
			if( Global.angleType > 0 && Global.bAnglesDansPalissade == false ) {
				if( ligneActu == 2 ) {
					palissadeRef.GetComponent<palissade>().premiereGrille.majPareFilet();
					palissadeRefBas.GetComponent<palissade>().premiereGrille.majPareFilet();
				}
				else {
					palissadeRef.GetComponent<palissade>().derniereGrille.majPareFilet();
					palissadeRefBas.GetComponent<palissade>().derniereGrille.majPareFilet();
				}
			}
			
			
			but theBut = gameObject.GetComponentInChildren<but>();
			if( theBut != null ) {
				theBut.majPareFilet();
			}
			
			foreach(poteau p in gameObject.GetComponentsInChildren<poteau>()) {
				// Instantiated objects keep the prefab name, so "But" finds posts built from
				// poteauBut. Other posts show attach masks only when the height is above 0.
				if( p.name.Contains("But") == true ) {
					p.bPareBallon=true;
					
					if( ligneActu == 2 ) {
						p.changeHauteur(Mathf.Max(3, Global.hauteurPareBallonDefaut2));
					}
					else {
						p.changeHauteur(Mathf.Max(3, Global.hauteurPareBallonDefaut3));
					}
					
				}
					// masquer les points d'attache des grilles si pareBallon true
				else if( hauteurPareBallon > 0 ) {
					p.affMasqueAttaches(true);
				}
				else {
					p.affMasqueAttaches(false);
				}
			}
		}
	}
	
}
