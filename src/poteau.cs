/*
 * Shows one height variant of a poteau among its children, sizes its BoxCollider to that height,
 * and manages selection and the localized pare-ballon. Start resolves the palissade or fronton
 * object from palissadeFronton, picks a starting height from Global defaults and the poteau's
 * place (inner, corner or end, from iDernierPremier and indice), then runs the pare-ballon mask
 * logic. recupTaillePareBallon returns a [pare-ballon height, frame height] pair that
 * switchPareBallon, lancerAffMasquePB and affMasqueAttaches act on. A click either toggles the
 * pare-ballon or, in editing mode, moves the single selection held in Global.poteauSelec to this
 * poteau and syncs the double-post toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The height methods and activerPoteau index children by a fixed layout. For regular poteaux,
/// children 0 to 5 are the variants for heights 1 to 6. For volley poteaux, children 0 to 4 are the
/// variants for heights 2 to 6. Child 2 of a variant is its pare-ballon part wherever the code
/// toggles it.
/// </summary>
public class poteau : MonoBehaviour {

	/// <summary>
	/// Current height in frames, set by changeHauteur and changeHauteurVolley. activerPoteau uses
	/// it to find the shown variant, so it has to stay in step with the active child.
	/// </summary>
	public int taille=1;
	public bool bDouble;
	public Color couleur;
	/// <summary>
	/// The child variant last activated by changeHauteur or changeHauteurVolley.
	/// </summary>
	public GameObject poteauActif;
	/// <summary>
	/// Position of this poteau along its palissade or fronton. It is compared with 5 and
	/// tabBase.Length-5 to detect corners, compared with a fronton's case50, and passed to the
	/// neighbouring-grid height lookups.
	/// </summary>
	public int indice=-1;
	bool bEmpecherNotificationToggle = false;
	public bool bPersonnalise;
	/// <summary>
	/// 0 and 1 select the two palissades, 2 and 3 the two frontons. Start uses it to find
	/// paliFrontonObjet and the matching Global frame default.
	/// </summary>
	public int palissadeFronton;
	public bool bVolley;
	/// <summary>
	/// Whether the localized pare-ballon is on. changeHauteur reads it for heights 2 and 3, and
	/// affMasqueAttaches reads it to choose between showing attachments and resizing.
	/// </summary>
	public bool bPareBallon;
	/// <summary>
	/// but poteaux cannot be selected by click, skip the height setup in Start, and are held at 3
	/// or more in switchPareBallon.
	/// </summary>
	public bool bBut;

	/// <summary>
	/// Height-2 to height-6 variants whose child 0 is the double part toggled by
	/// changeDoublePoteau. There is no height-1 entry, matching majUIPoteau disabling the toggle at
	/// height 1.
	/// </summary>
	public GameObject poteau2;
	public GameObject poteau3;
	public GameObject poteau4;
	public GameObject poteau5;
	public GameObject poteau6;

	/// <summary>
	/// Resolved in Start. recupTaillePareBallon and the but branch of changeHauteur read its
	/// palissade or fronton component, so they rely on it being set first.
	/// </summary>
	public GameObject paliFrontonObjet;

	/// <summary>
	/// 0 for a poteau inside its structure, -1 or 1 for the two ends. End poteaux take the taller
	/// of their own structure's defaults and the adjoining structure's defaults.
	/// </summary>
	public int iDernierPremier;

	void Start () {
		// Palissade 0 keeps Defaut0. Any value outside 0 to 3 also keeps it and leaves
		// paliFrontonObjet as set in the Inspector.
		int hauteurCadres=Global.hauteurCadresDefaut0;

		if (palissadeFronton==0) 
		{
			paliFrontonObjet=GameObject.Find("PalissadeHaut");
		}
		else if (palissadeFronton==1) 
		{
			paliFrontonObjet=GameObject.Find("palissadeBas");
			hauteurCadres=Global.hauteurCadresDefaut1;
		}
		else if (palissadeFronton==2) 
		{
			paliFrontonObjet=GameObject.Find("FrontonGauche");
			hauteurCadres=Global.hauteurCadresDefaut2;
		}
		else if (palissadeFronton==3) 
		{
			paliFrontonObjet=GameObject.Find("FrontonDroite");
			hauteurCadres=Global.hauteurCadresDefaut3;
		}

		//Getion de la hauteur des poteaux du fronton
		if (bVolley==false && bBut==false) {
			// Inner poteau: corners exist only when angleType is above 0 and angles sit outside
			// the palissades, at indice 5 and tabBase.Length-5. Those corners are raised to the
			// adjoining fronton's default height.
			if (iDernierPremier == 0) {
				if (Global.angleType>0) {
					if (Global.bAnglesDansPalissade==false) {
						if (indice == 5) { //right corner
							if (palissadeFronton<=1) {//corner in one of the 2 palissades
								// Example: Defaut0 2 and Defaut2 3 give height 3, so the corner is
								// as tall as the taller side.
								int hautCadresClamp = Mathf.Max (hauteurCadres, Global.hauteurCadresDefaut2);
								changeHauteur (hautCadresClamp);
							}
						}
						else { //left corner
							if (palissadeFronton < 2) { //corner in one of the 2 palissades
								// If no palissade component is found, nothing is resized and the
								// poteau keeps its prefab height.
								palissade scriptPalissade = paliFrontonObjet.GetComponent<palissade> ();
								if (scriptPalissade) {
									if (indice==scriptPalissade.tabBase.Length-5) {
										int hautCadresClamp = Mathf.Max (hauteurCadres, Global.hauteurCadresDefaut3);
										changeHauteur (hautCadresClamp);
									} else {
										changeHauteur (hauteurCadres);
									}
								}
							}
							else {
								changeHauteur (hauteurCadres);
							}
						}
					}
					else {
						changeHauteur (hauteurCadres);
					}
				} 
				else {
					changeHauteur (hauteurCadres);
				}
			} else if (iDernierPremier == -1) {
				if (palissadeFronton<2) {//une des 2 palissades
					int hautCadresClamp = Mathf.Max (hauteurCadres, Global.hauteurCadresDefaut2);
					changeHauteur (hautCadresClamp);
				}
				else { //un des 2 frontons
					if (Global.bAnglesDansPalissade==false) {
						int hautCadresClamp = hauteurCadres;
						changeHauteur (hautCadresClamp);
					}
					else {
						int hautCadresClamp = Mathf.Max (hauteurCadres, Global.hauteurCadresDefaut0);
						changeHauteur (hautCadresClamp);
					}
				}
			} else if (iDernierPremier == 1) {
				if (palissadeFronton<2) {//une des 2 palissades
					int hautCadresClamp = Mathf.Max (hauteurCadres, Global.hauteurCadresDefaut3);
					changeHauteur (hautCadresClamp);
				}
				else { //un des 2 frontons
					if (Global.bAnglesDansPalissade==false) {
						int hautCadresClamp = hauteurCadres;
						changeHauteur (hautCadresClamp);
					}
					else {
						int hautCadresClamp = Mathf.Max (hauteurCadres, Global.hauteurCadresDefaut1);
						changeHauteur (hautCadresClamp);
					}
				}
			}
		} 
		else if (bBut==false) {
			// Volley poteaux on frontons keep their height. changeHauteurVolley raises anything
			// under 2 to 2.
			if (palissadeFronton<2) {//une des 2 palissades
				changeHauteurVolley (hauteurCadres);
			}
		}

		// Runs after the height is set because the mask decision compares against taille.
		lancerAffMasquePB ();
	}

	/// <summary>
	/// Shows the attachment mask only when the pare-ballon height is above the current taille and
	/// the poteau is not an end poteau of structure 0 to 3. Example: pare-ballon 4 on an inner
	/// poteau of taille 2 shows the mask, while at taille 4 it is hidden.
	/// </summary>
	void lancerAffMasquePB () {
		
		//Getion de l'affichage des pare-ballons localisé
		int[] hauteursPBCadres=recupTaillePareBallon();
		// hauteursPBCadres[0] is the pare-ballon height, [1] the frame height.
		if (hauteursPBCadres[0] > taille) {
			// The two tests together reduce to iDernierPremier != 0 with palissadeFronton between
			// 0 and 3.
			if ((iDernierPremier != 0 && (palissadeFronton==2 || palissadeFronton==3)) || (iDernierPremier != 0 && (palissadeFronton==0 || palissadeFronton==1))) {
				affMasqueAttaches (false);
			} 
			else {
				affMasqueAttaches (true);
			}
		} 
		else {
			affMasqueAttaches (false);
		}
	}
		

	/// <summary>
	/// Outside pare-ballon mode, selects this poteau unless it is a but, editing is off, or the
	/// pointer is over a UI element. In pare-ballon mode every click toggles the pare-ballon
	/// instead, but poteaux included.
	/// </summary>
	void OnClick () {
		if (Global.bModePareBallon==false) {

			if(bBut==false && Global.bPoteauxEditables==true && !EventSystem.current.IsPointerOverGameObject())
			{
				bEmpecherNotificationToggle=true;
				// Only one poteau stays highlighted: the previous selection is unhighlighted and
				// cleared first. Clicking the already selected poteau skips this.
				if(Global.poteauSelec!=null && Global.poteauSelec!=this)
				{
					Global.poteauSelec.activerPoteau(false);
					Global.poteauSelec=null;
				}

				// GameObject.Find only returns active objects, so PanelE41 has to be active in the
				// scene here.
				GameObject PanelE41=GameObject.Find("PanelE41");
				PanelE41.GetComponent<notifierAnimPanneaux>().ouvrirPanneau41(true); //si pas dans le bon sens ouvre le panel

				Global.poteauSelec=this;
				
				activerPoteau(true);

				// Runs after the selection update so the toggle reflects this poteau's bDouble and
				// taille.
				majUIPoteau();

				bEmpecherNotificationToggle=false;
			}
		}
		else {
			switchPareBallon ();
		}
	}

	/// <summary>
	/// Shows or hides the highlight frame inside the active variant. Regular variants sit at child
	/// taille-1 with the frame at their child 1, except height 1 where it is child 0 of child 0.
	/// Volley variants start at height 2, hence child taille-2; for example, a volley poteau of
	/// taille 4 uses child 2.
	/// </summary>
	public void activerPoteau (bool bEtat) {
		if(bVolley==false)
		{
			if(taille==1)
			{
				if(gameObject.transform.GetChild(0).GetChild(0)!=null)
				{
					gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(bEtat);//cadre aPanFleche
				}
			}
			else
			{
				if(gameObject.transform.GetChild(taille-1).GetChild(1)!=null)
				{
					gameObject.transform.GetChild(taille-1).GetChild(1).gameObject.SetActive(bEtat);//cadre aPanFleche
				}
			}
		}
		else if(bVolley==true)
		{
			if(gameObject.transform.GetChild(taille-2).GetChild(1)!=null)
			{
				gameObject.transform.GetChild(taille-2).GetChild(1).gameObject.SetActive(bEtat);//cadre aPanFleche
			}
		}		
	}

	/// <summary>
	/// Shows or hides the double part of every height-2 to height-6 variant together, so a later
	/// height change keeps the same look. bPersonnalise is set to the same value as bDouble.
	/// </summary>
	public void changeDoublePoteau(bool bPoteauDouble)
	{		
		GameObject partieDouble2=poteau2.transform.GetChild(0).gameObject;
		GameObject partieDouble3=poteau3.transform.GetChild(0).gameObject;
		GameObject partieDouble4=poteau4.transform.GetChild(0).gameObject;
		GameObject partieDouble5=poteau5.transform.GetChild(0).gameObject;
		GameObject partieDouble6=poteau6.transform.GetChild(0).gameObject;

		bDouble=bPoteauDouble;

		partieDouble2.SetActive(bDouble);
		partieDouble3.SetActive(bDouble);
		partieDouble4.SetActive(bDouble);
		partieDouble5.SetActive(bDouble);
		partieDouble6.SetActive(bDouble); 

		bPersonnalise=bPoteauDouble;
	}

	/// <summary>
	/// Volley poteaux leave the toggle untouched. At taille 1 the toggle is forced off and disabled
	/// because no height-1 double part exists.
	/// </summary>
	void majUIPoteau() {
		if(bVolley==false) {
			if(taille>1) {
				GameObject toggleUI=GameObject.Find("TogglePoteauDouble");
				toggleUI.GetComponent<Toggle>().isOn=bDouble;
				toggleUI.GetComponent<Toggle>().enabled=true;
			}
			else {
				GameObject toggleUI=GameObject.Find("TogglePoteauDouble");
				toggleUI.GetComponent<Toggle>().isOn=false;
				toggleUI.GetComponent<Toggle>().enabled=false;
			}
		}
	}

	/// <summary>
	/// Height n activates child n-1 and hides the other five. The collider becomes 0.5 by 0.5 by
	/// n+0.1, centred at half that length so it rises from the base. Example: 3 gives size 3.1 and
	/// centre 1.55.
	/// </summary>
	public void changeHauteur (int hauteur) {

		taille=hauteur;
		BoxCollider col=gameObject.GetComponent<BoxCollider>();

		switch(taille)
		{
		case 1:
			poteauActif=gameObject.transform.GetChild(0).gameObject;
			poteauActif.SetActive(true);
			
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			gameObject.transform.GetChild(5).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,1.1f);
			col.center=new Vector3(0,0,0.55f);
			
			break;
			
		case 2:
			poteauActif=gameObject.transform.GetChild(1).gameObject;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			poteauActif.SetActive(true);
			
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			gameObject.transform.GetChild(5).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,2.1f);
			col.center=new Vector3(0,0,1.05f);
			// Only heights 2 and 3 touch the pare-ballon part, child 2 of the variant. Taller
			// variants leave it as it is.
			if(bPareBallon==true) {
				poteauActif.transform.GetChild(2).gameObject.SetActive(true);
			}
			else {
				poteauActif.transform.GetChild(2).gameObject.SetActive(false);
			}
			
			break;
			
		case 3:
			poteauActif=gameObject.transform.GetChild(2).gameObject;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			poteauActif.SetActive(true);
			
			if(bBut==false) {// poteau normal
				if(bPareBallon==true) {
					poteauActif.transform.GetChild(2).gameObject.SetActive(true);
				}
				else {
					poteauActif.transform.GetChild(2).gameObject.SetActive(false);
				}

			}
			else { // but
				// A but poteau shows the pare-ballon only when its fronton's defaults are exactly
				// pare-ballon 3 over frames 2. The side part, child 0 or 1, depends on whether
				// indice is below the fronton's case50.
				if (bPareBallon==true && ((palissadeFronton==2 && Global.hauteurPareBallonDefaut2==3 && Global.hauteurCadresDefaut2==2) || (palissadeFronton==3 && Global.hauteurPareBallonDefaut3==3 && Global.hauteurCadresDefaut3==2))) {
					poteauActif.transform.GetChild(2).gameObject.SetActive(true);
					
					if(paliFrontonObjet.GetComponent<fronton>().case50>indice)
					{
						poteauActif.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
					}
					else
					{
						poteauActif.transform.GetChild(2).GetChild(1).gameObject.SetActive(true);
					}
				}
				else {
					poteauActif.transform.GetChild(2).gameObject.SetActive(false);
					poteauActif.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
					poteauActif.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
				}
			}
			
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			gameObject.transform.GetChild(5).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,3.1f);
			col.center=new Vector3(0,0,1.55f);

			break;

		case 4:
			poteauActif=gameObject.transform.GetChild(3).gameObject;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			poteauActif.SetActive(true);
			
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			gameObject.transform.GetChild(5).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,4.1f);
			col.center=new Vector3(0,0,2.05f);

			break;

		case 5:
			poteauActif=gameObject.transform.GetChild(4).gameObject;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(5).gameObject.SetActive(false);
			poteauActif.SetActive(true);
			
			col.size=new Vector3(0.5f,0.5f,5.1f);
			col.center=new Vector3(0,0,2.55f);

			break;

		case 6:
			poteauActif=gameObject.transform.GetChild(5).gameObject;
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			poteauActif.SetActive(true);
			
			col.size=new Vector3(0.5f,0.5f,6.1f);
			col.center=new Vector3(0,0,3.05f);

			break;

		// Any other value shows the height-1 variant with a 6.1 collider, while taille keeps the
		// value passed in.
		default:
			poteauActif=gameObject.transform.GetChild(0).gameObject;
			poteauActif.SetActive(true);
			
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);

			col.size=new Vector3(0.5f,0.5f,6.1f);
			col.center=new Vector3(0,0,3.55f);

			break;
	}
	}

	/// <summary>
	/// The volley variant for height n is child n-2 among five children, so heights start at 2 and
	/// smaller values are raised to 2. Values above 6 set taille but leave the children and
	/// collider unchanged. Collider sizing matches changeHauteur: height 4 gives 4.1 centred at
	/// 2.05.
	/// </summary>
	public void changeHauteurVolley (int hauteur) {

		if (hauteur < 2) {
			hauteur=2;
		}

		taille=hauteur;
		BoxCollider col=gameObject.GetComponent<BoxCollider>();

		switch(hauteur)
		{
		case 2:
			poteauActif=gameObject.transform.GetChild(0).gameObject;
			poteauActif.SetActive(true);
			
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,2.1f);
			col.center=new Vector3(0,0,1.05f);

			break;

		case 3:
			poteauActif=gameObject.transform.GetChild(1).gameObject;
			poteauActif.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,3.1f);
			col.center=new Vector3(0,0,1.55f);

			break;

		case 4:
			poteauActif=gameObject.transform.GetChild(2).gameObject;
			poteauActif.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);

			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,4.1f);
			col.center=new Vector3(0,0,2.05f);

			break;

		case 5:
			poteauActif=gameObject.transform.GetChild(3).gameObject;
			poteauActif.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);

			gameObject.transform.GetChild(4).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,5.1f);
			col.center=new Vector3(0,0,2.55f);

			break;

		case 6:
			poteauActif=gameObject.transform.GetChild(4).gameObject;
			poteauActif.SetActive(true);
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
			gameObject.transform.GetChild(2).gameObject.SetActive(false);
			gameObject.transform.GetChild(3).gameObject.SetActive(false);
			
			col.size=new Vector3(0.5f,0.5f,6.1f);
			col.center=new Vector3(0,0,3.05f);

			break;
		}

	}

	/// <summary>
	/// Flips bPareBallon, marks the poteau as customised, and retargets its height: the pare-ballon
	/// height when turning on, the frame height when turning off. Example: pair [4, 2] gives 4 on
	/// and 2 off.
	/// </summary>
	public void switchPareBallon () { // gestion du pare-ballon localisé sur clic sur poteau
		bPersonnalise = true;
		bPareBallon = !bPareBallon;
		int[] hauteursPBCadres = recupTaillePareBallon ();
		int hautCadresEtat;

		if (bPareBallon == true) {
			hautCadresEtat = hauteursPBCadres [0];
		} 
		else {
			hautCadresEtat = hauteursPBCadres [1];
		}

		// A zero pare-ballon default falls back to the frame height instead of resizing to 0.
		if (hautCadresEtat == 0) {
			hautCadresEtat = hauteursPBCadres [1];
		}
			
		// but poteaux are set to 3 for anything below 4. For example, turning off with frame
		// height 2 still gives 3.
		if (bBut == true && hautCadresEtat<4) {
			hautCadresEtat = 3;
		}
		
		if (bVolley == false) {
			changeHauteur (hautCadresEtat);
		} 
		else {
			changeHauteurVolley (hautCadresEtat);
		}

		// Re-evaluated after the resize because the mask depends on the new taille.
		lancerAffMasquePB ();
	}

	/// <summary>
	/// Returns [pare-ballon height, frame height] for this poteau's place. The pare-ballon height
	/// is this structure's Global default, or the larger of it and the adjoining structure's
	/// default at ends and corners. The frame height is the larger of the neighbouring grids'
	/// heights; an end poteau uses the adjoining structure's first or last grid for the side it
	/// lacks.
	/// </summary>
	int[] recupTaillePareBallon () { // gestion des préférences de pare-ballon

		int hautPBClamp;
		int hautCadresClamp;

		switch(palissadeFronton)
		{
		case 0:
			// First end of palissade 0, next to FrontonGauche. Only the grid in direction 1 is
			// looked up on this structure.
			if (iDernierPremier==-1) {
				hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut0,Global.hauteurPareBallonDefaut2);
				// Example: FrontonGauche's first grid at 3 and the next grid at 2 give frame
				// height 3.
				hautCadresClamp = Mathf.Max(GameObject.Find("FrontonGauche").GetComponent<fronton>().premiereGrille.taille,paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice,1));
			}
			else if (iDernierPremier==1) {
				hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut0,Global.hauteurPareBallonDefaut3);
				hautCadresClamp = Mathf.Max(GameObject.Find("FrontonDroite").GetComponent<fronton>().premiereGrille.taille,paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice,-1));
			}
			else { //droit
				// When angles sit outside the palissades, indice 5 and tabBase.Length-5 are
				// corners that also take the matching fronton's pare-ballon default.
				if (Global.angleType > 0 && Global.bAnglesDansPalissade == false) {

					int longueurBase = paliFrontonObjet.GetComponent<palissade> ().tabBase.Length;

					if (indice == 5 || indice == longueurBase-5) { //corner
						if (indice == 5) { //corner right
							hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut2,Global.hauteurPareBallonDefaut0);
							hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
						} else { //corner left

							hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut3,Global.hauteurPareBallonDefaut0);
							hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
						} 
					}
					
					else { 
						hautPBClamp = Global.hauteurPareBallonDefaut0;
						hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
					}
					
				} else {
					hautPBClamp = Global.hauteurPareBallonDefaut0;
					hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
				}
			}

			break;

		case 1:
			// Palissade 1 reads the frontons' derniereGrille where palissade 0 reads
			// premiereGrille.
			if (iDernierPremier==-1) {
				hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut1,Global.hauteurPareBallonDefaut2);
				hautCadresClamp = Mathf.Max(GameObject.Find("FrontonGauche").GetComponent<fronton>().derniereGrille.taille,paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice,1));
			}
			else if (iDernierPremier==1) {
				hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut1,Global.hauteurPareBallonDefaut3);
				hautCadresClamp = Mathf.Max(GameObject.Find("FrontonDroite").GetComponent<fronton>().derniereGrille.taille,paliFrontonObjet.GetComponent<palissade>().getHauteurPrecNextGrille(indice,-1));
			}
			else { //droit
				if (Global.angleType > 0 && Global.bAnglesDansPalissade == false) {

					int longueurBase = paliFrontonObjet.GetComponent<palissade> ().tabBase.Length;

					if (indice == 5 || indice == longueurBase-5) { //corner
						if (indice == 5) { //corner right
							hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut2,Global.hauteurPareBallonDefaut1);
							hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
						} else { //corner left
							hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut3,Global.hauteurPareBallonDefaut1);
							hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
						} 
					}
					
					else { 
						hautPBClamp = Global.hauteurPareBallonDefaut1;
						hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
					}
					
				} else {
					hautPBClamp = Global.hauteurPareBallonDefaut1;
					hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, -1),paliFrontonObjet.GetComponent<palissade> ().getHauteurPrecNextGrille (indice, 1));
				}
			}
			
			break;

		case 2:
			if (iDernierPremier==-1) {
				// With angles outside the palissades, the fronton end keeps its own pare-ballon
				// default. Otherwise it takes the larger of its default and palissade 0's.
				if (Global.angleType > 0 && Global.bAnglesDansPalissade == false) {
					hautPBClamp = Global.hauteurPareBallonDefaut2;
					hautCadresClamp = GameObject.Find("PalissadeHaut").GetComponent<palissade>().premiereGrille.taille;
				}
				else {
					hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut2,Global.hauteurPareBallonDefaut0);
					hautCadresClamp = GameObject.Find("PalissadeHaut").GetComponent<palissade>().premiereGrille.taille;
				}
				// The fronton's own neighbouring grid is then compared. For example, a palissade
				// grid of 2 and a next grid of 3 give 3.
				hautCadresClamp = Mathf.Max(hautCadresClamp,paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,1));
			}
			else if (iDernierPremier==1) {
				if (Global.angleType > 0 && Global.bAnglesDansPalissade == false) {
					hautPBClamp = Global.hauteurPareBallonDefaut2;
					hautCadresClamp = GameObject.Find("palissadeBas").GetComponent<palissade>().premiereGrille.taille;
				}
				else {
					hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut2,Global.hauteurPareBallonDefaut1);
					hautCadresClamp = GameObject.Find("palissadeBas").GetComponent<palissade>().premiereGrille.taille;
				}
				hautCadresClamp = Mathf.Max(hautCadresClamp,paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,-1));
			}
			else {
				hautPBClamp = Global.hauteurPareBallonDefaut2;
				hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,1),paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,-1));
			}

			break;

		case 3:

			// Fronton 3 mirrors fronton 2 using the palissades' derniereGrille.
			if (iDernierPremier==-1) {
				if (Global.angleType > 0 && Global.bAnglesDansPalissade == false) {
					hautPBClamp = Global.hauteurPareBallonDefaut3;
					hautCadresClamp = GameObject.Find("PalissadeHaut").GetComponent<palissade>().derniereGrille.taille;
				}
				else {
					hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut3,Global.hauteurPareBallonDefaut0);
					hautCadresClamp = GameObject.Find("PalissadeHaut").GetComponent<palissade>().derniereGrille.taille;
				}
				hautCadresClamp = Mathf.Max(hautCadresClamp,paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,1));
			}
			else if (iDernierPremier==1) {
				if (Global.angleType > 0 && Global.bAnglesDansPalissade == false) {
					hautPBClamp = Global.hauteurPareBallonDefaut3;
					hautCadresClamp = GameObject.Find("palissadeBas").GetComponent<palissade>().derniereGrille.taille;
				}
				else {
					hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut3,Global.hauteurPareBallonDefaut1);
					hautCadresClamp = GameObject.Find("palissadeBas").GetComponent<palissade>().derniereGrille.taille;
				}
				hautCadresClamp = Mathf.Max(hautCadresClamp,paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,-1));
			}
			else {
				hautPBClamp = Global.hauteurPareBallonDefaut3;
				hautCadresClamp = Mathf.Max(paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,1),paliFrontonObjet.GetComponent<fronton>().getHauteurPrecNextGrille(indice,-1));
			}

			break;

		default:

			if (iDernierPremier==-1) {
				hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut0,Global.hauteurPareBallonDefaut2);
			}
			else if (iDernierPremier==1) {
				hautPBClamp = Mathf.Max (Global.hauteurPareBallonDefaut0,Global.hauteurPareBallonDefaut3);
			}
			else {
				hautPBClamp = Global.hauteurPareBallonDefaut0;
			}
				hautCadresClamp=Global.hauteurCadresDefaut0;

			break;
		}

		int[] retour= new int[2];
		retour [0] = hautPBClamp;
		retour [1] = hautCadresClamp;

		return retour;
	}

	/// <summary>
	/// Hides all five attachment children, then, if asked, acts on the pare-ballon height p.
	/// Without a pare-ballon it shows child p-2; with one it raises the poteau to p instead. For p
	/// of 2 or 3 this happens only when the frame height is below p, 4 to 6 always act, and other
	/// values do nothing. GetComponentInChildren finds only an active poteauAttaches, and without
	/// one nothing changes.
	/// </summary>
	public void affMasqueAttaches(bool bAfficher) {
		poteauAttaches scriptPoteauAtt = gameObject.GetComponentInChildren<poteauAttaches> ();
		if (scriptPoteauAtt!=null) {
			scriptPoteauAtt.transform.GetChild(0).gameObject.SetActive (false);
			scriptPoteauAtt.transform.GetChild(1).gameObject.SetActive (false);
			scriptPoteauAtt.transform.GetChild(2).gameObject.SetActive (false);
			scriptPoteauAtt.transform.GetChild(3).gameObject.SetActive (false);
			scriptPoteauAtt.transform.GetChild(4).gameObject.SetActive (false);

			if (bAfficher) {
				int[] hauteursPBCadres = recupTaillePareBallon ();

				if (bPareBallon == false) {
					switch (hauteursPBCadres [0]) {
					case 2:
						if (hauteursPBCadres [1] < hauteursPBCadres [0]) {
							scriptPoteauAtt.transform.GetChild (0).gameObject.SetActive (true);
						}
						break;
					case 3:
						if (hauteursPBCadres [1] < hauteursPBCadres [0]) {
							scriptPoteauAtt.transform.GetChild (1).gameObject.SetActive (true);
						}
						break;
					case 4:
						scriptPoteauAtt.transform.GetChild (2).gameObject.SetActive (true);
						break;
					case 5:
						scriptPoteauAtt.transform.GetChild (3).gameObject.SetActive (true);
						break;
					case 6:
						scriptPoteauAtt.transform.GetChild (4).gameObject.SetActive (true);
						break;
					}
				} 
				else {
					// Example: pair [4, 2] with the pare-ballon on resizes to 4, while [3, 3]
					// leaves the height alone.
					switch (hauteursPBCadres [0]) {
					case 2:
						if (hauteursPBCadres [1] < hauteursPBCadres [0]) {
							if (bVolley == false) {
								changeHauteur (2);
							} 
							else {
								changeHauteurVolley (2);
							}
						}
						break;
					case 3:
						if (hauteursPBCadres [1] < hauteursPBCadres [0]) {
							if (bVolley == false) {
								changeHauteur (3);
							} 
							else {
								changeHauteurVolley (3);
							}
						}
						break;
					case 4:
						if (bVolley == false) {
							changeHauteur (4);
						} 
						else {
							changeHauteurVolley (4);
						}
						break;
					case 5:
						if (bVolley == false) {
							changeHauteur (5);
						} 
						else {
							changeHauteurVolley (5);
						}
						break;
					case 6:
						if (bVolley == false) {
							changeHauteur (6);
						} 
						else {
							changeHauteurVolley (6);
						}
						break;
					}
				}
			}
		}
	}
}
