/*
 * Controls one fence or pediment panel: how many height levels it shows, its mesh and material by
 * kind and width, its selection highlight and the UI panel that edits it, and the height of the
 * posts on either side of it. Panels nest: a level-1 grille shows or hides its children 0 and 1 as
 * upper levels, and a level above 1 takes its side, index and reported height from its parent
 * grille. The side code palissadeFronton picks the scene object that is searched for neighbours.
 * setListesGrilles fills listeIndices and listeGrilles from that object, and getNextPrevious reads
 * them, so the lists are refreshed before each neighbour search. The current selection is shared
 * through Global.grilleSelec, and bEmpecherNotificationToggle blocks height and material changes
 * while OnClick syncs the UI toggles.
 */
using UnityEngine;
using CaptureAndSaveLib;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Linq;

/// <summary>
/// Sits on the panel's mesh object, which needs a MeshFilter and a renderer with at least three
/// material slots; at level 1 its transform children 0 and 1 are the upper levels, and its parent's
/// child 1 is its highlight.
/// </summary>
public class grille : MonoBehaviour
{
    /// <summary>
    /// Set true whenever this panel gets its own height or material instead of a global default: a
    /// non-global height, an explicit material, or any height change made on a level above 1.
    /// </summary>
    public bool bPersonnalisee;
    /// <summary>
    /// Material index used by nouvelleMesh and changeMateriau: 0 steel, 1 wood, 2 plastic, 3 inox,
    /// as majUIGrille maps them to toggles.
    /// </summary>
    public int perso = 0;
	public bool bPareFiletSet = false;
    public Color couleur;
    /// <summary>
    /// 0, 1 and 2 select the 1m, 1m55 and 2m mesh sets in creerMeshes; any other value leaves
    /// nouvelleMesh empty.
    /// </summary>
    public int largeurGrille;
    public Mesh meshAcier1m;
    public Mesh meshAcier1m55;
    public Mesh meshAcier2m;
    public Mesh meshBois1m;
    public Mesh meshBois1m55;
    public Mesh meshBois2m;
    public Mesh meshPlastique1m;
    public Mesh meshPlastique1m55;
    public Mesh meshPlastique2m;
    public Material textureBois;
    public Material texturePlastique;
    public Material textureCacheVis;
    /// <summary>
    /// While true, changeHauteur and changeMesh on this panel return at once; OnClick raises it
    /// around the UI refresh.
    /// </summary>
    public bool bEmpecherNotificationToggle = false;
    /// <summary>
    /// At level 1 this makes activerGrille hand the highlight to the parent's butBr component, and
    /// it adds log output to changeMateriau.
    /// </summary>
    public bool bButBresilien;
    /// <summary>
    /// Gate panels take their index and side from the hierarchy in Start, and changeHauteur ignores
    /// them.
    /// </summary>
    public bool bPortail = false;
    public GameObject grille2m;
    public GameObject grille3m;
    public bool bAngle = false;
    public bool bAngleRond = false;
    /// <summary>
    /// Side code. initGrille binds 0 to PalissadeHaut, 1 to palissadeBas, 2 to FrontonGauche and 3
    /// to FrontonDroite; any other value leaves paliFrontonObjet unchanged.
    /// </summary>
    public int palissadeFronton;
    public GameObject paliFrontonObjet;
    /// <summary>
    /// 1 for the base panel, higher for stacked upper levels; levels above 1 defer height and side
    /// to their parent grille.
    /// </summary>
    public int niveau = 1;
    /// <summary>
    /// Number of visible levels (1 to 3) for a base panel. An upper level stores the requested
    /// value too, but getHauteur reads it from the parent.
    /// </summary>
    public int taille = 1;
    /// <summary>
    /// Position in the side's sequence; getNextPrevious treats odd indices as posts and even ones
    /// as panels.
    /// </summary>
    public int indice = -1;
    /// <summary>
    /// Used for angle panels when Global.bAnglesDansPalissade is false: -1 picks the side-2
    /// defaults for sides 0 and 1 and the side-0 defaults for sides 2 and 3; any other value picks
    /// side 3 or side 1 instead.
    /// </summary>
    public int iDernierPremier;
    public bool bCompter = true;
	public Material matInox;
	public Material matAcier;
	
    /// <summary>
    /// Four meshes indexed by perso; slot 3 holds the steel mesh again, so inox differs from steel
    /// only by the material set in changeMateriau.
    /// </summary>
    private Mesh[] nouvelleMesh = new Mesh[4]; 
    /// <summary>
    /// Parallel to listeGrilles: entry i holds the index of the post or panel whose transform is
    /// listeGrilles[i].
    /// </summary>
    public int[] listeIndices = new int[1];
    public Transform[] listeGrilles = new Transform[1];

