using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

// Manager gérant la communication entre les différentes parties de l'application.
public class Global : MonoBehaviour
{

    // Variables liées à la licence du logiciel
    public static bool bAdmin = false;			// Passer à true si l'utilisateur a une licence "admin".
    /// <summary>
    /// This is 0 until the first save and 1 after it. The limited licence relies on this value.
    /// </summary>
    public static int nbSave = 0;				// 0 si jamais sauvegardé, 1 si déjà sauvegardé. -> Pour la licence limitée.

    // Variable liée à un refresh conditionnel de l'interface UI.
    public static bool bRechargeUI = true;		// Passer à true si l'on peut donner un refresh de l'UI. (à désactiver dans certains cas, p.ex. à l'ouverture d'une sauvegarde).

    // Variable liée à l'affichage des pistes de volley.
    public static bool bVolley = true;			// Passer à true pour afficher les pistes de volley.

    // Variables liées aux buts brésiliens.
    public static bool bButBresilienGauche = false;		// Passer à true pour afficher le but brésilien côté gauche.
    public static bool bButBresilienDroite = false;		// Passer à true pour afficher le but brésilien côté droit.
    public static int largeurButBresilienDroite = 100;	// Définir la largeur du but brésilien de droite.
    public static int largeurButBresilienGauche = 100;	// Définir la largeur du but brésilien de gauche.
    /// <summary>
    /// 1 means an outward angle and 2 an inward angle.
    /// </summary>
    public static int angleType = 2;					// Définir le type d'angle (sortant = 1, rentrant = 2).
    public static bool bAnglesDansPalissade = true;		// Les angles sont positionnés dans la palissade (true) ou non (false).

    // Hashtables pour stocker les informations de tailles des différents objets (pour les accroches magnétiques), et de les placer virtuellement.
    public static System.Collections.Hashtable tailleObjets = new System.Collections.Hashtable();	// Information liée à la largeur des objets
    public static System.Collections.Hashtable profondeurObjets = new System.Collections.Hashtable();	// Information liée à la profondeur des objets
    public static bool etatEffacement = false;	// Variable liée à la possibilité de supprimer des grilles de clôture (mode Effacer).

    // Variables liées à l'affichage d'un pare-filets entre les paliers.
    public static bool bPareFilet = false;	// Variable pour afficher les filets dans l'UI
    public static int hauteurPareBallonDefaut0 = 0;	//Défini la hauteur pour le pare-filet entre les paliers du haut du terrain
    public static int hauteurPareBallonDefaut1 = 0;	//Défini la hauteur pour le pare-filet entre les paliers du bas du terrain
    public static int hauteurPareBallonDefaut2 = 0;	//Défini la hauteur pour le pare-filet entre les paliers de la gauche du terrain
    public static int hauteurPareBallonDefaut3 = 0;	//Défini la hauteur pour le pare-filet entre les paliers de la droite du terrain

    // Variable liée à l'affichage des platines pour les panneaux.
    public static bool bPlatine = true;	// Passer à true pour voir les platines. (Elles sont placées au-dessus des panneaux)

    // Variables liées aux textes renseignés par l'utilisateur dans le logiciel.
    public static int accessoireDepassePisteHaut = 0;  // Prend la valeur de saisie de la distance du premier accessoire vis-à-vis de la piste (côté haut).
    public static int accessoireDepassePisteBas = 0;	// Prend la valeur de saisie de la première distance du premier accessoire de la piste(côté bas).
    public static int hauteurCadresDefaut0 = 1;	// Prend/retourne une valeur par défaut pour la hauteur des cadres (haute palissade).
    public static int hauteurCadresDefaut1 = 1;	// Prend/retourne une valeur par défaut pour la hauteur des cadres (basse palissade).
    public static int hauteurCadresDefaut2 = 2;	// Prend/retourne une valeur par défaut pour la hauteur des cadres (gauche).
    public static int hauteurCadresDefaut3 = 2;	// Prend/retourne une valeur par défaut pour la hauteur des cadres (droite).

    public static bool bPanierBasketLateralGauche = false;	// Passer à true pour afficher un panier de basket latéral gauche.
    public static bool bPanierBasketLateralDroite = false;	// Passer à true pour afficher un panier de basket latéral droit.
    public static int hauteurPanierBasketLateralGauche = 1;	// Prend/retourne une valeur par défaut pour la hauteur des paniers de basket latéraux gauche.
    public static int hauteurPanierBasketLateralDroite = 0;	// Prend/retourne une valeur par défaut pour la hauteur des paniers de basket latéraux droite.
    public static bool bPanierBasketGauche = false;	// Passer à true pour afficher un panier de basket côté gauche.
    public static bool bPanierBasketDroite = false;	// Passer à true pour afficher un panier de basket côté droit.
    public static int hauteurPanierBasketGauche = 0;	// Prend/retourne une valeur par défaut pour la hauteur des paniers de basket gauche.
    public static int hauteurPanierBasketDroite = 0;	// Prend/retourne une valeur par défaut pour la hauteur des paniers de basket droite.
    public static int espaceBasket = 600;	// Stocke/retourne une valeur par défaut pour l'espace entre les paniers de basket (600 par défaut).

    // Variables liées aux grilles.
    public Camera cameraMain;	// Variable pour la caméra principale.
    public static int typeGrille = 0;	// Variable pour stocker le type de grille souhaité lors du placement
    public static grille grilleSelec = null;	// Stocke la grille sélectionnée par l'utilisateur
    public static poteau poteauSelec = null;	// Stocke le poteau sélectionné par l'utilisateur

    // Variable liées aux Pare-Ballons (c'est-à-dire partie haute de la grille).
    public static bool bModePareBallon = false;	// Activer ce boolean pour activer le mode "Pare-Ballons" lors du placement des nouvelles grilles

    // Stockage des couleurs utilisées dans l'application.
    public static UnityEngine.Color[] tabCouleur = new Color[28];	// Stockage des couleurs RAL utilisées
    public static string[] tabNomCouleur = new string[28];	// Stockage des noms des couleurs RAL utilisées

    // Liste des couleurs spécifiques pour donner un choix à l'utilisateur.
    public static UnityEngine.Color[] couleursPiste = new Color[] { 	tabCouleur[12]/*1 Red Indian*/	};	// Stockage des 1 couleur(s) disponible(s) de la piste.
    public static string[] sCouleursPiste = new string[] { tabNomCouleur[12]	};	// Stockage des noms des 1 couleur(s) disponible(s) de la piste.
    public static UnityEngine.Color[] couleursTerrain = new Color[] { 	tabCouleur[13] /*0 Enrobé gris*/,
                                                                        tabCouleur[14] /*1 Gazon synthétique */,
                                                                        tabCouleur[15] /*2 Pacific Green*/,
                                                                        tabCouleur[16] /*3 Blue Night*/,
                                                                        tabCouleur[17] /*4 Ocean Blue*/,
                                                                        tabCouleur[12] /*5 Red Indian*/,
                                                                        tabCouleur[18] /*6 Mint Green*/,
                                                                        tabCouleur[19] /*7 Green Stone*/,
                                                                        tabCouleur[20] /*8 Red Rubis*/,
                                                                        tabCouleur[21]	/*9 Cream Toffee*/};	// Stockage des 10 couleurs disponibles du terrain.
    public static string[] sCouleursTerrain = new string[] { 	tabNomCouleur[13],
                                                                tabNomCouleur[14],
                                                                tabNomCouleur[15],
                                                                tabNomCouleur[16],
                                                                tabNomCouleur[17],
                                                                tabNomCouleur[12],
                                                                tabNomCouleur[18],
                                                                tabNomCouleur[19],
                                                                tabNomCouleur[20],
                                                                tabNomCouleur[21]	};	// Stockage des noms des 10 couleurs disponibles du terrain.
    public static UnityEngine.Color[] couleursRaquette = new Color[] { 	tabCouleur[15] /*0 Pacific Green*/,
                                                                        tabCouleur[16] /*1 Blue Night*/,
                                                                        tabCouleur[17] /*2 Ocean Blue*/,
                                                                        tabCouleur[12] /*3 Red Indian*/,
                                                                        tabCouleur[18] /*4 Mint Green*/,
                                                                        tabCouleur[19] /*5 Green Stone*/,
                                                                        tabCouleur[20] /*6 Red Rubis*/,
                                                                        tabCouleur[21]	/*7 Cream Toffee*/	};	// Stockage des 8 couleurs disponibles de la raquette.
    public static string[] sCouleursRaquette = new string[] { 	tabNomCouleur[15],
                                                                tabNomCouleur[16],
                                                                tabNomCouleur[17],
                                                                tabNomCouleur[12],
                                                                tabNomCouleur[18],
                                                                tabNomCouleur[19],
                                                                tabNomCouleur[20],
                                                                tabNomCouleur[21]	};	// Stockage des noms des 8 couleurs disponibles de la raquette.
    public static UnityEngine.Color[] couleursPF = new Color[] {    tabCouleur[13] /*0 Enrobé gris*/,
                                                                    tabCouleur[1] /*1 Orange*/,
                                                                    tabCouleur[5] /*2 Bleu*/,
                                                                    tabCouleur[4] /*3 Bleu*/,
                                                                    tabCouleur[3] /*4 Bordeaux*/	};	// Stockage des 5 couleurs disponibles du petit filet.
    public static string[] sCouleursPF = new string[] {     tabNomCouleur[13],
                                                            tabNomCouleur[1],
                                                            tabNomCouleur[5],
                                                            tabNomCouleur[4],
                                                            tabNomCouleur[3]	};	// Stockage des noms des 5 couleurs disponibles du petit filet.
    public static UnityEngine.Color[] couleursBois = new Color[] { 	tabCouleur[22] /*Pin du nord*/,
                                                                    tabCouleur[23] /*Sapelli*/	};	// Stockage des 2 couleurs disponibles des poteaux en bois.
    public static string[] sCouleursBois = new string[] { 	tabNomCouleur[22],
                                                            tabNomCouleur[23]	};	// Stockage des noms des 2 couleurs disponibles des poteaux en bois.
    public static Color[] couleursBoisIcones = new Color[2];	// Stockage des 2 couleurs disponibles des icônes qui ressemblent au bois.
    public static UnityEngine.Color[] couleursPlastique = new Color[] { 	tabCouleur[24] /*Noir*/,
                                                                            tabCouleur[25] /*Gris*/,
                                                                            tabCouleur[26]/*Marron*/	};	// Stockage des 3 couleurs disponibles pour le plastique.
    public static string[] sCouleursPlastique = new string[] { tabNomCouleur[24], tabNomCouleur[25], tabNomCouleur[26]	};	// Stockage des noms des 3 couleurs disponibles pour le plastique.
    public static UnityEngine.Color[] couleursPlastiqueIcones = new Color[] { tabCouleur[24], tabCouleur[25], tabCouleur[26]	};	// Stockage des 3 couleurs disponibles des icônes en plastique.
    public static UnityEngine.Color couleurInox;	// Inox
    public static string sCouleurInox;	// Inox

    // Variables liées à l'édition des clôtures de l'UI.
    public static bool bGrillesEditables = false;	// Passer à true pour autoriser l'utilisation de l'UI d'édition des grilles.
    public static bool bPoteauxEditables = false;	// Passer à true pour autoriser l'utilisation de l'UI d'édition des poteaux.

    // Variables liées aux accessoires.
    public static bool bDragAccessoire = false;	// Passer à true lors du début du drag d'un accessoire
    public static bool bDragAccessoireLache = false;	// Passer à true lors du lâché d'un accessoire
    public static int tailleAccessoireInsert = 2;	// Modifie temporairement la taille d'accessoires insérés dans la palissade (plus spécifiquement pour l'insertion des accessoires PMR doubles)
    /// <summary>
    /// 1 means the top palisade and 2 the bottom one. 0 means no drop is in progress.
    /// </summary>
    public static int iAccessoirePalissade = 0;	// Retourne/Prend la valeur selon que l'accessoire droppé soit dans la palissade du haut (1) ou dans celle du bas (2) millimiser les calculs lors de la pose d'accessoires
    public static GameObject CapteurReceptionAccessoire = null;	// Permet de réceptionner un accessoire droppé dans la palissade
    public GameObject alerteGrilleEditable;		// Passer à true pour afficher l'alerte (panel) de l'édition des grilles.
    public GameObject alertePoteauEditable;		// Passer à true pour afficher l'alerte (panel) de l'édition des poteaux.
    public GameObject alerteGrilleTropGrande;		// Alerte (panel) d'une grille trop grande.