    // Use this for initialization
    void Start()
    {
		// The snapshot is taken once here; later changes to the global flag are not copied.
		bPareFiletSet = Global.bPareFilet;
        // An upper level inherits side and index from the panel below it, so neighbour searches
        // from it find the same posts as its base.
        if (niveau > 1)
        {
            grille parentGrilleScript = transform.parent.GetComponent<grille>();

            palissadeFronton = parentGrilleScript.palissadeFronton;

            indice = parentGrilleScript.indice;
        }
        // Gate panels run after the level copy and override it. Their index comes from the
        // grandparent's accessoires component, and their side comes from whether the
        // great-grandparent's name contains "Haut".
        if (bPortail)
        {
            indice = gameObject.transform.parent.transform.parent.GetComponent<accessoires>().indicePos;
            if (gameObject.transform.parent.parent.parent.name.Contains("Haut"))
            {
                palissadeFronton = 0;
                paliFrontonObjet = GameObject.Find("PalissadeHaut");
            }
            else
            {
                palissadeFronton = 1;
                paliFrontonObjet = GameObject.Find("palissadeBas");
            }
        }
        // Round-angle panels never get meshes; changeMesh and changeMateriau also skip them.
        if (!bAngleRond)
        {
            creerMeshes();
        }
    }

    /// <summary>
    /// Binds paliFrontonObjet to the scene object for this panel's side and picks that side's
    /// default frame height, then optionally applies it as a global (non-custom) height. Only a
    /// level-1 panel applies it.
    /// </summary>
    public void initGrille(bool bChangeHauteur)
    {
        int hauteurCadres;
        if (palissadeFronton == 0)
        {
            paliFrontonObjet = GameObject.Find("PalissadeHaut");
            // Angle panels on the top or bottom side take a pediment side's default. Sides 2 and 3
            // do the reverse below. Example: side 0, angle, iDernierPremier -1, so
            // hauteurCadresDefaut2 is used.
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurCadres = Global.hauteurCadresDefaut2;
                }
                else
                {
                    hauteurCadres = Global.hauteurCadresDefaut3;
                }
            }
            else
            {
                hauteurCadres = Global.hauteurCadresDefaut0;
            }
        }
        else if (palissadeFronton == 1)
        {
            paliFrontonObjet = GameObject.Find("palissadeBas");
            hauteurCadres = Global.hauteurCadresDefaut1;
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurCadres = Global.hauteurCadresDefaut2;
                }
                else
                {
                    hauteurCadres = Global.hauteurCadresDefaut3;
                }
            }
        }
        else if (palissadeFronton == 2)
        {
            paliFrontonObjet = GameObject.Find("FrontonGauche");
            hauteurCadres = Global.hauteurCadresDefaut2;
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurCadres = Global.hauteurCadresDefaut0;
                }
                else
                {
                    hauteurCadres = Global.hauteurCadresDefaut1;
                }
            }
        }
        else if (palissadeFronton == 3)
        {
            paliFrontonObjet = GameObject.Find("FrontonDroite");
            hauteurCadres = Global.hauteurCadresDefaut3;
            if (bAngle && !Global.bAnglesDansPalissade)
            {
                if (iDernierPremier == -1)
                {
                    hauteurCadres = Global.hauteurCadresDefaut0;
                }
                else
                {
                    hauteurCadres = Global.hauteurCadresDefaut1;
                }
            }
        }
        else
        {
            hauteurCadres = Global.hauteurCadresDefaut0;
        }
				
        // bGlobal true keeps bPersonnalisee untouched, so a default height does not mark the panel
        // as custom.
        if (bChangeHauteur && niveau == 1)
        {
            changeHauteur(hauteurCadres, true);
        }		
    }
	
    /// <summary>
    /// Must run before changeMesh reads nouvelleMesh; changeMesh calls it again if the chosen slot
    /// is still empty.
    /// </summary>
    void creerMeshes()
    {
        if (largeurGrille == 0)
        {
            nouvelleMesh[0] = meshAcier1m;
            nouvelleMesh[1] = meshBois1m;
            nouvelleMesh[2] = meshPlastique1m;
			nouvelleMesh[3] = meshAcier1m;
        }
        else if (largeurGrille == 1)
        {
            nouvelleMesh[0] = meshAcier1m55;
            nouvelleMesh[1] = meshBois1m55;
            nouvelleMesh[2] = meshPlastique1m55;
			nouvelleMesh[3] = meshAcier1m55;
        }
        else if (largeurGrille == 2)
        {
            nouvelleMesh[0] = meshAcier2m;
            nouvelleMesh[1] = meshBois2m;
            nouvelleMesh[2] = meshPlastique2m;
			nouvelleMesh[3] = meshAcier2m;
        }
    }

    /// <summary>
    /// White is replaced by Global.tabCouleur[2]. The color is written to the shared material, so
    /// every renderer using that material changes too.
    /// </summary>
    void changeCouleur(Color coul)
    {
        if (coul == Color.white)
        {
            couleur = Global.tabCouleur[2];
        }
        else
        {
            couleur = coul;
        }
        renderer.sharedMaterial.color = couleur;
    }

    /// <summary>
    /// Sets the number of visible levels. An upper level forwards the request down to its base, and
    /// a base shows or hides its upper children and then resizes the posts beside it. bGlobal false
    /// marks the base panel as custom.
    /// </summary>
    public void changeHauteur(int hauteur, bool bGlobal)
    {
        if (!bEmpecherNotificationToggle && !bPortail)
        {
            taille = hauteur;
            // The recursion walks parent by parent until it reaches level 1, where the children
            // are switched.
            if (niveau > 1)
            {
                grille parentGrilleScript = transform.parent.GetComponent<grille>();
                parentGrilleScript.changeHauteur(hauteur, bGlobal);
                bPersonnalisee = true;

                // This level is now hidden, for example level 3 when the height drops to 2. The
                // selection and highlight move to the parent, and the UI is refreshed with the
                // parent's material and the new height.
                if (niveau > hauteur)
                {
                    if (Global.grilleSelec != null && Global.grilleSelec != this)
                    {
                        Global.grilleSelec.activerGrille(false);
                    }
                    activerGrille(false);
                    parentGrilleScript.activerGrille(true);
                    Global.grilleSelec = parentGrilleScript;
                    parentGrilleScript.majUIGrille(parentGrilleScript.perso, hauteur);
                }
            }
            else
            {
                // Child 0 is level 2 and child 1 is level 3. Height 1, and any value outside 1 to
                // 3, hides both.
                switch (hauteur)
                {
                    case 1:
                        {
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            gameObject.transform.GetChild(1).gameObject.SetActive(false);
                            if (!bGlobal)
                            {
                                bPersonnalisee = true;
                            }
                            break;
                        }

                    case 2:
                        {
                            gameObject.transform.GetChild(0).gameObject.SetActive(true);
                            gameObject.transform.GetChild(1).gameObject.SetActive(false);
                            if (!bGlobal)
                            {
                                bPersonnalisee = true;
                            }
                            break;
                        }
                    case 3:
                        {
                            gameObject.transform.GetChild(0).gameObject.SetActive(true);
                            gameObject.transform.GetChild(1).gameObject.SetActive(true);
                            if (!bGlobal)
                            {
                                bPersonnalisee = true;
                            }
                            break;
                        }

                    default:
                        {
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            gameObject.transform.GetChild(1).gameObject.SetActive(false);
                            if (!bGlobal)
                            {
                                bPersonnalisee = true;
                            }
                            break;
                        }
                }
                // Posts are resized only after the children are switched, because getHauteur on
                // this panel now returns the new taille.
                if (!bPortail)
                {
                    changeHauteurPoteauxAutour();
                }
            }
        }
    }

    /// <summary>
    /// Upper levels report their parent's taille, so every level of a stack reports one height.
    /// Only the direct parent is read, which holds for level 2.
    /// </summary>
    public int getHauteur()
    {
        if (niveau > 1)
        {
            return transform.parent.GetComponent<grille>().taille;
        }
        return taille;
    }

    /// <summary>
    /// Sets each post beside this panel to the taller of the two panels it stands between. It
    /// handles the post before this panel first and then the post after it. When the post or panel
    /// is missing on this side, it looks at the end of the adjoining side. Posts flagged
    /// bPareBallon are left alone, and volley posts use changeHauteurVolley.
    /// </summary>
    void changeHauteurPoteauxAutour()
    {
        // Refreshes the lists from paliFrontonObjet, so that object must already be set by Start
        // or initGrille.
        setListesGrilles();
        // Nearest post before this panel on its own side, or null if none exists.
        Transform poteauVoisin = getNextPrevious(-1);
        Transform sectionVoisine = null;

        if (poteauVoisin != null)
        {
            if (poteauVoisin.GetComponentInChildren<poteau>() != null)
            {
                // The panel on the far side of that post, which is the nearest even index below
                // this one.
                sectionVoisine = getNextPrevious(-2);
                if (sectionVoisine != null)
                {
                    if (sectionVoisine.GetComponentInChildren<grille>() != null)
                    {
                        // The neighbour's height is read from its child 0. Example: neighbour 3,
                        // this panel 1, so the post is set to 3 and stays as tall as the taller
                        // panel.
                        int maxHauteur = Mathf.Max(sectionVoisine.GetChild(0).GetComponent<grille>().getHauteur(), getHauteur());
                        if (!poteauVoisin.GetComponentInChildren<poteau>().bPareBallon)
                        {
                            if (!poteauVoisin.GetComponentInChildren<poteau>().bVolley)
                            {
                                poteauVoisin.GetComponentInChildren<poteau>().changeHauteur(maxHauteur);
                            }
                            else
                            {
                                poteauVoisin.GetComponentInChildren<poteau>().changeHauteurVolley(maxHauteur);
                            }
                        }
                    }
                }
                else
                {
                    // The post exists but no panel precedes it on this side, so the panel is taken
                    // from the end of the adjoining side. Sides 0 and 1 look in FrontonGauche and
                    // sides 2 and 3 in PalissadeHaut, with the sign of sens chosen per side.
                    switch (palissadeFronton)
                    {
                        case 0:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("FrontonGauche");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                            }
                            break;
                        case 1:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("FrontonGauche");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                            }
                            break;
                        case 2:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("PalissadeHaut");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                            }
                            break;
                        case 3:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("PalissadeHaut");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                            }
                            break;
                    }

                    if (sectionVoisine != null)
                    {
                        if (sectionVoisine.GetComponentInChildren<grille>() != null)
                        {
                            int maxHauteur = Mathf.Max(sectionVoisine.GetChild(0).GetComponent<grille>().getHauteur(), getHauteur());
                            if (!poteauVoisin.GetComponentInChildren<poteau>().bPareBallon)
                            {
                                if (!poteauVoisin.GetComponentInChildren<poteau>().bVolley)
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteur(maxHauteur);
                                }
                                else
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteurVolley(maxHauteur);
                                }
                            }
                        }
                    }
                }
                    
            }
        }
        else
        {
            // No post before this panel here, so both the post and the panel come from the
            // adjoining side. For a side code outside 0 to 3 both stay null and nothing changes.
            switch (palissadeFronton)
            {
                case 0:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("FrontonGauche");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, 1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                    }
                    break;
                case 1:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("FrontonGauche");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, -1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                    }
                    break;
                case 2:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("PalissadeHaut");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, 1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                    }
                    break;
                case 3:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("PalissadeHaut");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, -1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                    }
                    break;
            }

            if (poteauVoisin != null)
            {
                if (poteauVoisin.GetComponentInChildren<poteau>() != null)
                {
                    if (sectionVoisine != null)
                    {
                        if (sectionVoisine.GetComponentInChildren<grille>() != null)
                        {
                            int maxHauteur = Mathf.Max(sectionVoisine.GetChild(0).GetComponent<grille>().getHauteur(), getHauteur());
                            if (!poteauVoisin.GetComponentInChildren<poteau>().bPareBallon)
                            {
                                if (!poteauVoisin.GetComponentInChildren<poteau>().bVolley)
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteur(maxHauteur);
                                }
                                else
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteurVolley(maxHauteur);
                                }
                            }
                        }
                    }
                }
            }
        }

        // The same steps for the following side: the post after this panel and the panel beyond
        // it, with FrontonDroite and palissadeBas as the adjoining sides.
        poteauVoisin = getNextPrevious(1);
        if (poteauVoisin != null)
        {
            if (poteauVoisin.GetComponentInChildren<poteau>() != null)
            {
                sectionVoisine = getNextPrevious(2);
                if (sectionVoisine != null)
                {
                    if (sectionVoisine.GetComponentInChildren<grille>() != null)
                    {
                        if (sectionVoisine.GetChild(0).GetComponent<grille>() != null)
                        {
                            int maxHauteur = Mathf.Max(sectionVoisine.GetChild(0).GetComponent<grille>().getHauteur(), getHauteur());
                            if (!poteauVoisin.GetComponentInChildren<poteau>().bPareBallon)
                            {
                                if (!poteauVoisin.GetComponentInChildren<poteau>().bVolley)
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteur(maxHauteur);
                                }
                                else
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteurVolley(maxHauteur);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A post follows but no panel comes after it on this side, so the neighbour
                    // panel is taken from the start or end of the adjoining side.
                    switch (palissadeFronton)
                    {
                        case 0:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("FrontonDroite");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                            }
                            break;
                        case 1:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("FrontonDroite");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                            }
                            break;
                        case 2:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("palissadeBas");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                            }
                            break;
                        case 3:
                            {
                                GameObject paliFrontonChercher = GameObject.Find("palissadeBas");
                                sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                            }
                            break;
                    }
                    if (sectionVoisine != null)
                    {
                        if (sectionVoisine.GetComponentInChildren<grille>() != null)
                        {
                            int maxHauteur = Mathf.Max(sectionVoisine.GetChild(0).GetComponent<grille>().getHauteur(), getHauteur());
                            if (!poteauVoisin.GetComponentInChildren<poteau>().bPareBallon)
                            {
                                if (!poteauVoisin.GetComponentInChildren<poteau>().bVolley)
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteur(maxHauteur);
                                }
                                else
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteurVolley(maxHauteur);
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // No following post on this side, so both the post and the panel come from the
            // adjoining side.
            switch (palissadeFronton)
            {
                case 0:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("FrontonDroite");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, 1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                    }
                    break;
                case 1:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("FrontonDroite");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, -1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                    }
                    break;
                case 2:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("palissadeBas");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, 1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, 2);
                    }
                    break;
                case 3:
                    {
                        GameObject paliFrontonChercher = GameObject.Find("palissadeBas");
                        poteauVoisin = GetFirstLastAutreBord(paliFrontonChercher, -1);
                        sectionVoisine = GetFirstLastAutreBord(paliFrontonChercher, -2);
                    }
                    break;
            }

            if (poteauVoisin != null)
            {
                if (poteauVoisin.GetComponentInChildren<poteau>() != null)
                {
                    if (sectionVoisine != null)
                    {
                        if (sectionVoisine.GetComponentInChildren<grille>() != null)
                        {
                            int maxHauteur = Mathf.Max(sectionVoisine.GetChild(0).GetComponent<grille>().getHauteur(), getHauteur());
                            if (!poteauVoisin.GetComponentInChildren<poteau>().bPareBallon)
                            {
                                if (!poteauVoisin.GetComponentInChildren<poteau>().bVolley)
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteur(maxHauteur);
                                }
                                else
                                {
                                    poteauVoisin.GetComponentInChildren<poteau>().changeHauteurVolley(maxHauteur);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the two lists from every grillesPoteaux component under paliFrontonObjet, in
    /// hierarchy order. GetComponentsInChildren without includeInactive returns active objects
    /// only.
    /// </summary>
    private void setListesGrilles()
    {
        grillesPoteaux[] composantsGrillesPoteaux = paliFrontonObjet.GetComponentsInChildren<grillesPoteaux>();
        int iBoucle = 0;
        foreach (grillesPoteaux gp in composantsGrillesPoteaux)
        {
            // The resize and clear happen only when at least one component exists. With none, the
            // lists keep their previous contents.
            if (iBoucle == 0)
            {
                Array.Resize(ref listeIndices, composantsGrillesPoteaux.Length);
                Array.Resize(ref listeGrilles, composantsGrillesPoteaux.Length);
                Array.Clear(listeIndices, 0, composantsGrillesPoteaux.Length);
                Array.Clear(listeGrilles, 0, composantsGrillesPoteaux.Length);
            }
            // Entries with neither a grille nor a poteau keep index 0 from the clear.
            if (gp.GetComponent<grille>() != null)
            {
                listeIndices[iBoucle] = gp.GetComponent<grille>().indice;
            }
            else if (gp.GetComponent<poteau>() != null)
            {
                listeIndices[iBoucle] = gp.GetComponent<poteau>().indice;
            }
            listeGrilles[iBoucle] = gp.transform;
            iBoucle++;
        }
    }

    /// <summary>
    /// Looks up a neighbour by index. sens 1 and -1 give the nearest odd (post) index above or
    /// below this panel's indice, and sens 2 and -2 give the nearest even (panel) index. Example:
    /// indice 4 with indices 1 to 6 gives 5, 6, 3 and 2 for sens 1, 2, -1 and -2. Any other sens
    /// returns null.
    /// </summary>
    private Transform getNextPrevious(int sens)
    {
        Transform returnTransform = null;
        int iPoteauVoisin = -1, iGrilleSuivante = -1, iGrillePrecedente = -1;
        for (int i = 0; i < listeIndices.Length; i++)
        {
            // Forward search: only indices above this one count, and the smallest such index wins,
            // because a candidate replaces the current pick when it is lower.
            if (sens > 0)
            {
                if (listeIndices[i] > indice)
                {
                    if (sens == 1 && listeIndices[i] % 2 != 0 || sens == 2 && listeIndices[i] % 2 == 0)
                    {
                        if (sens == 1)
                        {
                            if (iPoteauVoisin == -1)
                            {
                                iPoteauVoisin = i;
                            }
                            else
                            {
                                if (listeIndices[iPoteauVoisin] < indice && listeIndices[i] > indice)
                                {
                                    iPoteauVoisin = i;
                                }
                                else if (listeIndices[iPoteauVoisin] > listeIndices[i])
                                {
                                    iPoteauVoisin = i;
                                }
                            }
                        }
                        else
                        {
                            if (iGrilleSuivante == -1)
                            {
                                iGrilleSuivante = i;
                            }
                            else
                            {
                                if (listeIndices[iGrilleSuivante] < indice)
                                {
                                    iGrilleSuivante = i;
                                }
                                else if (listeIndices[iGrilleSuivante] > listeIndices[i])
                                {
                                    iGrilleSuivante = i;
                                }
                            }
                        }
                    }
                }
            }
            else if (listeIndices[i] < indice)
            {
                // For sens -2 an odd index whose parent is named Angle also counts as a panel, so
                // an angle piece just before this panel is found as the previous section.
                if (sens == -1 && listeIndices[i] % 2 != 0 || sens == -2 && listeIndices[i] % 2 == 0 || (sens == -2 && listeIndices[i] % 2 != 0 && listeGrilles[i].parent.name.Contains("Angle")))
                {
                    if (iPoteauVoisin != -1)
                    {
                        if (sens == -1 && listeIndices[iPoteauVoisin] < listeIndices[i])
                        {
                            if (!listeGrilles[i].parent.name.Contains("Angle"))
                            {
                                iPoteauVoisin = i;
                            }
                        }
                        else if (sens == -2 && iGrillePrecedente == -1)
                        {
                            iGrillePrecedente = i;
                        }
                        else if (sens == -2 && listeIndices[iGrillePrecedente] < listeIndices[i])
                        {
                            iGrillePrecedente = i;
                        }
                    }
                    else if (sens == -1 && listeIndices[i] < indice && !listeGrilles[i].parent.name.Contains("Angle"))
                    {
                        iPoteauVoisin = i;
                    }
                    if (iGrillePrecedente == -1)
                    {
                        if (sens == -2 && listeIndices[i] < indice)
                        {
                            iGrillePrecedente = i;
                        }
                    }
                    else if (sens == -2 && listeIndices[iGrillePrecedente] < listeIndices[i])
                    {
                        iGrillePrecedente = i;
                    }
                }
            }
        }
        // A forward post that belongs to an angle yields null rather than a farther post. The
        // search for sens 1 does not skip angles, so the nearest post decides the result.
        switch (sens)
        {
            case 1: if (iPoteauVoisin < listeIndices.Length && iPoteauVoisin >= 0) { if (!listeGrilles[iPoteauVoisin].parent.name.Contains("Angle")) { returnTransform = listeGrilles[iPoteauVoisin]; } else { return null; } } break;
            case 2: if (iGrilleSuivante == -1) { return null; } if (iGrilleSuivante < listeIndices.Length && iGrilleSuivante >= 0) { returnTransform = listeGrilles[iGrilleSuivante]; } break;
            case -1: if (iPoteauVoisin < listeIndices.Length && iPoteauVoisin >= 0) { if (!listeGrilles[iPoteauVoisin].parent.name.Contains("Angle")) { returnTransform = listeGrilles[iPoteauVoisin]; } else { return null; } } break;
            case -2: if (iGrillePrecedente == -1) { return null; } if (iGrillePrecedente < listeIndices.Length && iGrillePrecedente >= 0) { returnTransform = listeGrilles[iGrillePrecedente]; } break;

            default:
                return null;
        }

        return returnTransform;
    }

    /// <summary>
    /// Asks the adjoining side for its first or last post (sens ±1) or panel (sens ±2). The
    /// palissade component is tried before the fronton one. Requires a found object:
    /// GameObject.Find yields null for a missing or inactive one.
    /// </summary>
    private Transform GetFirstLastAutreBord(GameObject paliFrontonChercher, int sens)
    {
        if (paliFrontonChercher.GetComponent<palissade>() != null)
        {
            switch (sens)
            {
                case -1:
                case 1: return paliFrontonChercher.GetComponent<palissade>().getFirstLastPoteau(sens);
                case -2:
                case 2: return paliFrontonChercher.GetComponent<palissade>().getFirstLastGrille(sens);
                default: return null;
            }
        }
        else if (paliFrontonChercher.GetComponent<fronton>() != null)
        {
            switch (sens)
            {
                case -1:
                case 1: return paliFrontonChercher.GetComponent<fronton>().getFirstLastPoteau(sens);
                case -2:
                case 2: return paliFrontonChercher.GetComponent<fronton>().getFirstLastGrille(sens);
            }
        }
        // Returns null when the object has neither component, or when a fronton gets an
        // unsupported sens.
        return null;
    }

    /// <summary>
    /// matiere -1 applies the global material Global.typeGrille and pushes it to both upper
    /// children. Any other value applies that material to this panel only and marks it custom.
    /// Values must lie in 0 to 3 to index nouvelleMesh.
    /// </summary>
    public void changeMesh(int matiere)
    {
        if (!bAngleRond && !bEmpecherNotificationToggle)
        {
            if (matiere != -1)
            {
                perso = matiere;
                bPersonnalisee = true;
            }
            else
            {
                perso = Global.typeGrille;
            }
            // If largeurGrille is outside 0 to 2 the slot stays empty after the retry, and an
            // empty mesh is assigned.
            if (nouvelleMesh[perso] == null)
            {
                creerMeshes();
            }
            if (matiere != -1)
            {
                gameObject.GetComponent<MeshFilter>().mesh = nouvelleMesh[perso];
                changeMateriau(perso);
            }
            else
            {
                gameObject.GetComponent<MeshFilter>().mesh = nouvelleMesh[perso];
                changeMateriau(perso);
                // Gate panels have no upper children to update.
                if (!bPortail)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        grille enfant = gameObject.transform.GetChild(i).GetComponent<grille>();
                        if (enfant != null)
                        {
                            enfant.gameObject.GetComponent<MeshFilter>().mesh = nouvelleMesh[perso];
                            enfant.changeMateriau(perso);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Public entry to the private material switch, for callers outside this class.
    /// </summary>
    public void lancerChangeMateriau(int materiau)
    {
        changeMateriau(materiau);
    }

    /// <summary>
    /// Changes slots 0 and 2 of the renderer's materials. 1 and 2 put wood or plastic in slot 2
    /// over a steel slot 0. 0 and 3 put the screw-cap material in slot 2 over steel or inox. Other
    /// values only change perso.
    /// </summary>
    void changeMateriau(int materiau)
    {
        perso = materiau;
        if (materiau == 1 || materiau == 2)
        {
			if (!bAngleRond)
			{
				if (bButBresilien)
				{
					Debug.Log("on change matériau grille but brésilien " + indice + " niveau " + niveau);
					Debug.Log("MAt indice" + materiau);
					Debug.Log("texture bois " + textureBois.name);
					Debug.Log("texture plastique " + texturePlastique.name);
				}
                Material texture = textureBois;

                // sharedMaterials returns a copy, so the array is edited and then assigned back.
                // Editing it without that assignment would change nothing.
                Material[] tabmat = renderer.sharedMaterials;
                if (materiau == 2)
                {
                    texture = texturePlastique;
                }
                tabmat[2] = texture;
				tabmat[0] = matAcier;
                renderer.sharedMaterials = tabmat;
			}
        }
        else if (materiau == 0 || materiau == 3)
        {
			if (!bAngleRond)
			{
                Material texture = textureCacheVis;
				// Steel and inox share one mesh, so slot 0 is the only difference between them.
				if (materiau == 0)
				{
					Material[] tabmat = renderer.sharedMaterials;
					tabmat[2] = texture;
					tabmat[0] = matAcier;
					renderer.sharedMaterials = tabmat;
				}
				else
				{
					Material[] tabmat = renderer.sharedMaterials;
					tabmat[2] = texture;
					tabmat[0] = matInox;
					renderer.sharedMaterials = tabmat;
				}
			}
        }
    }

    /// <summary>
    /// Shows or hides the selection highlight. A base panel uses its parent's child 1 and an upper
    /// level its own child 0. A base panel of a Brazilian goal delegates to the parent's butBr.
    /// </summary>
    public void activerGrille(bool bEtat)
    {
        if (!bButBresilien)
        {
            if (niveau == 1)
            {
                if (gameObject.transform.parent.GetChild(1) != null)
                {
                    gameObject.transform.parent.GetChild(1).gameObject.SetActive(bEtat);
                }
            }
            else
            {
                if (gameObject.transform.GetChild(0) != null)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(bEtat);
                }
            }
        }
        else
        {
            if (niveau == 1)
            {
                transform.parent.GetComponent<butBr>().activerGrille(bEtat);
            }
            else
            {
                if (gameObject.transform.GetChild(0) != null)
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(bEtat);
                }
            }
            
        }
    }

    /// <summary>
    /// Selects this panel for editing. It ignores clicks that land on UI, fits the edit panel to
    /// this panel's side, gate and angle state, then moves the highlight and Global.grilleSelec
    /// here and syncs the toggles.
    /// </summary>
    void OnClick()
    {
        if (Global.bGrillesEditables && !EventSystem.current.IsPointerOverGameObject())
        {
            int hauteurPareballon = 0;
            // Picks the side's default ball-stop net height, which limits the heights offered
            // below. Any side outside 0 to 3 leaves it at 0.
            switch (palissadeFronton)
            {
                case 0:
                    {
                        hauteurPareballon = Global.hauteurPareBallonDefaut0;
                        if (bAngle && !Global.bAnglesDansPalissade)
                        {
                            // For angle panels on sides 0 and 1 an indice above 1 takes side 3's
                            // default and any other takes side 2's, whereas initGrille and
                            // majPareFilet choose between the same two from iDernierPremier.
                            if (indice > 1)
                            {
                                hauteurPareballon = Global.hauteurPareBallonDefaut3;
                            }
                            else
                            {
                                hauteurPareballon = Global.hauteurPareBallonDefaut2;
                            }
                        }
                    } break;
                case 1:
                    {
                        hauteurPareballon = Global.hauteurPareBallonDefaut1;
                        if (bAngle && !Global.bAnglesDansPalissade)
                        {
                            if (indice > 1)
                            {
                                hauteurPareballon = Global.hauteurPareBallonDefaut3;
                            }
                            else
                            {
                                hauteurPareballon = Global.hauteurPareBallonDefaut2;
                            }
                        }
                    } break;
                case 2: hauteurPareballon = Global.hauteurPareBallonDefaut2; break;
                case 3: hauteurPareballon = Global.hauteurPareBallonDefaut3; break;
            }

            CanvasGroup cgType = GameObject.Find("PanelE31-1").GetComponent<CanvasGroup>();
            Toggle tog3 = GameObject.Find("ToggleGrillePerso3m").GetComponent<Toggle>();
            Text tex3 = tog3.GetComponentInChildren<Text>();

            // A nonzero net height below 3 disables and greys the 3m toggle. Example: net height 2
            // leaves only 1m and 2m selectable, while 0 or 3 and above keep it enabled in white.
            if (hauteurPareballon != 0 && hauteurPareballon < 3)
            {
                tog3.interactable = false;
                tex3.color = new Color(0.706f, 0.706f, 0.706f);
            }
            else
            {
                tog3.interactable = true;
                tex3.color = new Color(1f, 1f, 1f);
            }

            if (cgType != null)
            {
                // Gate panels cannot change type, so their type panel is dimmed and locked.
                if (!bPortail)
                {
                    cgType.alpha = 1f;
                    cgType.interactable = true;
                }
                else
                {
                    cgType.alpha = 0.5f;
                    cgType.interactable = false;
                }
            }
            CanvasGroup cgFiletHaut = GameObject.Find("PanelE31-2").GetComponent<CanvasGroup>();
            // Round-angle panels have no meshes to change, so the second panel is dimmed and
            // locked for them.
            if (!bAngleRond)
            {
                if (cgFiletHaut != null)
                {
                    cgFiletHaut.alpha = 1f;
                    cgFiletHaut.interactable = true;
                }
            }
            else
            {
                if (cgFiletHaut != null)
                {
                    cgFiletHaut.alpha = 0.5f;
                    cgFiletHaut.interactable = false;
                }
            }
            // While the flag is up, any call to changeHauteur or changeMesh on this panel does
            // nothing, so setting the toggles below cannot re-apply a height or material.
            bEmpecherNotificationToggle = true;
            GameObject.Find("PanelE31").GetComponent<notifierAnimPanneaux>().ouvrirPanneau31(true);
            // Only one panel is highlighted at a time: the previous selection is switched off
            // before this one is switched on.
            if (Global.grilleSelec != null && Global.grilleSelec != this)
            {
                Global.grilleSelec.activerGrille(false);
            }
            activerGrille(true);
            Global.grilleSelec = this;
            majUIGrille(perso, getHauteur());
            bEmpecherNotificationToggle = false;
        }
    }

    /// <summary>
    /// Sets the material toggle and the height toggle to match a panel. Any material other than 0
    /// to 2 turns on the inox toggle, and a height outside 1 to 3 leaves the height toggles
    /// untouched.
    /// </summary>
    public void majUIGrille(int typegrille, int hauteurgrille)
    {
        string ToggleNomGrillePerso = "ToggleGrillePerso";
        if (typegrille == 0)
        {
            GameObject.Find("ToggleGrillePersoAcier").GetComponent<Toggle>().isOn = true;
        }
        else if (typegrille == 1)
        {
            GameObject.Find("ToggleGrillePersoBois").GetComponent<Toggle>().isOn = true;
        }
        else if (typegrille == 2)
        {
            GameObject.Find("ToggleGrillePersoPlastique").GetComponent<Toggle>().isOn = true;
        }
        else
        {
            GameObject.Find("ToggleGrillePersoInox").GetComponent<Toggle>().isOn = true;
        }
        if (hauteurgrille == 1)
        {
            GameObject.Find(ToggleNomGrillePerso + "1m").GetComponent<Toggle>().isOn = true;
        }
        else if (hauteurgrille == 2)
        {
            GameObject.Find(ToggleNomGrillePerso + "2m").GetComponent<Toggle>().isOn = true;
        }
        else if (hauteurgrille == 3)
        {
            GameObject.Find(ToggleNomGrillePerso + "3m").GetComponent<Toggle>().isOn = true;
        }
    }
	
	/// <summary>
	/// Hides every ball-stop net model, then shows only the one matching this side's defaults.
	/// Frames of 2 or less use the 45 set, with child index = net height - 2, so height 2 gives
	/// child 0 and a net height below 2 shows none. A frame of 3 uses the 140 set, with child index
	/// = net height - 4, so height 4 gives child 0. Nothing is shown unless both net sets exist.
	/// </summary>
	public void majPareFilet()
	{
		// All five 45 nets and all three 140 nets are hidden first, so only the model picked below
		// stays visible.
		grilleparefilet45 paref45 = gameObject.GetComponentInChildren<grilleparefilet45>();
        if (paref45 != null)
        {
			paref45.transform.GetChild(0).gameObject.SetActive(false);
			paref45.transform.GetChild(1).gameObject.SetActive(false);
			paref45.transform.GetChild(2).gameObject.SetActive(false);
			paref45.transform.GetChild(3).gameObject.SetActive(false);
			paref45.transform.GetChild(4).gameObject.SetActive(false);
			grilleparefilet140 paref140 = gameObject.GetComponentInChildren<grilleparefilet140>();
			if (paref140 != null)
			{
				paref140.transform.GetChild(0).gameObject.SetActive(false);
				paref140.transform.GetChild(1).gameObject.SetActive(false);
				paref140.transform.GetChild(2).gameObject.SetActive(false);
				
				// Side 0 uses these starting values unless its angle case replaces them. Side 1
				// reassigns them, and sides 2 and 3 read the globals directly.
				int hauteurCadres = Global.hauteurCadresDefaut0;
				int hauteurFilet = Global.hauteurPareBallonDefaut0;
				switch (palissadeFronton)
				{
					case 0:
					{
						// Same angle rule as initGrille: -1 takes side 2's defaults and anything
						// else side 3's.
						if (bAngle && !Global.bAnglesDansPalissade)
						{
							if (iDernierPremier == -1)
							{
								hauteurCadres = Global.hauteurCadresDefaut2;
								hauteurFilet = Global.hauteurPareBallonDefaut2;
							}
							else
							{
								hauteurCadres = Global.hauteurCadresDefaut3;
								hauteurFilet = Global.hauteurPareBallonDefaut3;
							}
						}
						// A frame height above 3 matches neither branch and leaves every net
						// hidden.
						if (hauteurCadres <= 2)
						{
							if (hauteurFilet > 1)
							{
								paref45.transform.GetChild(hauteurFilet-2).gameObject.SetActive(true);
							}
						}
						else if (hauteurCadres == 3)
						{
							if (hauteurFilet > 3)
							{
								paref140.transform.GetChild(hauteurFilet-4).gameObject.SetActive(true);
							}
						}
					}
					break;
					case 1:
					{
						hauteurCadres = Global.hauteurCadresDefaut1;
						hauteurFilet = Global.hauteurPareBallonDefaut1;
						if (bAngle && !Global.bAnglesDansPalissade)
						{
							if (iDernierPremier == -1)
							{
								hauteurCadres = Global.hauteurCadresDefaut2;
								hauteurFilet = Global.hauteurPareBallonDefaut2;
							}
							else
							{
								hauteurCadres = Global.hauteurCadresDefaut3;
								hauteurFilet = Global.hauteurPareBallonDefaut3;
							}
						}
						if (hauteurCadres <= 2)
						{
							if (hauteurFilet > 1)
							{
								paref45.transform.GetChild(hauteurFilet-2).gameObject.SetActive(true);
							}
						}
						else if (hauteurCadres == 3)
						{
							if (hauteurFilet > 3)
							{
								paref140.transform.GetChild(hauteurFilet-4).gameObject.SetActive(true);
							}
						}
					}
					break;
					// Pediment sides ignore the angle flags here, unlike in initGrille.
					case 2:
					{
						if (Global.hauteurCadresDefaut2 <= 2)
						{
							if (Global.hauteurPareBallonDefaut2 > 1)
							{
								paref45.transform.GetChild(Global.hauteurPareBallonDefaut2-2).gameObject.SetActive(true);
							}
						}
						else if (Global.hauteurCadresDefaut2 == 3)
						{
							if (Global.hauteurPareBallonDefaut2 > 3)
							{
								paref140.transform.GetChild(Global.hauteurPareBallonDefaut2-4).gameObject.SetActive(true);
							}
						}
					}
					break;
					case 3:
					{
						if (Global.hauteurCadresDefaut3 <= 2)
						{
							if (Global.hauteurPareBallonDefaut3 > 1)
							{
								paref45.transform.GetChild(Global.hauteurPareBallonDefaut3-2).gameObject.SetActive(true);
							}
						}
						else if (Global.hauteurCadresDefaut3 == 3)
						{
							if (Global.hauteurPareBallonDefaut3 > 3)
							{
								paref140.transform.GetChild(Global.hauteurPareBallonDefaut3-4).gameObject.SetActive(true);
							}
						}
					}
					break;
				}
			}
		}
	}
}