    // Variables liées aux buts.
    public static int butGaucheRemplissageCoteGauche = 0;			// Retourne/Défini la valeur de remplissage du but gauche (côté gauche).
    public static int butGaucheRemplissageCoteDroite = 0;			// Retourne/Défini la valeur de remplissage du but gauche (côté droit).
    public static int butDroiteRemplissageCoteGauche = 0;			// Retourne/Défini la valeur de remplissage du but droit (côté gauche).
    public static int butDroiteRemplissageCoteDroite = 4;			// Retourne/Défini la valeur de remplissage du but droit (côté droit).
    public static int butGaucheRemplissageHaut = 0;			// Retourne/Défini la valeur de remplissage de la surface d'en haut du but gauche.
    public static int butGaucheRemplissageBas = 0;			// Retourne/Défini la valeur de remplissage de la surface d'en bas du but gauche.
    public static int butDroiteRemplissageHaut = 0;			// Retourne/Défini la valeur de remplissage de la surface d'en haut du but droit.
    public static int butDroiteRemplissageBas = 0;			// Retourne/Défini la valeur de remplissage de la surface d'en bas du but droit.

public GameObject cameraUI;	// Variable liée à la caméra UI.
    public GameObject cameraOculus;	// Variable liée à la caméra Oculus.
    public palissade palissadeHaut;	// Variable liée à la palissade haute.
    public palissade palissadeBas;	// Variable liée à la palissade basse.
    public fronton frontonGauche;	// Variable liée au fronton de gauche.
    public fronton frontonDroite;	// Variable liée au fronton de droite.
    public static bool bPanneauOuvert = false;	// Variable indiquant la présence d'un panneau latéral.
    /// <summary>
    /// 2 means the left side. Goal setters send any other value to the right goal.
    /// </summary>
    public static int coteTerrainChoisi = 2;	// Variable liée au côté du terrain choisi pour la pose de la clôture.
    /// <summary>
    /// This is an instance field, not a static one. It is not touched by restartGame, but it
    /// returns to 2 when the scene reloads.
    /// </summary>
    private int coteButChoisi = 2; 	// Variable liée au côté du but choisi pour la pose de la clôture (1 = côté gauche, 2 = côté droit).
    public static bool bAccessoiresEffacables = false;	// Variable liée à la capacité de supprimer les accessoires posés dans les palissades.
    public static bool bBloquerCamera = false;	//  Variable liée a la rotation automatique de la caméra.
    public static bool saveAndQuit = false;	// Variable liée à l'état de la sauvegarde (permet l'exit ou non)
    public static bool bBloquerNouveau = false;// Variable bloquant la fonction nouveau pour ne pas se planter
    public Material matEntretoises;	// Matériaux des entretoises.
    public Material matEntretoisesCacheVis;	// Matériaux des entretoises vis.
    public static bool bEntretoiseVisible = false;	// Variable indiquant l'état global d'affichage des entretoises.
    public CanvasGroup canvasGroupAfficherDim;		// Canvas group lié à l'option H/L.
    public CanvasGroup canvasGroupAfficherMasquage;	// Canvas group lié à l'option Masquage.
    public Toggle ToggleAfficherPalissadesSeules;				// Affichage des palissades seules
    public Toggle ToggleAfficherFrontonsSeuls;				// Affichage des buts seuls

    // Méthode d'initialisation des variables durant le 1er tick du jeu.
    void Awake()
    {
        // This is reset on every Awake, so the limited-licence save counter also returns to 0
        // after restartGame reloads the scene.
        nbSave = 0;
        // The app always starts on the UI camera. Only the Ctrl+G handler in Update turns on the
        // Oculus camera.
        cameraOculus.SetActive(false);

        // HashTable des tailles (access) 
        tailleObjets["poteau1"] = 10;
        tailleObjets["poteauVolley"] = 10;
        tailleObjets["poteauBut"] = 10;
        tailleObjets["grille1m"] = 100;
        tailleObjets["grille1m55"] = 155;
        tailleObjets["grille2m"] = 200;
        tailleObjets["butBresilien1m"] = 100;
        tailleObjets["butBresilien1m1"] = 100;
        tailleObjets["butBresilien2m"] = 200;
        tailleObjets["grilleAngleDroit"] = 110;
        tailleObjets["grilleAngleRond"] = 100;
        tailleObjets["grilleAngleRondBas"] = 100;
        tailleObjets["but"] = 310;
        tailleObjets["accessoirePortail1m"] = 100;
        tailleObjets["accessoirePortail2m"] = 200;
        tailleObjets["accessoirePortail3m"] = 300;
        tailleObjets["accessoirePMR2m"] = 200;
        tailleObjets["accessoirePMR22m"] = 200;
        tailleObjets["poteauBasket"] = 10;
        tailleObjets["accessoireBanc"] = 200;
        tailleObjets["accessoireAppuiVelo"] = 100;
        tailleObjets["accessoirePoubelle"] = 50;
        tailleObjets["accessoireRackVelo"] = 100;

        // HashTable pour la gestion de la profondeur des accroches
        profondeurObjets["butBresilien1m"] = 60;
        profondeurObjets["butBresilien1m1"] = 30;
        profondeurObjets["butBresilien2m"] = 100;
        profondeurObjets["accessoirePMR"] = 163;
        profondeurObjets["accessoirePMR2"] = 163;
        profondeurObjets["accessoireBanc"] = 80;
        profondeurObjets["accessoirePoubelle"] = 80;

        // Liste des couleurs RAL disponibles + Gris Inox
        tabCouleur[0] = new Color(0.976f, 0.659f, 0, 1); tabNomCouleur[0] = "Jaune - RAL 1003";// jaune signalisation
        tabCouleur[1] = new Color(0.965f, 0.47f, 0.157f, 1); tabNomCouleur[1] = "Orange - RAL 2003";						// orange pastel
        tabCouleur[2] = new Color(0.655f, 0.161f, 0.125f, 1); tabNomCouleur[2] = "Rouge - RAL 3000";							// rouge feu
        tabCouleur[3] = new Color(0.42f, 0.11f, 0.137f, 1); tabNomCouleur[3] = "Bordeaux - RAL 3004";							// rouge pourpre
        tabCouleur[4] = new Color(0, 0.31f, 0.486f, 1); tabNomCouleur[4] = "Bleu - RAL 5010";									// bleu gentiane
        tabCouleur[5] = new Color(0, 0.49f, 0.69f, 1); tabNomCouleur[5] = "Bleu - RAL 5015";									// bleu ciel
        tabCouleur[6] = new Color(0.07f, 0.26f, 0.196f, 1); tabNomCouleur[6] = "Vert - RAL 6005";								// vert mousse
        tabCouleur[7] = new Color(0.38f, 0.6f, 0.231f, 1); tabNomCouleur[7] = "Vert - RAL 6018";								// vert jaunâtre
        tabCouleur[8] = new Color(0.31f, 0.325f, 0.345f, 1); tabNomCouleur[8] = "Gris - RAL 7015";								// gris ardoise
        tabCouleur[9] = new Color(0.596f, 0.62f, 0.631f, 1); tabNomCouleur[9] = "Gris - RAL 7040";								// gris fenêtre
        tabCouleur[10] = new Color(0.945f, 0.925f, 0.882f, 1); tabNomCouleur[10] = "Blanc - RAL 9010";							// blanc pur
        tabCouleur[11] = new Color(0.153f, 0.161f, 0.169f, 1); tabNomCouleur[11] = "Noir - RAL 9011";							// noir graphite
        tabCouleur[12] = new Color(0.553f, 0.235f, 0.294f, 1); tabNomCouleur[12] = "Red Indian - RAL 4002";						// rouge mauve
        tabCouleur[13] = new Color(0.196f, 0.22f, 0.243f, 1); tabNomCouleur[13] = "Enrobé gris";							// enrobé gris
        tabCouleur[14] = new Color(0.321f, 0.533f, 0.18f, 1); tabNomCouleur[14] = "Gazon synthétique";						// gazon synthétique
        tabCouleur[15] = new Color(0.016f, 0.404f, 0.459f, 1); tabNomCouleur[15] = "Pacific Green";							// Pacific Green
        tabCouleur[16] = new Color(0.07f, 0.298f, 0.431f, 1); tabNomCouleur[16] = "Blue Night";								// Blue Night
        tabCouleur[17] = new Color(0.106f, 0.416f, 0.659f, 1); tabNomCouleur[17] = "Ocean Blue";								// Ocean Blue
        tabCouleur[18] = new Color(0.008f, 0.408f, 0.341f, 1); tabNomCouleur[18] = "Mint Green";								// Mint Green
        tabCouleur[19] = new Color(0.086f, 0.192f, 0.192f, 1); tabNomCouleur[19] = "Green Stone";								// Green Stone
        tabCouleur[20] = new Color(0.349f, 0.18f, 0.184f, 1); tabNomCouleur[20] = "Red Rubis";								// Red Rubis
        tabCouleur[21] = new Color(0.694f, 0.533f, 0.329f, 1); tabNomCouleur[21] = "Cream Toffee";								// Cream Toffee
        tabCouleur[22] = new Color(0.823f, 0.823f, 0.823f, 1); tabNomCouleur[22] = "Pin du nord";								// Pin du nord
        tabCouleur[23] = new Color(0.761f, 0.576f, 0.576f, 1); tabNomCouleur[23] = "Sapelli";									// Sapelli
        tabCouleur[24] = new Color(0.0f, 0.0f, 0.0f, 1); tabNomCouleur[24] = "Noir";											// Plastique noir
        tabCouleur[25] = new Color(0.361f, 0.361f, 0.361f, 1); tabNomCouleur[25] = "Gris";										// Plastique gris
        tabCouleur[26] = new Color(0.223f, 0.118f, 0.118f, 1); tabNomCouleur[26] = "Marron";									// Plastique marron
        tabCouleur[27] = new Color(0.776f, 0.808f, 0.823f, 1); tabNomCouleur[27] = "Inox";										// Inox

        // This must come after the tabCouleur/tabNomCouleur fill above, because attribCouleurs
        // copies values out of those tables rather than keeping references to them.
        attribCouleurs();	// Attribution des couleurs souhaitées dans les variables globales.
    }

    // Méthode d'assignation des couleurs souhaitées disponibles à l'utilisateur.
    void attribCouleurs()
    {
        // Piste
        couleursPiste[0] = tabCouleur[12];/*1 Red Indian*/ sCouleursPiste[0] = tabNomCouleur[12];

        // Sol
        couleursTerrain[0] = tabCouleur[13];/*0 Enrobé gris*/ sCouleursTerrain[0] = tabNomCouleur[13];
        couleursTerrain[1] = tabCouleur[14];/*1 Gazon synthétique */ sCouleursTerrain[1] = tabNomCouleur[14];
        couleursTerrain[2] = tabCouleur[15];/*2 Pacific Green*/ sCouleursTerrain[2] = tabNomCouleur[15];
        couleursTerrain[3] = tabCouleur[16];/*3 Blue Night*/ sCouleursTerrain[3] = tabNomCouleur[16];
        couleursTerrain[4] = tabCouleur[17];/*4 Ocean Blue*/ sCouleursTerrain[4] = tabNomCouleur[17];
        couleursTerrain[5] = tabCouleur[12];/*5 Red Indian*/ sCouleursTerrain[5] = tabNomCouleur[12];
        couleursTerrain[6] = tabCouleur[18];/*6 Mint Green*/ sCouleursTerrain[6] = tabNomCouleur[18];
        couleursTerrain[7] = tabCouleur[19];/*7 Green Stone*/ sCouleursTerrain[7] = tabNomCouleur[19];
        couleursTerrain[8] = tabCouleur[20];/*8 Red Rubis*/ sCouleursTerrain[8] = tabNomCouleur[20];
        couleursTerrain[9] = tabCouleur[21];/*9 Cream Toffee*/ sCouleursTerrain[9] = tabNomCouleur[21];

        // Raquette
        couleursRaquette[0] = tabCouleur[15];/*0 Pacific Green*/ sCouleursRaquette[0] = tabNomCouleur[15];
        couleursRaquette[1] = tabCouleur[16];/*1 Blue Night*/ sCouleursRaquette[1] = tabNomCouleur[16];
        couleursRaquette[2] = tabCouleur[17];/*2 Ocean Blue*/ sCouleursRaquette[2] = tabNomCouleur[17];
        couleursRaquette[3] = tabCouleur[12];/*3 Red Indian*/ sCouleursRaquette[3] = tabNomCouleur[12];
        couleursRaquette[4] = tabCouleur[18];/*4 Mint Green*/ sCouleursRaquette[4] = tabNomCouleur[18];
        couleursRaquette[5] = tabCouleur[19];/*5 Green Stone*/ sCouleursRaquette[5] = tabNomCouleur[19];
        couleursRaquette[6] = tabCouleur[20];/*6 Red Rubis*/ sCouleursRaquette[6] = tabNomCouleur[20];
        couleursRaquette[7] = tabCouleur[21];/*7 Cream Toffee*/ sCouleursRaquette[7] = tabNomCouleur[21];

        // Petit filet
        couleursPF[0] = tabCouleur[13];/*0 Enrobé gris*/ sCouleursPF[0] = tabNomCouleur[13];
        couleursPF[1] = tabCouleur[1];/*1 Orange*/ sCouleursPF[1] = tabNomCouleur[1];
        couleursPF[2] = tabCouleur[5];/*2 Bleu*/ sCouleursPF[2] = tabNomCouleur[5];
        couleursPF[3] = tabCouleur[4];/*3 Bleu*/ sCouleursPF[3] = tabNomCouleur[4];
        couleursPF[4] = tabCouleur[3];/*4 Bordeaux*/ sCouleursPF[4] = tabNomCouleur[3];

        // Poteau bois
        couleursBois[0] = tabCouleur[22];/*Pin du nord*/ sCouleursBois[0] = tabNomCouleur[22];
        couleursBois[1] = tabCouleur[23];/*Sapelli*/ sCouleursBois[1] = tabNomCouleur[23];

        // Les couleurs d'affichages dans l'UI
        couleursBoisIcones[0] = new Color(0.51f, 0.423f, 0.27f, 1);
        couleursBoisIcones[1] = new Color(0.404f, 0.247f, 0.157f, 1);

        // Grille poteau
        couleursPlastique[0] = tabCouleur[24];/*Noir*/ sCouleursPlastique[0] = tabNomCouleur[24];
        couleursPlastique[1] = tabCouleur[25];/*Gris*/ sCouleursPlastique[1] = tabNomCouleur[25];
        couleursPlastique[2] = tabCouleur[26];/*Marron*/ sCouleursPlastique[2] = tabNomCouleur[26];

        // Les couleurs d'affichages dans l'UI
        couleursPlastiqueIcones[0] = tabCouleur[24];
        couleursPlastiqueIcones[1] = tabCouleur[25];
        couleursPlastiqueIcones[2] = tabCouleur[26];

        // Inox
        couleurInox = tabCouleur[27];
        sCouleurInox = tabNomCouleur[27];

        // This applies the starting visibility (bEntretoiseVisible is false, so alpha 0) as soon
        // as the colours are set.
        majEntretoises();
    }

    // Méthode d'update appelée à chaque tick du jeu.
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            // This needs Ctrl held together with the release of G, and it only acts when a headset
            // is present. Exactly one of the two cameras is switched on; if neither is active,
            // nothing changes.
            if (Input.GetKeyUp(KeyCode.G) && OVRManager.display.isPresent)
            {
                if (cameraUI.activeSelf)
                {
                    cameraUI.SetActive(false);
                    cameraOculus.SetActive(true);
                }
                else if (cameraOculus.activeSelf)
                {
                    cameraOculus.SetActive(false);
                    cameraUI.SetActive(true);
                }
            }
        }
    }


    // Méthode d'affichage des dimensions de la grille.
    public void changeAffichageGrille(bool bEtat)
    {
        if (grilleSelec != null)
        {
            // This assumes the parent of the selected grille holds the dimension display as its
            // child at index 1. A null selection is ignored.
            grilleSelec.transform.parent.GetChild(1).gameObject.SetActive(bEtat);
        }
    }

    // Méthode de switch du mode "Effacer" pour retirer des grilles posées.
    public void switchEffacerObjet()
    {
        etatEffacement = !etatEffacement;
    }

    // Méthode de changement du type de grille lors du placement du prochain snap.
    public void changeTypeGrille(int typeGrille)
    {
        // grilleSelec must not be null here. Unlike changeAffichageGrille, there is no check.
        grilleSelec.changeMesh(typeGrille);
    }

    // Méthode de changement de la hauteur de grille lors du placement du prochain snap.
    public void changeHauteurGrille(int hauteurGrille)
    {
        grilleSelec.changeHauteur(hauteurGrille, false);
    }

    // Méthode de doublement des poteaux.
    public void doublerPoteau(bool bDouble)
    {
        // poteauSelec must not be null here. There is no check.
        poteauSelec.changeDoublePoteau(bDouble);
    }

    // Méthode indiquant l'état d'activation des grilles (permet ou non l'input clavier).
    public void changeGrilleEditable(bool bEditable)
    {
        bGrillesEditables = bEditable;

        // Grille and poteau editing exclude each other. Turning editing on clears the other
        // selection; turning it off only closes panel E31.
        if (!bEditable)
            GameObject.Find("PanelE31").GetComponent<notifierAnimPanneaux>().ouvrirPanneau31(false);
        else
        {
            if (poteauSelec != null)
                desactiverPoteauSelec();

            // The shared alert panel is made visible and clickable before the grille-specific
            // alert is enabled inside it.
            CanvasGroup alertePanel = GameObject.Find("PanelAlertes").GetComponent<CanvasGroup>();
            alertePanel.alpha = 1;
            alertePanel.blocksRaycasts = true;
            alertePanel.interactable = true;
            alerteGrilleEditable.SetActive(true);
        }
    }

    // Méthode indiquant l'état d'activation des poteaux (permet ou non l'input clavier).
    public void changePoteauEditable(bool bEditable)
    {
        bPoteauxEditables = bEditable;

        if (!bEditable)
            GameObject.Find("PanelE41").GetComponent<notifierAnimPanneaux>().ouvrirPanneau41(false);
        else
        {
            // This mirrors changeGrilleEditable: enabling poteau editing drops any selected
            // grille.
            if (grilleSelec != null)
                desactiverGrilleSelec();

            CanvasGroup alertePanel = GameObject.Find("PanelAlertes").GetComponent<CanvasGroup>();
            alertePanel.alpha = 1;
            alertePanel.blocksRaycasts = true;
            alertePanel.interactable = true;
            alertePoteauEditable.SetActive(true);
        }
    }

    // Méthode de changement de la taille des accessoires insérés dans la palissade.
    public void changeTailleAccessoireInter(int valeur)
    {
        tailleAccessoireInsert = valeur;

        // The PMR drag sources are only shown and resized for size 2. The portal drag source is
        // resized for every value.
        if (valeur != 2)
        {
            GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().interactable = false;
            GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().interactable = false;
        }
        else
        {
            GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().alpha = 1;
            GameObject.Find("DragInsertAccessoirePMR").GetComponent<CanvasGroup>().interactable = true;
            GameObject.Find("DragInsertAccessoirePMR").GetComponent<scriptDragAccessoire>().changeTailleAccessoire(valeur);
            GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().alpha = 1;
            GameObject.Find("DragInsertAccessoirePMR2").GetComponent<CanvasGroup>().interactable = true;
            GameObject.Find("DragInsertAccessoirePMR2").GetComponent<scriptDragAccessoire>().changeTailleAccessoire(valeur);

        }

        GameObject.Find("DragInsertAccessoirePortail").GetComponent<scriptDragAccessoire>().changeTailleAccessoire(valeur);
    }

    // Méthode de définition du côté du but choisi.
    public void setRemplissageCotesButCoteBut(int coteBut)
    {
        coteButChoisi = coteBut;
    }

    // Méthode de remplissage du côté de but choisi.
    public void setRemplissageCotesBut(int valeur)
    {
        // coteTerrainChoisi == 2 selects the left goal (frontonGauche); any other value selects
        // the right goal. Inside each goal, coteButChoisi == 2 writes the "CoteGauche" field.
        if (coteTerrainChoisi == 2)
        {
            if (coteButChoisi == 2)
            {
                butGaucheRemplissageCoteGauche = valeur;
            }
            else
            {
                butGaucheRemplissageCoteDroite = valeur;
            }

            // coteButChoisi is passed on so the goal refreshes only the side that changed.
            frontonGauche.GetComponentInChildren<but>().majBut(coteButChoisi);
        }
        else
        {
            if (coteButChoisi == 2)
            {
                butDroiteRemplissageCoteGauche = valeur;
            }
            else
            {
                butDroiteRemplissageCoteDroite = valeur;
            }

            frontonDroite.GetComponentInChildren<but>().majBut(coteButChoisi);
        }
    }
    // Méthode de remplissage de la hauteur du but choisi.
    public void setRemplissageHautBut(int valeur)
    {
        if (coteTerrainChoisi == 2)
        {
            butGaucheRemplissageHaut = valeur;
            // majFondBut receives 1 for the top surface and 0 for the bottom one, as in
            // setRemplissageBasBut.
            frontonGauche.GetComponentInChildren<but>().majFondBut(1);
        }
        else
        {
            butDroiteRemplissageHaut = valeur;
            frontonDroite.GetComponentInChildren<but>().majFondBut(1);
        }
    }

    // Méthode de remplissage de la hauteur du but choisi.
    public void setRemplissageBasBut(int valeur)
    {
        if (coteTerrainChoisi == 2)
        {
            butGaucheRemplissageBas = valeur;
            frontonGauche.GetComponentInChildren<but>().majFondBut(0);
        }
        else
        {
            butDroiteRemplissageBas = valeur;
            frontonDroite.GetComponentInChildren<but>().majFondBut(0);
        }
    }

    public void setBasketBut(int valeur)
    {
        // This follows the same side rule as the fill setters: 2 means the left goal.
        if(coteTerrainChoisi==2)
            frontonGauche.GetComponentInChildren<but>().majPanierBasketBut(valeur);
        else
            frontonDroite.GetComponentInChildren<but>().majPanierBasketBut(valeur);

    }



    // Méthode d'indication de l'état d'ouverture du panneau latéral.
    public void switchPanneauOuvert(bool bOuvert)
    {
        bPanneauOuvert = bOuvert;
    }

    // Méthode de désactivation de la grille sélectionnée (opération manuelle).
    public void desactiverGrilleSelec()
    {
        if (grilleSelec != null)
        {
            grilleSelec.activerGrille(false);
            // The grille is deactivated before the reference is cleared, so its own visual state
            // is reset first.
            grilleSelec = null;
        }
    }

    // Méthode de désactivation du poteau sélectionné (opération manuelle).
    public void desactiverPoteauSelec()
    {
        if (poteauSelec != null)
        {
            poteauSelec.activerPoteau(false);
            poteauSelec = null;
        }
    }

    // Méthode de masquage/affichage des platines au-dessus des panneaux.
    public void switchPlatinesVisibles(bool bAfficher)
    {
        bPlatine = bAfficher;

        // FindObjectsOfType only returns active objects. Platines that are inactive right now keep
        // their old state, but bPlatine records the new choice.
        platine[] platines = (GameObject.FindObjectsOfType(typeof(platine)) as platine[]);

        foreach (platine plat in platines)
        {
            plat.masquePlatine(bAfficher);
        }
    }

    // Méthode de switch du mode "Pare-Ballons".
    public void switchModePareBallon(bool bOn)
    {
        bModePareBallon = bOn;

        // Entering ball-guard mode ends any grille or poteau edit in progress. Leaving the mode
        // changes nothing else.
        if (bOn)
        {
            // Désactiver éditions actuelles sur grilles/poteaux.
            if (grilleSelec != null)
                desactiverGrilleSelec();
            if (poteauSelec != null)
                desactiverPoteauSelec();


            // Indexes 0..3 match hauteurPareBallonDefaut0..3 and the cases of CheckGrille3m (0
            // top, 1 bottom, 2 left, 3 right). Index 2, for example, looks up
            // "ToggleHauteurPB20B".
            for (int palIndex = 0; palIndex < 4; palIndex++)
            {
                Toggle toggleHauteurPB3m = GameObject.Find("ToggleHauteurPB" + palIndex + "0B").GetComponent<Toggle>();
                // The 3 m option is greyed out and made non-interactable whenever that side
                // already has a height-3 frame, either by default or on a level-1 grille.
                if (CheckGrille3m(palIndex))
                {
                    toggleHauteurPB3m.interactable = false;
                    toggleHauteurPB3m.GetComponentInChildren<Text>().color = new Color(0.706f, 0.706f, 0.706f, 1);
                }
                else
                {
                    toggleHauteurPB3m.interactable = true;
                    toggleHauteurPB3m.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 1);
                }
            }
        }
    }

    private bool CheckGrille3m(int palifronton)
    {
        switch (palifronton)
        {
            case 0:
                // A default frame height of 3 is enough to return true without scanning the
                // grilles.
                if (hauteurCadresDefaut0 == 3)
                    return true;

                foreach (grille grill in palissadeHaut.GetComponentsInChildren<grille>())
                {
                    // On the palisades, angle grilles count only when bAnglesDansPalissade is
                    // true. The fronton cases below count every level-1 grille with no angle test.
                    if (grill.niveau == 1)
                        if (!grill.bAngle || (grill.bAngle && bAnglesDansPalissade))
                            if (grill.taille == 3)
                                return true;
                }
                return false;
            case 1:
                if (hauteurCadresDefaut1 == 3)
                    return true;

                foreach (grille grill in palissadeBas.GetComponentsInChildren<grille>())
                {
                    if (grill.niveau == 1)
                        if (!grill.bAngle || (grill.bAngle && bAnglesDansPalissade))
                            if (grill.taille == 3)
                                return true;
                }
                return false;
            case 2:
                if (hauteurCadresDefaut2 == 3)
                    return true;

                foreach (grille grill in frontonGauche.GetComponentsInChildren<grille>())
                {
                    if (grill.niveau == 1 && grill.taille == 3)
                    {
                        return true;
                    }
                }
                return false;
            case 3:
                if (hauteurCadresDefaut3 == 3)
                    return true;

                foreach (grille grill in frontonDroite.GetComponentsInChildren<grille>())
                {
                    if (grill.niveau == 1 && grill.taille == 3)
                    {
                        return true;
                    }
                }
                return false;
            default:
                return false;
        }
    }

    // Méthode de reset de l'application.
    public void restartGame()
    {
        bBloquerNouveau = false;
        bRechargeUI = true;

        // Vollley par défaut
        bVolley = true;

        // Buts brésiliens par défaut
        bButBresilienGauche = false;
        bButBresilienDroite = false;
        largeurButBresilienDroite = 100;
        largeurButBresilienGauche = 100;
        angleType = 2;

        // Aucunes grilles effaçables par défaut
        etatEffacement = false;

        // Pares-filets
        bPareFilet = false;
        hauteurPareBallonDefaut0 = 0;
        hauteurPareBallonDefaut1 = 0;
        hauteurPareBallonDefaut2 = 0;
        hauteurPareBallonDefaut3 = 0;

        // Platines présentes par défaut
        bPlatine = true;

        accessoireDepassePisteHaut = 0;
        accessoireDepassePisteBas = 0;
        hauteurCadresDefaut0 = 1;
        hauteurCadresDefaut1 = 1;
        hauteurCadresDefaut2 = 2;
        hauteurCadresDefaut3 = 2;

        bPanierBasketLateralGauche = false;
        bPanierBasketLateralDroite = false;
        hauteurPanierBasketLateralGauche = 1;
        hauteurPanierBasketLateralDroite = 0;
        bPanierBasketGauche = false;
        bPanierBasketDroite = false;
        hauteurPanierBasketGauche = 0;
        hauteurPanierBasketDroite = 0;
        espaceBasket = 600;

        typeGrille = 0;

        grilleSelec = null;
        poteauSelec = null;

        bModePareBallon = false;

        bGrillesEditables = false;
        bPoteauxEditables = false;

        tailleAccessoireInsert = 2;
        bDragAccessoire = false;
        bDragAccessoireLache = false;
        iAccessoirePalissade = 0;
        CapteurReceptionAccessoire = null;

        butGaucheRemplissageCoteGauche = 0;
        butGaucheRemplissageCoteDroite = 0;
        butDroiteRemplissageCoteGauche = 0;
        butDroiteRemplissageCoteDroite = 4;
        butGaucheRemplissageHaut = 0;
        butGaucheRemplissageBas = 0;
        butDroiteRemplissageHaut = 0;
        butDroiteRemplissageBas = 0;

        bPanneauOuvert = false;
        coteTerrainChoisi = 2;
        bEntretoiseVisible = false;
        bAccessoiresEffacables = false;
        bAnglesDansPalissade = true;

        // Loading a scene does not reset static fields. Every static that belongs to the project
        // has to be set back by hand before the reload, including the ones held by accueil.
        accueil.international = "33";
        accueil.telephone = 0;
        accueil.CodePostal = 0;
        accueil.id_projet = 0;
        accueil.ville = String.Empty;


        // This reloads scene index 0, so Awake runs again and resets nbSave, the Oculus camera,
        // the size tables and the colour catalogues.
        Application.LoadLevel(0);

    }

    public void forcerMajLigne(bool bForcer)
    {
        if (bForcer)
        {
            // Each palisade line is cleared before it is rebuilt, so a changed angle rule is
            // applied from scratch.
            palissadeHaut.RazLigne(null);
            palissadeHaut.majLigne();

            palissadeBas.RazLigne(null);
            palissadeBas.majLigne();
        }
    }

    public void switchGrilleAnglePalissade(bool bPalissade)
    {
        bAnglesDansPalissade = bPalissade;
        // This forces a rebuild because the angle rule changes which grilles belong to each
        // palisade line.
        forcerMajLigne(true);
    }

    // Méthode de switch du mode d'effacement des accessoires.
    public void switchBAccessoiresEffacables(bool bEffacable)
    {
        bAccessoiresEffacables = bEffacable;
    }


    // Méthode de changement du mode d'affichage (fullscreen/fenêtré).
    public void swithGlobal()
    {
        if (!Screen.fullScreen)
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        else
            Screen.SetResolution(960, 600, false);
    }

    public void switchSaveAndQuit()
    {
        saveAndQuit = true;
    }

    // Méthode de sortie de l'application.
    public void QuitterAppli()
    {
        Application.Quit();
    }

    /// <summary>
    /// This only clears the stored ball-guard heights. The toggles and the scene are not refreshed
    /// here.
    /// </summary>
    public void razHauteurPB()
    {
        hauteurPareBallonDefaut0 = 0;
        hauteurPareBallonDefaut1 = 0;
        hauteurPareBallonDefaut2 = 0;
        hauteurPareBallonDefaut3 = 0;
    }

    public void lancerAideVideo()
    {
        Application.OpenURL("https://www.youtube.com/watch?v=kCbqtW8AEi0");
    }

    public void switchEntretoises(bool bAfficher)
    {
        bEntretoiseVisible = bAfficher;

        majEntretoises();
    }

    /// <summary>
    /// The alpha is written to the shared materials, so every object using them is shown or hidden
    /// at once, and the change stays on the material asset. 0 hides, 1 shows.
    /// </summary>
    private void majEntretoises()
    {
        Color couleurMatGrilles = matEntretoises.color;
        Color couleurMatGrillesCache = matEntretoisesCacheVis.color;

        if (!bEntretoiseVisible)
        {
            couleurMatGrilles.a = 0;
            couleurMatGrillesCache.a = 0;
        }
        else
        {
            couleurMatGrilles.a = 1;
            couleurMatGrillesCache.a = 1;
        }

        matEntretoises.color = couleurMatGrilles;
        matEntretoisesCacheVis.color = couleurMatGrillesCache;
    }

    public static void ChangeLayers(GameObject go, string name)
    {
        // The name is resolved once here, and the resulting layer index is then applied to the
        // whole hierarchy.
        ChangeLayers2(go, LayerMask.NameToLayer(name));
    }

    public static void ChangeLayers2(GameObject go, int layer)
    {
        // The root always takes the new layer. Recursion stops at any child carrying a pelouse
        // component, so that child and its whole subtree keep their current layer.
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            if (child.GetComponent<pelouse>() == null)
            {
                ChangeLayers2(child.gameObject, layer);
            }
        }
    }

    // Méthode d'affichage des Canvas d'informations des dimensions.
    public void afficheDimensionsInfo(bool bAffiche)
    {
        // The dimension info and the masking options take turns: showing one hides the other and
        // makes it non-interactable.
        if (bAffiche)
        {
            canvasGroupAfficherDim.alpha = 1;

            canvasGroupAfficherMasquage.alpha = 0;
            canvasGroupAfficherMasquage.interactable = false;
        }
        else
        {
            canvasGroupAfficherDim.alpha = 0;

            canvasGroupAfficherMasquage.alpha = 1;
            canvasGroupAfficherMasquage.interactable = true;
        }
    }

    public void afficherFrontonsSeuls(bool bAfficher)
    {
        if (!bAfficher)
        {
            // Turning this off also unchecks the goals-only toggle before the palisades come back.
            ToggleAfficherFrontonsSeuls.isOn = false;
            ShowPalissades();
        }
        else
            HidePalissades();
    }

    public void afficherButsSeuls(bool bAfficher)
    {
        if (!bAfficher)
            ShowFrontons();
        else
        {
            // Showing the goals only also switches the palisades-only toggle on before the goal
            // layer is hidden.
            ToggleAfficherPalissadesSeules.isOn = true;
            HideFrontons();
        }
    }

    private Camera[] getCameras()
    {
        // The order is fixed: UI camera, left goal, right goal, then two Oculus cameras. The
        // "true" flag also finds inactive cameras. Indexes 0 and 1 need at least one camera under
        // each goal and two under the Oculus rig, otherwise an IndexOutOfRangeException is thrown.
        Camera[] cams = new Camera[5];
        cams[0] = cameraUI.GetComponent<Camera>();
        cams[1] = frontonGauche.butFronton.GetComponentsInChildren<Camera>(true)[0];
        cams[2] = frontonDroite.butFronton.GetComponentsInChildren<Camera>(true)[0];
        cams[3] = cameraOculus.GetComponentsInChildren<Camera>(true)[0];
        cams[4] = cameraOculus.GetComponentsInChildren<Camera>(true)[1];

        return cams;
    }

    private void ShowPalissades()
    {
        Camera[] cams = getCameras();
        foreach (Camera cam in cams)
        {
            // The "& 31" keeps the shift count within 0..31. If the layer name does not exist,
            // NameToLayer returns -1, and -1 & 31 gives 31, so bit 31 of the mask is the one that
            // changes.
            cam.cullingMask |= 1 << (LayerMask.NameToLayer("Palissades") & 31);
        }
    }
    private void ShowFrontons()
    {
        Camera[] cams = getCameras();
        foreach (Camera cam in cams)
        {
            cam.cullingMask |= 1 << (LayerMask.NameToLayer("Frontons") & 31);
        }
    }
    private void HidePalissades()
    {
        Camera[] cams = getCameras();
        Debug.Log("nb cams " + cams.Length);
        foreach (Camera cam in cams)
        {
            // This clears only the palisade bit and leaves the rest of each camera's mask as it
            // was.
            cam.cullingMask &= ~(1 << (LayerMask.NameToLayer("Palissades") & 31));
        }
    }
    private void HideFrontons()
    {
        Camera[] cams = getCameras();
        foreach (Camera cam in cams)
        {
            // This clears only the goal bit on each of the five cameras from getCameras.
            cam.cullingMask &= ~(1 << (LayerMask.NameToLayer("Frontons") & 31));
        }
    }
}
