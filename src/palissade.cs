/*
 * Builds one long side fence of the playing field as a row of Unity objects laid on a grid of
 * quarter-metre cells, and keeps accessory slots, sensor blocks and length readouts in step with
 * it. majLigne resets the fence, works out the cell count and the middle and quarter cells from
 * the field length, then creerTableaux writes posts and fixed equipment into string tables indexed
 * by cell. setCasesAngles adds the corners, and calculeAccessoires fills the gaps with panels,
 * marks where accessories fit and calls construireLigne, which instantiates the prefabs named in
 * the tables. Accessories added later either patch the built objects in place (setAccessoire,
 * supprimerGrille, insererAccessoire) or are placed beside the fence. Most settings are static
 * Global fields shared with palissadeBas and the end pieces, so the switch methods rebuild both
 * fences and construireLigne may rebuild both frontons.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// Component for one fence. ligneActu is 0 unless the GameObject name contains "Bas", and many
/// rotations, depth globals, height defaults and UI toggle names branch on that value.
/// </summary>
public class palissade : MonoBehaviour
{
    public piste scriptPiste;
    /// <summary>
    /// Seeded from the static piste values when the component is created and read again at every
    /// majLigne, so a changed field size only shows after the next rebuild.
    /// </summary>
    private int longueurTerrain = piste.longueurTerrain;
    private int largeurTerrain = piste.largeurTerrain;
    /// <summary>
    /// longueur is the field length minus 200 and the corner allowance; longueurArrondie is that
    /// value rounded to a multiple of 100 or 50, as majLigne explains.
    /// </summary>
    private int longueur;
    private int longueurArrondie;

    /// <summary>
    /// Number of cells. Every cell table has nbCases + 1 entries because index 0 is never used and
    /// all loops start at 1. Odd cells hold posts and even cells hold the pieces between them, four
    /// cells for each 100 of length.
    /// </summary>
    private int nbCases;
    /// <summary>
    /// Cells at the middle, first quarter and third quarter of the fence, where the volleyball
    /// post, the left and right basket posts and the Brazilian goals go.
    /// </summary>
    private int case50;
    private int case25;
    private int case75;
    /// <summary>
    /// Set when ligneActu 0 adds or removes an accessory so that the end of construireLigne also
    /// rebuilds both frontons; construireLigne clears it again.
    /// </summary>
    private bool bInsertAccessoire = false;
    /// <summary>
    /// Counts of PMR accessories and of bins/benches on this fence, used to choose which depth
    /// remains in Global.accessoireDepassePisteHaut/Bas when one kind is removed.
    /// </summary>
    public int countNbPMR = 0;
    public int countNbPoubelles = 0;
    public fronton frontonRef;
    public fronton frontonRefGauche;

    /// <summary>
    /// Skeleton per cell: "poteau1" on odd cells and "intervalle" on even ones, with volleyball,
    /// basket or goal names written over the fixed cells.
    /// </summary>
    public string[] tabBase = new string[10];
    /// <summary>
    /// Cells taken by fixed items (end posts, corners, volleyball and basket posts, goals and their
    /// frame posts, placed accessories); any non-null entry blocks accessory slots in
    /// setTabObjetsBase.
    /// </summary>
    public string[] tabObjetsBase = new string[10];
    /// <summary>
    /// Prefab name for each cell as it will be built; construireLigne creates one object for each
    /// run of equal consecutive names.
    /// </summary>
    public string[] tabConstruction = new string[10];
    /// <summary>
    /// Accessory cells and their frame posts, copied onto tabConstruction and tabObjetsBase by
    /// setAccessoire.
    /// </summary>
    public string[] tabAccessoiresConstruction = new string[10];
    /// <summary>
    /// Slot tables: setTabObjetsBase writes "OK" at the centre cell of each place where a 1, 2 or 3
    /// m accessory fits, and creerBlocsCapteurs puts a sensor block on each such cell.
    /// </summary>
    public string[] tabAccessoires1m = new string[10];
    public string[] tabAccessoires2m = new string[10];
    public string[] tabAccessoires3m = new string[10];
    /// <summary>
    /// Its length bounds the loop that places bin sensor blocks next to posts.
    /// </summary>
    public string[] tabAccessoiresPoubelle = new string[10];
    /// <summary>
    /// Name of each bin, bike rack or bench added at a cell, written by ajoutAccessoire.
    /// </summary>
    public string[] tabAccessoiresAssisDebout = new string[10];
    /// <summary>
    /// Pending in-line accessory, set with positionInterAccessoire by ajoutAccessoire, read by
    /// setAccessoire and insererAccessoire and emptied once the object is inserted. While it is
    /// empty, creerTableaux answers an accessory table with a full rebuild.
    /// </summary>
    private string nomInterAccessoire = string.Empty;

    /// <summary>
    /// The other fence, rebuilt together with this one by the switch and change methods.
    /// </summary>
    public palissade palissadeBas;

    public Material matGrille;
    public majUIcouleurs scriptCouleur;

    private bool bDeplacee = false;

    /// <summary>
    /// 0 by default and 1 only when Start finds "Bas" in the object name; picks this fence's
    /// height, pare-ballon and depth globals.
    /// </summary>
    private int ligneActu;

    /// <summary>
    /// Running x while construireLigne lays out pieces, left as the built length in scene units
    /// (size values × 0.01); deplacePalissade centres the fence with it, creerBlocsCapteurs offsets
    /// sensors by half of it and majInfos displays it.
    /// </summary>
    public float posObjets;

    bool test = false;

    public GameObject conteneurCapteurs;

    public GameObject ConteneurCapteurs1m; // c'est le conteneur assigné dans inspecteur unity, dont on peut prendre l'enfant 0 ou 1 pour déterminer le palissade à appeler
    public GameObject ConteneurCapteurs2m;
    public GameObject ConteneurCapteurs3m;
    public GameObject ConteneurCapteursAssisDebout;
    public GameObject ConteneurCapteursPoubelle;

    /// <summary>
    /// Resolved in Start to one child of each inspector container, one child per fence; every
    /// sensor block made by creerBlocsCapteurs is parented under these.
    /// </summary>
    GameObject ConteneurCapteursAssisDeboutPalissade;
    GameObject ConteneurCapteursPoubellePalissade;
    GameObject conteneurCapteurs1mPalissade;
    GameObject conteneurCapteurs2mPalissade;
    GameObject conteneurCapteurs3mPalissade;

    private int positionInterAccessoire;  // position de l'accessoire à intégrer dans la palissade

    /// <summary>
    /// First grid built by construireLigne, and the corner grid found after cell 1 or the last grid
    /// seen before the closing post.
    /// </summary>
    public grille premiereGrille;
    public grille derniereGrille;

    public Material matInox;

    /// <summary>
    /// The two fences take opposite children of the shared containers: the 1/2/3 m ones use child 0
    /// for "Bas" and child 1 otherwise, while the bench and bin ones are the other way round. Start
    /// has to run before any rebuild, because creerBlocsCapteurs reads these children.
    /// </summary>
    void Start()
    {
        if (gameObject.name.Contains("Bas"))
        {
            ligneActu = 1;
            conteneurCapteurs1mPalissade = ConteneurCapteurs1m.transform.GetChild(0).gameObject;
            conteneurCapteurs2mPalissade = ConteneurCapteurs2m.transform.GetChild(0).gameObject;
            conteneurCapteurs3mPalissade = ConteneurCapteurs3m.transform.GetChild(0).gameObject;
            ConteneurCapteursAssisDeboutPalissade = ConteneurCapteursAssisDebout.transform.GetChild(1).gameObject;
            ConteneurCapteursPoubellePalissade = ConteneurCapteursPoubelle.transform.GetChild(1).gameObject;
        }
        else
        {
            conteneurCapteurs1mPalissade = ConteneurCapteurs1m.transform.GetChild(1).gameObject;
            conteneurCapteurs2mPalissade = ConteneurCapteurs2m.transform.GetChild(1).gameObject;
            conteneurCapteurs3mPalissade = ConteneurCapteurs3m.transform.GetChild(1).gameObject;
            ConteneurCapteursAssisDeboutPalissade = ConteneurCapteursAssisDebout.transform.GetChild(0).gameObject;
            ConteneurCapteursPoubellePalissade = ConteneurCapteursPoubelle.transform.GetChild(0).gameObject;
        }
    }
    /// <summary>
    /// Full rebuild. Corners remove 2 × (corner size − 100) from the length: with a corner size of
    /// 150 and a field of 2500 that is 100, so longueur = 2500 − 200 − 100 = 2200.
    /// </summary>
    public void majLigne()
    {
        RazLigne(null);

        // Read again here because the field initialisers ran only once.
        longueurTerrain = piste.longueurTerrain;
        largeurTerrain = piste.largeurTerrain;

        int anglesLongueur = 0;
        if (Global.angleType == 1)
        {
            anglesLongueur = 2 * (Mathf.FloorToInt(uint.Parse(Global.tailleObjets["grilleAngleRond"].ToString())) - 100);
        }
        else if (Global.angleType == 2)
        {
            anglesLongueur = 2 * (Mathf.FloorToInt(uint.Parse(Global.tailleObjets["grilleAngleDroit"].ToString())) - 100);
        }
        // Rounding: a remainder under 50 rounds down to a whole 100, otherwise down to the next
        // 50, and volleyball always rounds down to a whole 100. Example: 2130 gives 2100 and 2170
        // gives 2150.
        longueur = longueurTerrain - 200 - anglesLongueur;
        // si la longueur est un nombre entier (/100) ou si les 10centimes du nombre sont inferieur a 50, on arrondi a l'entier inferieur
        if ((((float)longueur / 100) - Mathf.Floor((float)longueur / 100) < 0.5f) || Global.bVolley)
        {
            longueurArrondie = Mathf.FloorToInt(Mathf.Floor((float)longueur / 100) * 100);
        }
        // si les 10centimes du nombre sont superieur ou egal a 50, on arrondi a 50centimes pres
        else
        {
            longueurArrondie = Mathf.FloorToInt((Mathf.Floor((float)longueur / 100) + 0.5f) * 100);
        }

        // Four cells per 100 plus a closing post: 2000 gives 81 cells and case50 = (81 + 1) / 2 =
        // 41; 1850 gives 75 cells and case50 = 38.
        nbCases = longueurArrondie * 4 / 100 + 1;
        case50 = (nbCases + 1) / 2;
        // case25 is chosen to land on an odd, post cell near the quarter. 81 cells: quarter 20.0
        // is even, case25 = 21. 77 cells: 19.0 is odd and whole, case25 = 19. 75 cells: 18.5 with
        // even floor, case25 = 19. 79 cells: 19.5 with odd floor, case25 = 21.
        float clesCases25 = ((float)nbCases - 1) / 4;
        if (clesCases25 % 2 == 0)
        {
            case25 = (int)clesCases25 + 1;
        }
        else if (clesCases25 - Mathf.Floor(clesCases25) != 0)
        {
            if (Mathf.FloorToInt(clesCases25) % 2 == 0)
            {
                case25 = (int)clesCases25 + 1;
            }
            else if (Mathf.FloorToInt(clesCases25) % 2 != 0)
            {
                case25 = (int)clesCases25 + 2;
            }
        }
        else
        {
            case25 = (int)clesCases25;
        }

        // case75 is nbCases − case25, plus one when that difference is even: 81 cells give 60 → 61
        // and 77 cells give 58 → 59.
        float clesCases75 = nbCases - case25;
        if (clesCases75 % 2 == 0)
        {
            case75 = (int)clesCases75 + 1;
        }
        else
        {
            case75 = (int)clesCases75;
        }

        // A null table takes the fresh-layout path, which ends by instantiating the fence.
        creerTableaux(null);
    }
    /// <summary>
    /// With an accessory table it only forwards it to creerTableaux. With null it destroys every
    /// child (panels, posts, accessories, bins and benches), clears all cell tables and both
    /// counters, and zeroes this fence's depth global. Unity delays Destroy to the end of the
    /// frame, so the old children still exist while the same call builds new ones.
    /// </summary>
    public void RazLigne(string[] tabAccessoireInter)
    {
        if (tabAccessoireInter != null)
        {
            creerTableaux(tabAccessoireInter);
        }
        else
        {
            foreach (Transform child in gameObject.transform)
            {
                Destroy(child.gameObject);
            }
            System.Array.Clear(tabObjetsBase, 0, tabBase.Length);
            System.Array.Clear(tabConstruction, 0, tabConstruction.Length);
            System.Array.Clear(tabAccessoires1m, 0, tabAccessoires1m.Length);
            System.Array.Clear(tabAccessoires2m, 0, tabAccessoires2m.Length);
            System.Array.Clear(tabAccessoires3m, 0, tabAccessoires3m.Length);
            System.Array.Clear(tabAccessoiresPoubelle, 0, tabAccessoiresPoubelle.Length);
            System.Array.Clear(tabAccessoiresAssisDebout, 0, tabAccessoiresAssisDebout.Length);
            // Back to the origin; deplacePalissade is what moves the fence into place again.
            gameObject.transform.position = new Vector3(0, 0, 0);
            gameObject.transform.Rotate(new Vector3(0, 0, 0));
            countNbPMR = 0;
            countNbPoubelles = 0;
            // ligneActu 0 owns the Haut depth value, any other line the Bas one.
            if (ligneActu == 0)
            {
                Global.accessoireDepassePisteHaut = 0;
            }
            else
            {
                Global.accessoireDepassePisteBas = 0;
            }
            System.Array.Clear(tabBase, 0, tabBase.Length);
            System.Array.Clear(tabAccessoiresConstruction, 0, tabAccessoiresConstruction.Length);
        }
    }

    /// <summary>
    /// Fresh layout: size every table to nbCases + 1, write the post/interval skeleton, then place
    /// volleyball, basket and goal items from the globals. setButsBresiliens runs after
    /// setPoteauBasket so a goal takes the quarter cell over a basket, and setCasesAngles must come
    /// last because it ends with calculeAccessoires(true), which fills gaps and instantiates
    /// everything.
    /// </summary>
    private void creerTableaux(string[] tabAccessoireInter)
    {
        if (tabAccessoireInter == null)
        {
            System.Array.Resize(ref tabBase, nbCases + 1);
            System.Array.Resize(ref tabObjetsBase, nbCases + 1);
            System.Array.Resize(ref tabConstruction, nbCases + 1);
            System.Array.Resize(ref tabAccessoires1m, nbCases + 1);
            System.Array.Resize(ref tabAccessoires2m, nbCases + 1);
            System.Array.Resize(ref tabAccessoires3m, nbCases + 1);
            System.Array.Resize(ref tabAccessoiresPoubelle, nbCases + 1);
            System.Array.Resize(ref tabAccessoiresAssisDebout, nbCases + 1);
            // Index 0 is skipped here as in every other table loop.
            for (int i = 1; i < tabBase.Length; ++i)
            {
                if (i % 2 == 0)
                {
                    tabBase[i] = "intervalle";
                }
                else
                {
                    tabBase[i] = "poteau1";
                }
            }
            // Each setter also writes its flag back into Global.
            setPoteauVolley(Global.bVolley);
            setPoteauBasket(0, Global.bPanierBasketLateralGauche);
            setPoteauBasket(1, Global.bPanierBasketLateralDroite);
            setButsBresiliens(Global.bButBresilienGauche, Global.bButBresilienDroite);
            // Sized like the other tables so accessory copies line up cell for cell.
            System.Array.Resize(ref tabAccessoiresConstruction, nbCases + 1);
            setCasesAngles();
        }
        else
        {
            // Accessory path: copy the non-null entries of the given table into
            // tabAccessoiresConstruction, stopping before the last index. With no pending
            // insertion the fence is rebuilt through majLigne; otherwise setAccessoire swaps the
            // affected panels for the accessory in place. calculeAccessoires(false) then refreshes
            // the slot tables without instantiating again.
            for (int i = 1; i < tabAccessoireInter.Length - 1; ++i)
            {
                if (tabAccessoireInter[i] != null)
                {
                    tabAccessoiresConstruction[i] = tabAccessoireInter[i];
                }
            }
            if (nomInterAccessoire == string.Empty)
            {
                majLigne();
            }
            else
            {
                setAccessoire();
            }
            calculeAccessoires(false);
        }
    }

    /// <summary>
    /// Middle cell: an active volleyball post goes into all three tables; otherwise tabBase gets a
    /// plain post and the build and fixed-item cells are left null for panels and slots.
    /// </summary>
    private void setPoteauVolley(bool bActiver)
    {
        Global.bVolley = bActiver;

        if (bActiver)
        {
            tabBase[case50] = "poteauVolley";
            tabConstruction[case50] = tabBase[case50];
            tabObjetsBase[case50] = tabBase[case50];
        }
        else
        {
            tabBase[case50] = "poteau1";
            tabConstruction[case50] = null;
            tabObjetsBase[case50] = null;
        }
    }
    /// <summary>
    /// gaucheDroite 0 works on case25 and the left globals, any other value on case75 and the right
    /// ones. With a Brazilian goal enabled on that side the cell is left alone, so the goal written
    /// afterwards takes it.
    /// </summary>
    private void setPoteauBasket(int gaucheDroite, bool bActiver)
    {
        int caseActu = case25;
        bool bButBresilien = false;
        if (gaucheDroite == 0)
        {
            Global.bPanierBasketLateralGauche = bActiver;
            if (Global.bButBresilienGauche)
            {
                bButBresilien = true;
            }
        }
        else
        {
            caseActu = case75;
            Global.bPanierBasketLateralDroite = bActiver;
            if (Global.bButBresilienDroite)
            {
                bButBresilien = true;
            }
        }
        if (bActiver)
        {
            if (!bButBresilien)
            {
                tabBase[caseActu] = "poteauBasket";
                tabConstruction[caseActu] = "poteauBasket";
                tabObjetsBase[caseActu] = "poteauBasket";
            }
        }
        else
        {
            if (!bButBresilien)
            {
                tabBase[caseActu] = "poteau1";
                tabConstruction[caseActu] = null;
                tabObjetsBase[caseActu] = null;
            }
        }
    }

    /// <summary>
    /// Goal prefab name from the stored width: 100 → "butBresilien1m", 200 → "butBresilien2m", any
    /// other value → "butBresilien1m1". A side that is off gets its quarter cell back as a basket
    /// post when that basket is on, or as a plain post.
    /// </summary>
    private void setButsBresiliens(bool butGauche, bool butDroite)
    {
        Global.bButBresilienDroite = butDroite;
        Global.bButBresilienGauche = butGauche;
        string nomObjGauche = "butBresilien";
        string nomObjDroite = "butBresilien";
        if (butGauche == true)
        {
            if (Global.largeurButBresilienGauche == 100)
            {
                nomObjGauche += "1m";
            }
            else if (Global.largeurButBresilienGauche == 200)
            {
                nomObjGauche += "2m";
            }
            else
            {
                nomObjGauche += "1m1";
            }
            tabBase[case25] = nomObjGauche;
            tabConstruction[case25] = tabBase[case25];
            tabObjetsBase[case25] = tabBase[case25];
        }
        else
        {
            if (!Global.bPanierBasketLateralGauche)
            {
                tabBase[case25] = "poteau1";
                // Only a non-accessory name is cleared, so an accessory already covering the
                // quarter cell stays in the build table.
                if (tabConstruction[case25] != null && !tabConstruction[case25].Contains("accessoire"))
                {
                    tabConstruction[case25] = null;
                }
                tabObjetsBase[case25] = null;
            }
            else
            {
                tabBase[case25] = "poteauBasket";
                tabConstruction[case25] = "poteauBasket";
                tabObjetsBase[case25] = "poteauBasket";
            }
        }
        if (butDroite == true)
        {
            if (Global.largeurButBresilienDroite == 100)
            {
                nomObjDroite += "1m";
            }
            else if (Global.largeurButBresilienDroite == 200)
            {
                nomObjDroite += "2m";
            }
            else
            {
                nomObjDroite += "1m1";
            }
            tabBase[case75] = nomObjDroite;
            tabConstruction[case75] = tabBase[case75];
            tabObjetsBase[case75] = tabBase[case75];
        }
        else
        {
            if (!Global.bPanierBasketLateralDroite)
            {
                tabBase[case75] = "poteau1";
                if (tabConstruction[case75] != null && !tabConstruction[case75].Contains("accessoire"))
                {
                    tabConstruction[case75] = null;
                }
                tabObjetsBase[case75] = null;
            }
            else
            {
                tabBase[case75] = "poteauBasket";
                tabConstruction[case75] = "poteauBasket";
                tabObjetsBase[case75] = "poteauBasket";
            }
        }
        setCasesButsBresiliens();
    }
    /// <summary>
    /// Spreads each enabled goal over the cells around its quarter cell and frames it with posts.
    /// Width 200 covers case − 3 to case + 3 and any other width case − 1 to case + 1; with case25
    /// = 21 that is cells 18–24 with posts at 17 and 25, or 20–22 with posts at 19 and 23. The
    /// quarter cell needs at least four cells on each side for the frame posts.
    /// </summary>
    private void setCasesButsBresiliens()
    {
        int depart75 = case75 - 1;
        int arrivee75 = case75 + 2;
        if (Global.largeurButBresilienDroite == 200)
        {
            depart75 = case75 - 3;
            arrivee75 = case75 + 4;
        }
        int depart25 = case25 - 1;
        int arrivee25 = case25 + 2;
        if (Global.largeurButBresilienGauche == 200)
        {
            depart25 = case25 - 3;
            arrivee25 = case25 + 4;
        }
        if (Global.bButBresilienGauche)
        {
            for (int i = depart25; i < arrivee25; ++i)
            {
                tabConstruction[i] = tabBase[case25];
                tabObjetsBase[i] = tabBase[case25];
            }
            // Frame posts go into tabObjetsBase too, so setTabObjetsBase treats them as fixed
            // items.
            tabConstruction[depart25 - 1] = "poteau1";
            tabConstruction[arrivee25] = "poteau1";
            tabObjetsBase[depart25 - 1] = "poteau1";
            tabObjetsBase[arrivee25] = "poteau1";
        }
        else
        {
            // Removal branch: acts only while tabBase still names a goal at the quarter cell,
            // clearing the build cells from case − 1 to case (width 200: case − 3 to case + 2)
            // before restoring the basket or plain post.
            string sBase = tabBase[case25];
            if (sBase.Contains("butBresilien"))
            {
                for (int i = depart25; i < arrivee25 - 1; ++i)
                {
                    tabConstruction[i] = null;
                }
                if (!Global.bPanierBasketLateralGauche)
                {
                    tabBase[case25] = "poteau1";
                    tabConstruction[case25] = null;
                    tabObjetsBase[case25] = null;
                }
                else
                {
                    tabBase[case25] = "poteauBasket";
                    tabConstruction[case25] = "poteauBasket";
                    tabObjetsBase[case25] = "poteauBasket";
                }
            }
        }

        // Same for the right goal around case75; this removal branch also clears tabObjetsBase
        // over its span.
        if (Global.bButBresilienDroite)
        {
            for (int i = depart75; i < arrivee75; ++i)
            {
                tabConstruction[i] = tabBase[case75];
                tabObjetsBase[i] = tabBase[case75];
            }
            tabConstruction[depart75 - 1] = "poteau1";
            tabConstruction[arrivee75] = "poteau1";
            tabObjetsBase[depart75 - 1] = "poteau1";
            tabObjetsBase[arrivee75] = "poteau1";
        }
        else
        {
            string sBase = tabBase[case75];
            if (sBase.Contains("butBresilien"))
            {
                for (int i = depart75; i < arrivee75 - 1; ++i)
                {
                    tabConstruction[i] = null;
                    tabObjetsBase[i] = null;
                }
                if (!Global.bPanierBasketLateralDroite)
                {
                    tabBase[case75] = "poteau1";
                    tabConstruction[case75] = null;
                    tabObjetsBase[case75] = null;
                }
                else
                {
                    tabBase[case75] = "poteauBasket";
                    tabConstruction[case75] = "poteauBasket";
                    tabObjetsBase[case75] = "poteauBasket";
                }
            }
        }
    }
    /// <summary>
    /// Writes the corner cells at both ends for Global.angleType, with L the last cell. 0 puts
    /// fixed plain posts on cells 1 and L and clears corner names left in cells 2–5 and L − 4 to L
    /// − 2. 1 (round) and 2 (right) fill cells 1–4 and L − 3 to L with the corner prefab and put
    /// posts at 5 and L − 4. 3 leaves the ends alone, and values above 3 are reset to 0. Ends by
    /// computing slots and building.
    /// </summary>
    private void setCasesAngles()
    {
        if (Global.angleType > 3)
        {
            Global.angleType = 0;
        }
        switch (Global.angleType)
        {
            case 0:
                tabConstruction[1] = "poteau1";
                tabObjetsBase[1] = "poteau1";
                for (int i = 2; i < 6; ++i)
                {
                    if (tabConstruction[i] != null && tabConstruction[i].Contains("Angle"))
                    {
                        tabConstruction[i] = null;
                        tabObjetsBase[i] = null;
                    }
                }
                tabConstruction[tabConstruction.Length - 1] = "poteau1";
                tabObjetsBase[tabObjetsBase.Length - 1] = "poteau1";
                for (int i = tabConstruction.Length - 5; i < tabConstruction.Length - 2; ++i)
                {
                    if (tabConstruction[i] != null && tabConstruction[i].Contains("Angle"))
                    {
                        tabConstruction[i] = null;
                        tabObjetsBase[i] = null;
                    }
                }
                break;
            case 1:
                string objAngle = "grilleAngleRond";
                if (ligneActu == 1)
                {
                    objAngle = "grilleAngleRondBas";
                }
                for (int i = 1; i < 5; ++i)
                {
                    tabConstruction[i] = objAngle;
                    tabObjetsBase[i] = objAngle;
                }
                tabConstruction[5] = "poteau1";
                tabObjetsBase[5] = "poteau1";
                for (int i = tabConstruction.Length - 4; i < tabConstruction.Length; ++i)
                {
                    tabConstruction[i] = objAngle;
                    tabObjetsBase[i] = objAngle;
                }
                tabConstruction[tabConstruction.Length - 5] = "poteau1";
                tabObjetsBase[tabConstruction.Length - 5] = "poteau1";
                break;
            case 2:
                for (int i = 1; i < 5; ++i)
                {
                    tabConstruction[i] = "grilleAngleDroit";
                    tabObjetsBase[i] = "grilleAngleDroit";
                }
                tabConstruction[5] = "poteau1";
                tabObjetsBase[5] = "poteau1";
                for (int i = tabConstruction.Length - 4; i < tabConstruction.Length; ++i)
                {
                    tabConstruction[i] = "grilleAngleDroit";
                    tabObjetsBase[i] = "grilleAngleDroit";
                }
                tabConstruction[tabConstruction.Length - 5] = "poteau1";
                tabObjetsBase[tabConstruction.Length - 5] = "poteau1";
                break;
            default:
                break;
        }
        calculeAccessoires(true);
    }
    /// <summary>
    /// Fills each empty stretch between two consecutive posts (plain, volleyball or basket) with
    /// panels. A gap of 4 cells takes one grille1m, 6 one grille1m55 and 8 one grille2m, while 2
    /// resets the fence and stops. Longer gaps get a new post 6 or 8 cells on, added to the key
    /// list so the remainder is handled on the next pass: 10 → 1m55 + 1m, 12 → 1m55 + 1m55, 14 → 2m
    /// + 1m55, 16 → 2m + 2m, 18 → 2m + 1m55 + 1m, 20 → 2m + 1m55 + 1m55.
    /// </summary>
    private void remplirIntervalles()
    {
        // Keys are read after fixed items and corners are written, so goal frame posts and corner
        // posts split gaps too.
        ArrayList cles = new ArrayList();
        for (int i = 1; i < tabConstruction.Length; ++i)
        {
            if (tabConstruction[i] == "poteau1" || tabConstruction[i] == "poteauVolley" || tabConstruction[i] == "poteauBasket")
            {
                cles.Add(i);
            }
        }
        for (int i = 0; i < cles.Count - 1; ++i)
        {
            int cle = (int)cles[i];
            int cleSuivant = (int)cles[i + 1];
            // A stretch whose last cell already holds something (goal, corner or accessory) is
            // left as it is.
            if (tabConstruction[cleSuivant - 1] == null || tabConstruction[cleSuivant - 1] == string.Empty)
            {
                switch (cleSuivant - cle)
                {
                    case 0:
                        break;
                    case 2:
                        // Two cells fit no panel: the fence is reset through RazLigne(null) and
                        // filling stops.
                        RazLigne(null);
                        return;
                    case 4:
                        for (int j = cle + 1; j < cle + 4; ++j)
                        {
                            tabConstruction[j] = "grille1m";
                        }
                        break;
                    case 6:
                    case 10:
                    case 12:
                        if (cleSuivant - cle > 6)
                        {
                            cles.Insert(i + 1, cle + 6);
                            // An inserted post never overwrites a volleyball or basket post
                            // already on that cell.
                            if (tabConstruction[cle + 6] != "poteauVolley" && tabConstruction[cle + 6] != "poteauBasket")
                            {
                                tabConstruction[cle + 6] = "poteau1";
                            }
                        }
                        for (int j = cle + 1; j < cle + 6; ++j)
                        {
                            tabConstruction[j] = "grille1m55";
                        }
                        break;
                    case 8:
                    case 14:
                    case 16:
                        if (cleSuivant - cle > 8)
                        {
                            cles.Insert(i + 1, cle + 8);
                            if (tabConstruction[cle + 8] != "poteauVolley" && tabConstruction[cle + 8] != "poteauBasket")
                            {
                                tabConstruction[cle + 8] = "poteau1";
                            }
                        }
                        for (int j = cle + 1; j < cle + 8; ++j)
                        {
                            tabConstruction[j] = "grille2m";
                        }
                        break;
                    default:
                        cles.Insert(i + 1, cle + 8);
                        if (tabConstruction[cle + 8] != "poteauVolley" && tabConstruction[cle + 8] != "poteauBasket")
                        {
                            tabConstruction[cle + 8] = "poteau1";
                        }
                        for (int j = cle + 1; j < cle + 8; ++j)
                        {
                            tabConstruction[j] = "grille2m";
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Instantiates "objets/&lt;name&gt;" once for each run of equal consecutive cell names, left
    /// to right from x = 0, under this object and on the "Palissades" layer, moving posObjets on by
    /// the size of every piece except posts. Each object is tagged with its first cell and this
    /// line so supprimerGrille, rafficheGrillePerso and the getters can find it by indice. After
    /// the loop it initialises level-1 grids, rebuilds sensors and, when ligneActu is 1 or an
    /// accessory change flagged it, rebuilds both frontons.
    /// </summary>
    private void construireLigne()
    {
        // comparaison holds the current run's name; a different name starts a new object.
        string comparaison = string.Empty;
        posObjets = 0;
        float profondeurMax = 0;
        GameObject objet = null;
        bool bPremiereGrille = false;
        grille grilleTempo = null;
        for (int i = 1; i < tabConstruction.Length; i++)
        {
            if (comparaison != tabConstruction[i])
            {
                comparaison = tabConstruction[i];
                // Size from Global.tailleObjets scaled by 0.01: a size of 200 moves posObjets on
                // by 2.
                float TailleObjet = int.Parse((Global.tailleObjets[tabConstruction[i]]).ToString()) * 0.01f;
                // (−90, 180, 0) is the base orientation of every fence piece; per-line turns are
                // added below.
                objet = (GameObject)Instantiate(Resources.Load("objets/" + tabConstruction[i]), new Vector3(posObjets, 0, 0), Quaternion.Euler(-90, 180, 0));
                objet.transform.parent = gameObject.transform;
                Global.ChangeLayers(objet, "Palissades");
                if (tabConstruction[i].Contains("accessoire"))
                {
                    // Recovers the centre cell that ajoutAccessoire used: a 1 m accessory whose
                    // run starts at cell 10 gets 10 + 2 − 1 = 11, a 3 m one starting at 16 gets 16
                    // + 6 − 1 = 21.
                    objet.GetComponent<accessoires>().indicePos = i + (int)TailleObjet * 2 - 1;
                    objet.GetComponent<accessoires>().nomAccessoire = tabConstruction[i];
                    if (!tabConstruction[i].Contains("PMR"))
                    {
                        if (ligneActu == 0)
                        {
                            // On ligneActu 0, non-PMR accessories turn child 0 by 180°. Portals
                            // then swap child 0 for child 1 from height 2, and from height 3 also
                            // show child 2, whose grid is told this line.
                            objet.transform.GetChild(0).transform.Rotate(new Vector3(0, 0, 180));
                        }
                        if (tabConstruction[i].Contains("Portail"))
                        {
                            if (ligneActu == 0)
                            {
                                if (Global.hauteurCadresDefaut0 == 2)
                                {
                                    objet.transform.GetChild(0).gameObject.SetActive(false);
                                    objet.transform.GetChild(1).gameObject.SetActive(true);
                                }
                                else if (Global.hauteurCadresDefaut0 >= 3)
                                {
                                    objet.transform.GetChild(0).gameObject.SetActive(false);
                                    objet.transform.GetChild(1).gameObject.SetActive(true);
                                    objet.transform.GetChild(2).gameObject.SetActive(true);
                                    objet.transform.GetChild(2).GetComponentInChildren<grille>().palissadeFronton = ligneActu;
                                }
                            }
                            else
                            {
                                if (Global.hauteurCadresDefaut1 == 2)
                                {
                                    objet.transform.GetChild(0).gameObject.SetActive(false);
                                    objet.transform.GetChild(1).gameObject.SetActive(true);
                                }
                                else if (Global.hauteurCadresDefaut1 >= 3)
                                {
                                    objet.transform.GetChild(0).gameObject.SetActive(false);
                                    objet.transform.GetChild(1).gameObject.SetActive(true);
                                    objet.transform.GetChild(2).gameObject.SetActive(true);
                                    objet.transform.GetChild(2).GetComponentInChildren<grille>().palissadeFronton = ligneActu;
                                }
                            }
                        }
                    }
                    else
                    {
                        // PMR pieces show child 2 from height 3; PMR22 and the other PMR names are
                        // shifted by their own size on opposite lines, and ligneActu 1 also resets
                        // their rotation to (−90, 0, 0).
                        if ((ligneActu == 0 ? Global.hauteurCadresDefaut0 : Global.hauteurCadresDefaut1) >= 3)
                        {
                            objet.transform.GetChild(2).gameObject.SetActive(true);
                        }
                        objet.transform.GetChild(2).GetComponentInChildren<grille>().palissadeFronton = ligneActu;
                        if (ligneActu == 1)
                        {
                            if (tabConstruction[i].Contains("PMR22"))
                            {
                                objet.transform.localPosition = new Vector3(posObjets + TailleObjet, 0, 0);
                                objet.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                            }
                            else
                            {
                                objet.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                            }
                        }
                        else
                        {
                            if (!tabConstruction[i].Contains("PMR22"))
                            {
                                objet.transform.localPosition = new Vector3(posObjets + TailleObjet, 0, 0);
                            }
                            else
                            {
                                objet.transform.localPosition = new Vector3(posObjets, 0, 0);
                            }
                        }
                    }
                }
                else if (tabConstruction[i].Contains("grille"))
                {

                    // Panels record their first cell and line; the first one built becomes
                    // premiereGrille.
                    grille scriptGrille = objet.GetComponentInChildren<grille>();
                    grilleTempo = scriptGrille;
                    scriptGrille.indice = i;
                    scriptGrille.palissadeFronton = ligneActu;
                    if (!bPremiereGrille)
                    {
                        premiereGrille = scriptGrille;
                        bPremiereGrille = true;
                    }
                    scriptGrille.majPareFilet();
                    // Grid types 1 and 2 switch mesh and any other type only refreshes the
                    // material, the same split used in changeTypeGrilleGlobal, insererAccessoire
                    // and insererGrilleAccessoire.
                    if (Global.typeGrille > 0 && Global.typeGrille < 3)
                    {
                        scriptGrille.changeMesh(-1);
                    }
                    else
                    {
                        scriptGrille.lancerChangeMateriau(0);
                    }

                    // A corner grid after cell 1 becomes derniereGrille and the one at cell 1 is
                    // flagged −1; when corners do not count as part of the fence they move to the
                    // "Frontons" layer.
                    if (tabConstruction[i].Contains("Angle"))
                    {
                        if (i > 1)
                        {
                            derniereGrille = scriptGrille;
                        }
                        else
                        {
                            scriptGrille.iDernierPremier = -1;
                        }
                        if (!Global.bAnglesDansPalissade)
                        {
                            Global.ChangeLayers(objet, "Frontons");
                        }
                    }
                }
                else if (tabConstruction[i].Contains("Bresilien"))
                {
                    // Goals left of the middle cell show the left basket at the child given by its
                    // height index, the others the right basket.
                    if (i < case50)
                    {
                        if (Global.bPanierBasketLateralGauche)
                        {
                            objet.transform.GetChild(0).transform.GetChild(Global.hauteurPanierBasketLateralGauche).gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (Global.bPanierBasketLateralDroite)
                        {
                            objet.transform.GetChild(0).transform.GetChild(Global.hauteurPanierBasketLateralDroite).gameObject.SetActive(true);
                        }
                    }
                    // The goal's own grid is reached by fixed child positions, child 4 then child
                    // 0, and linked back to this fence through paliFrontonObjet.
                    grille scriptGrille = objet.transform.GetChild(4).transform.GetChild(0).GetComponent<grille>();
                    scriptGrille.indice = i;
                    scriptGrille.palissadeFronton = ligneActu;
                    scriptGrille.paliFrontonObjet = gameObject;
                    if (Global.typeGrille != 0)
                    {
                        scriptGrille.changeMesh(-1);
                    }
                    scriptGrille.majPareFilet();
                    int valeurHauteur = Global.hauteurCadresDefaut0;
                    if (ligneActu == 1)
                    {
                        valeurHauteur = Global.hauteurCadresDefaut1;
                    }
                    else if (ligneActu == 2)
                    {
                        valeurHauteur = Global.hauteurCadresDefaut2;
                    }
                    else if (ligneActu == 3)
                    {
                        valeurHauteur = Global.hauteurCadresDefaut3;
                    }

                    // Heights above 1 are applied to the goal's grid; 1 keeps the prefab as built.
                    if (valeurHauteur > 1)
                    {
                        scriptGrille.changeHauteur(valeurHauteur, true);
                    }
                }
                // ligneActu 1 turns the goal frame 180°, and the 1m1 goal also gets a local y of
                // −0.201 on that frame.
                if (ligneActu == 1 && tabConstruction[i].Contains("Bresilien"))
                {
                    objet.transform.GetChild(0).transform.Rotate(new Vector3(0, 0, 180));
                    if (tabConstruction[i].Contains("butBresilien1m1"))
                    {
                        Vector3 posBut = objet.transform.GetChild(0).transform.localPosition;
                        posBut.y = -0.201f;
                        objet.transform.GetChild(0).transform.localPosition = posBut;
                    }
                    profondeurMax = Mathf.Max(Mathf.FloorToInt(int.Parse((Global.profondeurObjets[tabConstruction[i]].ToString()))), profondeurMax);
                }
                else if (tabConstruction[i].Contains("Angle"))
                {
                    // Corners turn by line and end: on ligneActu 1 the first turns −90° and moves
                    // back by its size along local x, the last 180°; on ligneActu 0 the first
                    // turns 180° and moves by its size along local y, the last 270°, and right
                    // corners also move and flip child 2.
                    if (ligneActu == 1)
                    {
                        if (i == 1)
                        {
                            objet.transform.Rotate(0, 0, -90);
                            objet.transform.Translate(-TailleObjet, 0, 0);
                        }
                        else
                        {
                            objet.transform.Rotate(0, 0, 180);
                        }

                    }
                    else if (ligneActu == 0)
                    {
                        if (Global.angleType == 2)
                        {
                            objet.transform.GetChild(2).localPosition = new Vector3(0.015f, 0, 0);
                            objet.transform.GetChild(2).Rotate(new Vector3(0, 0, 180));
                        }

                        if (i == 1)
                        {
                            objet.transform.Rotate(0, 0, 180);
                            objet.transform.Translate(0, TailleObjet, 0);
                        }
                        else
                        {
                            objet.transform.Rotate(0, 0, 270);
                        }
                    }

                }
                else if (tabConstruction[i].Contains("Volley") && ligneActu == 1 || tabConstruction[i].Contains("poteau1") && ligneActu == 1 || tabConstruction[i].Contains("poteauBasket") && ligneActu == 0)
                {
                    // Volleyball and plain posts flip on ligneActu 1, basket posts on ligneActu 0.
                    objet.transform.Rotate(0, 0, 180);
                }

                if (!tabConstruction[i].Contains("poteau"))
                {
                    posObjets += TailleObjet;
                    // Stops once the layout passes the rounded length plus 50 in scene units, 20.5
                    // for longueurArrondie 2000. Returning here skips grid initialisation, the
                    // sensor rebuild and the fronton updates.
                    if (posObjets > (longueurArrondie + 50) / 100f)
                    {
                        return;
                    }
                }
                else
                {
                    if (!tabConstruction[i].Contains("Volley") && !tabConstruction[i].Contains("Basket"))
                    {
                        objet.GetComponent<poteau>().indice = i;
                        objet.GetComponent<poteau>().palissadeFronton = ligneActu;
                        // The first post, and with corners kept out of the fence the post at cell
                        // 5, go to the "Frontons" layer; the first is flagged −1 and, with no
                        // corners, turned 90° one way or the other depending on line.
                        if (i == 1 || (!Global.bAnglesDansPalissade && i == 5 && Global.angleType > 0))
                        {
                            if (i == 1)
                            {
                                objet.GetComponent<poteau>().iDernierPremier = -1;
                                if (Global.angleType == 0)
                                {
                                    if (ligneActu == 1)
                                    {
                                        objet.transform.Rotate(0, 0, 90);
                                    }
                                    else
                                    {
                                        objet.transform.Rotate(0, 0, -90);
                                    }
                                }
                            }
                            if (!Global.bAnglesDansPalissade)
                            {
                                Global.ChangeLayers(objet, "Frontons");
                            }
                        }
                        else if (i == tabBase.Length - 1 || (!Global.bAnglesDansPalissade && i == tabBase.Length - 5 && Global.angleType > 0))
                        {
                            // Same at the other end: the last cell, or four before it with corners
                            // kept out, flagged 1 for the last one.
                            if (i == tabBase.Length - 1)
                            {
                                objet.GetComponent<poteau>().iDernierPremier = 1;
                                if (Global.angleType == 0)
                                {
                                    if (ligneActu == 1)
                                    {
                                        objet.transform.Rotate(0, 0, -90);
                                    }
                                    else
                                    {
                                        objet.transform.Rotate(0, 0, 90);
                                    }
                                }
                            }
                            if (!Global.bAnglesDansPalissade)
                            {
                                Global.ChangeLayers(objet, "Frontons");
                            }
                        }
                        // At the closing post the last grid seen becomes derniereGrille.
                        if (i == tabBase.Length - 1)
                        {
                            derniereGrille = grilleTempo;
                        }
                    }
                    else if (tabConstruction[i].Contains("Volley"))
                    {
                        objet.GetComponent<poteau>().palissadeFronton = ligneActu;
                        objet.GetComponent<poteau>().indice = i;
                    }
                    // Basket posts show the child at their side's height index, and their
                    // attachments follow whether this line's pare-ballon height is above 0.
                    if (tabConstruction[i].Contains("Basket"))
                    {
                        if (i < case50)
                        {
                            objet.transform.GetChild(Global.hauteurPanierBasketLateralGauche).gameObject.SetActive(true);
                        }
                        else
                        {
                            objet.transform.GetChild(Global.hauteurPanierBasketLateralDroite).gameObject.SetActive(true);
                        }
                        objet.GetComponent<poteaBasket>().palissadeFronton = ligneActu;
                        objet.GetComponent<poteaBasket>().indice = i;
                        int valeurHauteurPareBallon = Global.hauteurPareBallonDefaut0;
                        if (ligneActu == 1)
                        {
                            valeurHauteurPareBallon = Global.hauteurPareBallonDefaut1;
                        }
                        if (valeurHauteurPareBallon > 0)
                        {
                            objet.GetComponent<poteaBasket>().affMasqueAttaches(true, this);
                        }
                        else
                        {
                            objet.GetComponent<poteaBasket>().affMasqueAttaches(false, this);
                        }
                    }
                }
            }
        }
        //fin du for
        foreach (grille g in gameObject.GetComponentsInChildren<grille>())
        {
            // Grids are initialised only after every piece exists.
            if (g.niveau == 1)
            {
                g.initGrille(true);
            }
        }
        creerBlocsCapteurs();
        // ligneActu 1 always rebuilds the frontons; ligneActu 0 only after an accessory change.
        if (ligneActu == 1 || bInsertAccessoire == true)
        {
            bInsertAccessoire = false;
            frontonRef.majLigne();
            frontonRefGauche.majLigne();
        }

    }

    /// <summary>
    /// Places the fence from frontonRef: x = −posObjets / 2 centres it on 0, and z is the fronton's
    /// z plus a corner margin for ligneActu 0, or that z minus the fronton's built length and the
    /// margin otherwise. The margin is 1 for round corners, 1.1 for any other type above 0, 0
    /// without corners. Example: fronton at z 0, length 30, round corners → z 1 or z −31. Sensor
    /// containers follow to the same z.
    /// </summary>
    public void deplacePalissade()
    {
        float decalage = frontonRef.posObjets;
        Vector3 posFronton = frontonRef.transform.position;
        bDeplacee = true;
        float positionZ;

        float margeAngles = 0;
        if (Global.angleType > 0)
        {
            if (Global.angleType == 1)
            {
                margeAngles = 1f;
            }
            else
            {
                margeAngles = 1.1f;
            }

        }

        if (ligneActu == 0)
        {
            positionZ = posFronton.z + margeAngles;
        }
        else
        {
            positionZ = posFronton.z - decalage - margeAngles;
            majInfos();
        }
        gameObject.transform.position = new Vector3(-(posObjets / 2), gameObject.transform.position.y, positionZ);
        majInfos();
        deplaceBlocsCapteurs(positionZ);

    }

    /// <summary>
    /// Does nothing while Global.bRechargeUI is set. Shows the built length, e.g. posObjets 20
    /// reads "22 m". With PFLibre it adds the safety margins, the track radius or the lane widths
    /// and inner margin, and the space of each enabled end basket, writes the total to the input
    /// and labels, and sends it in hundredths to changerLongueurTerrain. Without PFLibre it copies
    /// the input's text into the labels.
    /// </summary>
    public void majInfos()
    {
        if (!Global.bRechargeUI)
        {
            float valeurLongueur = posObjets + 2; // ajout des deux cote 
            GameObject.Find("ValueLongueur").GetComponent<Text>().text = valeurLongueur + " m";
            GameObject.Find("CartoucheLongueurTerrain").GetComponent<Text>().text = "- " + valeurLongueur + " m";
            // A scene lookup that hides the inspector field of the same name.
            piste scriptPiste = FindObjectOfType(typeof(piste)) as piste;
            if (scriptPiste.PFLibre)
            {
                if (scriptPiste.nbCouloirs > 0)
                {
                    valeurLongueur = valeurLongueur + scriptPiste.securiteAutourPiste * 2f / 100f;
                    if (!scriptPiste.QuartOuDemi)
                    {

                        // Whole track: twice the track radius; with QuartOuDemi the lane widths
                        // and the inner margin are added on both sides instead.
                        valeurLongueur = valeurLongueur + 2f * piste.RayonPisteInfo / 100f;
                    }
                    else
                    {

                        valeurLongueur = valeurLongueur + 2f * (scriptPiste.nbCouloirs * scriptPiste.largeurCouloirs / 100f);
                        valeurLongueur = valeurLongueur + 2f * (scriptPiste.securiteInterieurPiste / 100f);
                    }
                }
                else
                {
                    valeurLongueur = valeurLongueur + scriptPiste.securiteAutourPiste * 2f / 100f;
                }

                if (Global.bPanierBasketDroite)
                {
                    valeurLongueur = valeurLongueur + Global.espaceBasket / 100f;
                }
                if (Global.bPanierBasketGauche)
                {
                    valeurLongueur = valeurLongueur + Global.espaceBasket / 100f;
                }
                GameObject.Find("inputlLongueurPF").GetComponent<UnityEngine.UI.InputField>().text = string.Empty + valeurLongueur;
                GameObject carto_maj = GameObject.Find("ValueLongueurPF");
                if (carto_maj != null)
                {
                    carto_maj.GetComponent<UnityEngine.UI.Text>().text = string.Empty + valeurLongueur + " m";
                }
                GameObject carto2_maj = GameObject.Find("CartoucheLongueurPF");
                if (carto2_maj != null)
                {
                    carto2_maj.GetComponent<UnityEngine.UI.Text>().text = "- " + valeurLongueur + " m";
                }
                // ToString("G7") keeps at most seven significant digits before int.Parse: 23.5 m
                // becomes "2350".
                scriptPiste.changerLongueurTerrain(int.Parse((valeurLongueur * 100).ToString("G7")));
            }
            else
            {
                string valeurInput = GameObject.Find("inputlLongueurPF").GetComponent<UnityEngine.UI.InputField>().text;
                GameObject carto_maj = GameObject.Find("ValueLongueurPF");
                if (carto_maj != null)
                {
                    carto_maj.GetComponent<UnityEngine.UI.Text>().text = string.Empty + valeurInput + " m";
                }
                GameObject carto2_maj = GameObject.Find("CartoucheLongueurPF");
                if (carto2_maj != null)
                {
                    carto2_maj.GetComponent<UnityEngine.UI.Text>().text = "- " + valeurInput + " m";
                }
            }
        }
    }

    /// <summary>
    /// Linear search from index 1, as cell tables never use 0; returns the first matching cell or
    /// −1.
    /// </summary>
    int IndexOfString(string[] arr, string value)
    {
        for (int i = 1; i < arr.Length; ++i)
        {
            if (arr[i] == value)
                return i;
        }
        return -1;
    }
    /// <summary>
    /// Each switch or change method stores one setting in Global and rebuilds this fence and
    /// palissadeBas, since both read that global.
    /// </summary>
    public void switchBVolley(bool valeur)
    {
        Global.bVolley = valeur;
        majLigne();
        palissadeBas.majLigne();
    }
    public void switchBButBresilienDroite(bool bEtat)
    {
        Global.bButBresilienDroite = bEtat;
        majLigne();
        palissadeBas.majLigne();
    }
    public void switchBButBresilienGauche(bool bEtat)
    {
        Global.bButBresilienGauche = bEtat;
        majLigne();
        palissadeBas.majLigne();
    }
    public void switchBPanierBasketLateralGauche(bool bEtat)
    {
        Global.bPanierBasketLateralGauche = bEtat;
        majLigne();
        palissadeBas.majLigne();
    }
    public void switchBPanierBasketLateralDroite(bool bEtat)
    {
        Global.bPanierBasketLateralDroite = bEtat;
        majLigne();
        palissadeBas.majLigne();
    }
    public void changeHauteurBPanierBasketLateralDroite(int iHauteur)
    {
        Global.hauteurPanierBasketLateralDroite = iHauteur;
        majLigne();
        palissadeBas.majLigne();
    }
    public void changeHauteurBPanierBasketLateralGauche(int iHauteur)
    {
        Global.hauteurPanierBasketLateralGauche = iHauteur;
        majLigne();
        palissadeBas.majLigne();
    }
    public void changeLargeurButBresilienDroite(int valeur)
    {
        Global.largeurButBresilienDroite = valeur;
        majLigne();
        palissadeBas.majLigne();
    }
    public void changeLargeurButBresilienGauche(int valeur)
    {
        Global.largeurButBresilienGauche = valeur;
        majLigne();
        palissadeBas.majLigne();
    }
    /// <summary>
    /// Type 3 paints the shared grid material with the stainless colour, other types with the
    /// palette colour selected in scriptCouleur.
    /// </summary>
    public void changeTypeGrilleGlobal(int typeG)
    {
        Global.typeGrille = typeG;
        if (typeG == 3)
        {
            matGrille.color = Global.couleurInox;

        }
        else
        {
            matGrille.color = Global.tabCouleur[scriptCouleur.indiceCouleurGrilles];
        }
        // Covers every active grille in the scene, not just this fence's. Level-1 grids that are
        // not round corners change mesh, and for types other than 1 and 2 every level-1 grid also
        // refreshes its material.
        grille[] gridArray = (grille[])FindObjectsOfType(typeof(grille));

        if (Global.typeGrille > 0 && Global.typeGrille < 3)
        {
            foreach (grille g in gridArray)
            {
                if (g.niveau == 1 && !g.bAngleRond)
                {

                    g.changeMesh(-1);
                }
            }
        }
        else
        {
            foreach (grille g in gridArray)
            {
                if (g.niveau == 1 && !g.bAngleRond)
                {
                    g.changeMesh(-1);
                }
                if (g.niveau == 1)
                {
                    g.lancerChangeMateriau(0);
                }
            }
        }
    }
    /// <summary>
    /// Stores this fence's height and re-enables its six pare-ballon height toggles, e.g.
    /// "ToggleHauteurPB10" to "ToggleHauteurPB14" for ligneActu 1. At height 3 both lateral basket
    /// "0" toggles are forced on and toggles 1 and 2 locked; any other height unlocks them. The
    /// fence is rebuilt and repositioned before level-1 grids take the new height, corners only
    /// when they count as part of the fence.
    /// </summary>
    public void changeHauteurGrilles(int iHauteur)
    {
        if (ligneActu == 0)
        {
            Global.hauteurCadresDefaut0 = iHauteur;
        }
        else if (ligneActu == 1)
        {
            Global.hauteurCadresDefaut1 = iHauteur;
        }
        GameObject.Find("ToggleHauteurPB" + ligneActu + "0").GetComponent<Toggle>().interactable = true;
        GameObject.Find("ToggleHauteurPB" + ligneActu + "0B").GetComponent<Toggle>().interactable = true;
        GameObject.Find("ToggleHauteurPB" + ligneActu + "1").GetComponent<Toggle>().interactable = true;
        GameObject.Find("ToggleHauteurPB" + ligneActu + "2").GetComponent<Toggle>().interactable = true;
        GameObject.Find("ToggleHauteurPB" + ligneActu + "3").GetComponent<Toggle>().interactable = true;
        GameObject.Find("ToggleHauteurPB" + ligneActu + "4").GetComponent<Toggle>().interactable = true;
        if (iHauteur == 3)
        {
            majUIPanierBasketLateral(true);
            GameObject.Find("ToggleBasketGauche1").GetComponent<Toggle>().interactable = false;
            GameObject.Find("ToggleBasketGauche2").GetComponent<Toggle>().interactable = false;
            GameObject.Find("ToggleBasketDroite1").GetComponent<Toggle>().interactable = false;
            GameObject.Find("ToggleBasketDroite2").GetComponent<Toggle>().interactable = false;
        }
        else
        {
            GameObject.Find("ToggleBasketGauche1").GetComponent<Toggle>().interactable = true;
            GameObject.Find("ToggleBasketGauche2").GetComponent<Toggle>().interactable = true;
            GameObject.Find("ToggleBasketDroite1").GetComponent<Toggle>().interactable = true;
            GameObject.Find("ToggleBasketDroite2").GetComponent<Toggle>().interactable = true;
        }

        majLigne();
        deplacePalissade();
        //change l'etat des grilles 2 et 3m
        grille[] grillesEnfants = gameObject.transform.GetComponentsInChildren<grille>();
        foreach (grille g in grillesEnfants)
        {
            if (g.niveau == 1)
            {
                if (g.bAngle)
                {
                    if (Global.bAnglesDansPalissade)
                    {
                        g.changeHauteur(iHauteur, true);
                    }
                }
                else
                {
                    g.changeHauteur(iHauteur, true);
                }
            }
        }
    }
    /// <summary>
    /// Assigning isOn runs the toggles' value-changed listeners.
    /// </summary>
    private void majUIPanierBasketLateral(bool bEffacer)
    {
        GameObject.Find("ToggleBasketDroite0").GetComponent<Toggle>().isOn = bEffacer;
        GameObject.Find("ToggleBasketGauche0").GetComponent<Toggle>().isOn = bEffacer;
    }
    /// <summary>
    /// Reads the shown length from "ValueLongueur" minus its last two characters (the " m" suffix)
    /// and applies the new corner type to both fences only when that length reaches
    /// checkLongueurMinButBr for it. Otherwise it turns on the toggle at index Global.angleType: 0
    /// "ToggleDroit", 1 "ToggleArrondi", 2 "Toggle45". Nothing happens when the label is missing.
    /// </summary>
    public void changeTypeAngle(int valeur)
    {
        Toggle[] listToggles = new Toggle[3];
        listToggles[0] = GameObject.Find("ToggleDroit").GetComponent<Toggle>();
        listToggles[1] = GameObject.Find("ToggleArrondi").GetComponent<Toggle>();
        listToggles[2] = GameObject.Find("Toggle45").GetComponent<Toggle>();

        GameObject carto_maj = GameObject.Find("ValueLongueur");
        if (carto_maj != null)
        {
            string valeurString_a_convertir = carto_maj.GetComponent<UnityEngine.UI.Text>().text.Substring(0, carto_maj.GetComponent<UnityEngine.UI.Text>().text.Length - 2);
            float valeurFloat = float.Parse(valeurString_a_convertir);

            if (valeurFloat >= scriptPiste.checkLongueurMinButBr(valeur))
            {
                Global.angleType = valeur;
                majLigne();
                palissadeBas.majLigne();
            }
            else
            {
                listToggles[Global.angleType].isOn = true;
            }

        }
    }

    /// <summary>
    /// Panels are filled first because the slot checks read panel names; then every odd cell from 3
    /// up to below nbCases − 2 is tried as the centre of a 1, 2 and 3 m accessory. Only true
    /// instantiates the fence.
    /// </summary>
    private void calculeAccessoires(bool bReconstruitLigne)
    {
        remplirIntervalles();

        for (int i = 3; i < nbCases - 2; i += 2)
        {
            setTabObjetsBase(i, tabAccessoires1m, 1);
            setTabObjetsBase(i, tabAccessoires2m, 2);
            setTabObjetsBase(i, tabAccessoires3m, 3);
        }

        if (bReconstruitLigne)
        {
            construireLigne();
        }
    }

    /// <summary>
    /// Writes "OK" into tableau[cle] when an accessory w metres wide fits centred on cle. Cells cle
    /// − (2w − 1) to cle + 2w − 2 must lie in 1 to nbCases − 1 with no fixed item, the cells 2w + 2
    /// away may hold only corners, and no goal may be found on every other cell 3 to 2w + 3 away.
    /// Example w = 1, cle = 11: cells 10–11 free, 7 and 15 checked, goals looked for at 6, 8, 14
    /// and 16.
    /// </summary>
    private void setTabObjetsBase(int cle, string[] tableau, int largeurAccessoire)
    {
        if (cle - (2 * largeurAccessoire - 1) >= 1 && cle + (2 * largeurAccessoire - 1) <= nbCases - 1)
        {
            for (int i = cle - (2 * largeurAccessoire - 1); i < cle + (2 * largeurAccessoire - 1); ++i)
            {
                if (tabObjetsBase[i] != null)
                {
                    return;
                }
            }
        }
        else
        {
            return;
        }
        if (cle + 2 * largeurAccessoire + 2 <= nbCases)
        {
            if (tabObjetsBase[cle + 2 * largeurAccessoire + 2] != null && !tabObjetsBase[cle + 2 * largeurAccessoire + 2].Contains("Angle"))
            {
                return;
            }
        }
        if (cle - (2 * largeurAccessoire + 2) >= 1)
        {
            if (tabObjetsBase[cle - (2 * largeurAccessoire + 2)] != null && !tabObjetsBase[cle - (2 * largeurAccessoire + 2)].Contains("Angle"))
            {
                return;
            }
        }

        if (cle < 3 || cle > nbCases - 3)
        {
            return;
        }

        for (int i = cle - (2 * largeurAccessoire + 3); i <= cle - 3; i += 2)
        {
            if (i >= 1)
            {
                if (tabObjetsBase[i] != null && tabObjetsBase[i].Contains("butBr"))
                {
                    return;
                }
            }
        }

        for (int i = cle + 3; i <= cle + (2 * largeurAccessoire + 3); i += 2)
        {
            if (i <= nbCases - 1)
            {
                if (tabObjetsBase[i] != null && tabObjetsBase[i].Contains("butBr"))
                {
                    return;
                }
            }
        }

        // 1 m: needs a 1 m or 2 m panel at cle, never 1.55 m. On a 2 m panel it is refused when
        // the cells four before and four after are both posts or corners, i.e. at the panel's
        // middle: between posts 5 and 13, cle 9 is refused while 7 and 11 are kept, leaving a 1 m
        // remainder. Without corners cell 3 is never offered.
        if (largeurAccessoire == 1)
        {
            if (tabConstruction[cle] == null)
            {
                return;
            }
            string nomGrillePrecedente;
            if (cle == 3)  // sinon out of bounds, on regarde si l'angle est actif, ou on prend nom angle
            {
                nomGrillePrecedente = tabConstruction[1];
            }
            else
            {
                nomGrillePrecedente = tabConstruction[cle - 4];
            }

            if (cle + 4 > tabConstruction.Length)
            {
                return;
            }

            if (Global.angleType == 0)
            {
                if (cle + 3 > tabConstruction.Length)
                {
                    return;
                }
                if (cle == 3)
                {
                    return;
                }
            }

            if (!tabConstruction[cle].Contains("grille1m") && !tabConstruction[cle].Contains("grille2m"))
            {
                return;
            }

            if (tabConstruction[cle].Contains("grille1m55"))
            {
                return; // il est inutile de mettre 3X1m55 alors que l'on a 2m
            }
            if (tabConstruction[cle].Contains("grille2m"))
            {
                if (nomGrillePrecedente.Contains("poteau") || nomGrillePrecedente.Contains("Angle"))
                {
                    if (tabConstruction[cle + 4].Contains("poteau") || tabConstruction[cle + 4].Contains("Angle"))
                    {
                        return;
                    }
                }
            }
        }
        // 2 m: cle must be the middle of one 2 m panel with posts four cells either side, so posts
        // 5 and 13 give cle 9. Without corners cle 5 is refused.
        if (largeurAccessoire == 2)
        {
            if (tabConstruction[cle] == null)
            {
                return;
            }
            if (!tabConstruction[cle].Contains("grille2m"))
            {
                return;
            }
            if (Global.angleType == 0)
            {
                if (cle + 6 > tabConstruction.Length)
                {
                    return;
                }
                if (cle == 5)
                {
                    return;
                }
            }

            if (tabConstruction[cle].Contains("grille2m"))
            {
                if (!tabConstruction[cle - 4].Contains("poteau") || !tabConstruction[cle + 4].Contains("poteau"))
                {
                    return;
                }
            }
        }
        // 3 m: spans two adjacent 2 m panels, with cle two cells from the post between them and a
        // 2 m panel still beyond that post. With posts at 5, 13 and 21, cles 11 and 15 pass and 9
        // is refused as the middle of one panel. Without corners cle 7 is refused.
        if (largeurAccessoire == 3)
        {
            if (tabConstruction[cle] == null)
            {
                return;
            }
            if (cle - 4 < 1)
            {
                return;
            }
            if (cle + 4 > tabConstruction.Length)
            {
                return;
            }

            if (!tabConstruction[cle].Contains("grille2m"))
            {
                return;
            }

            if (tabConstruction[cle].Contains("grille2m"))
            {
                if (tabConstruction[cle - 4].Contains("poteau") && tabConstruction[cle + 4].Contains("poteau"))
                {
                    return; // d'un seule cote (a droite ou gauche de l'oject)
                }
                if (tabConstruction[cle + 2].Contains("poteau") && !tabConstruction[cle + 4].Contains("grille2m"))
                {
                    return;
                }
                if (Global.angleType == 0)
                {
                    if (cle + 9 > tabConstruction.Length)
                    {
                        return;
                    }
                    if (cle == 7)
                    {
                        return;
                    }
                }
                if (tabConstruction[cle - 2].Contains("poteau") && !tabConstruction[cle - 4].Contains("grille2m"))
                {
                    return;
                }
            }
        }
        // Reached only when every check above passed.
        tableau[cle] = "OK";
    }
    /// <summary>
    /// Names without "Poubelle", "Velo" or "Banc" replace panels: width w = size / 100 centred on
    /// position takes cells position − (2w − 1) to position + 2w − 1 with posts 2w away, so 2 m at
    /// 21 takes 18–24 with posts 17 and 25. The table goes to RazLigne with name and position kept
    /// as the pending insertion. Bins, bike racks and benches are placed beside the fence and leave
    /// panels untouched.
    /// </summary>
    public void ajoutAccessoire(string nomAccessoire, int position)
    {
        if (ligneActu == 0)
        {
            bInsertAccessoire = true;
        }

        if (!nomAccessoire.Contains("Poubelle") && !nomAccessoire.Contains("Velo") && !nomAccessoire.Contains("Banc")) // PMR LARGEUR 1 OU LARGEUR 2
        {
            if (nomAccessoire.Contains("PMR"))
            {
                if (ligneActu == 0)
                {
                    // A PMR sets this line's protrusion to the PMR depth outright.
                    Global.accessoireDepassePisteHaut = int.Parse((Global.profondeurObjets["accessoirePMR"].ToString()));
                }
                else
                {
                    Global.accessoireDepassePisteBas = int.Parse((Global.profondeurObjets["accessoirePMR"].ToString()));
                }
                countNbPMR++;
            }

            string[] tabTempoAccessoire = new string[nbCases + 1];

            // Integer division: 200 → 2, 150 → 1.
            int largeurAccessoire = int.Parse(Global.tailleObjets[nomAccessoire].ToString()) / 100;

            for (int i = position - (2 * largeurAccessoire - 1); i < position + 2 * largeurAccessoire; ++i)
            {
                tabTempoAccessoire[i] = nomAccessoire;
            }
            // A frame post on a quarter cell stays a basket post when that side's basket is on.
            if (position - 2 * largeurAccessoire != case25 && position - 2 * largeurAccessoire != case75)
            {
                tabTempoAccessoire[position - 2 * largeurAccessoire] = "poteau1";
            }
            else
            {
                if (Global.bPanierBasketLateralGauche && position - 2 * largeurAccessoire == case25)
                {
                    tabTempoAccessoire[position - 2 * largeurAccessoire] = "poteauBasket";
                }
                else if (Global.bPanierBasketLateralDroite && position - 2 * largeurAccessoire == case75)
                {
                    tabTempoAccessoire[position - 2 * largeurAccessoire] = "poteauBasket";
                }
                else
                {
                    tabTempoAccessoire[position - 2 * largeurAccessoire] = "poteau1";
                }
            }
            if (position + 2 * largeurAccessoire != case25 && position + 2 * largeurAccessoire != case75)
            {
                tabTempoAccessoire[position + 2 * largeurAccessoire] = "poteau1";
            }
            else
            {
                if (Global.bPanierBasketLateralGauche && position + 2 * largeurAccessoire == case25)
                {
                    tabTempoAccessoire[position + 2 * largeurAccessoire] = "poteauBasket";
                }
                else if (Global.bPanierBasketLateralDroite && position + 2 * largeurAccessoire == case75)
                {
                    tabTempoAccessoire[position + 2 * largeurAccessoire] = "poteauBasket";
                }
                else
                {
                    tabTempoAccessoire[position + 2 * largeurAccessoire] = "poteau1";
                }
            }

            positionInterAccessoire = position;
            nomInterAccessoire = nomAccessoire;

            // creerTableaux sees the pending name and calls setAccessoire rather than rebuilding.
            RazLigne(tabTempoAccessoire);
        }
        else  // POUBELLES
        {
            int gapGrilles = 0;
            // Counts 1.55 m panels before the position, jumping past the rest of each run; each
            // adds 0.05 to x.
            for (int i = 1; i < position - 1; ++i)
            {
                if (tabConstruction[i].Contains("grille1m55"))
                {
                    i += 5;
                    gapGrilles++;
                }
            }
            if (ligneActu == 0)
            {
                // Bins keep the larger of the current depth and the bin depth, so an existing PMR
                // depth is not lowered.
                Global.accessoireDepassePisteHaut = Mathf.Max(Global.accessoireDepassePisteHaut, int.Parse((Global.profondeurObjets["accessoirePoubelle"].ToString())));
            }
            else
            {
                Global.accessoireDepassePisteBas = Mathf.Max(Global.accessoireDepassePisteBas, int.Parse((Global.profondeurObjets["accessoirePoubelle"].ToString())));
            }
            countNbPoubelles++;
            // Cell to x: (position − 1) / 4, so cell 9 sits at 2.0; right corners add 0.10.
            float casePoubelle = (position - 1) / 4f;
            int rotationX = 0;
            if (nomAccessoire.Contains("Poubelle"))
            {
                rotationX = -90;
            }

            GameObject objet = (GameObject)Instantiate(Resources.Load("objets/" + nomAccessoire), new Vector3(casePoubelle, 0, 0), Quaternion.Euler(rotationX, 0, 0));
            objet.transform.parent = gameObject.transform;
            Global.ChangeLayers(objet, "Palissades");
            float decalageSurAngleDroit = 0;
            if (Global.angleType == 2)
            {
                decalageSurAngleDroit = 0.10f;
            }
            objet.transform.localPosition = new Vector3(casePoubelle + gapGrilles * 0.05f + decalageSurAngleDroit, 0, 0.8f - ligneActu * 1.6f); // 0.8 distance du centre de la piste

            if (ligneActu == 1 && nomAccessoire.Contains("Banc"))
            {
                objet.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
            objet.GetComponent<accessoires>().indicePos = position;
            objet.GetComponent<accessoires>().nomAccessoire = nomAccessoire;
            // Recorded by cell; the object itself is a child of this fence, so a full reset
            // destroys it.
            tabAccessoiresAssisDebout[position] = nomAccessoire;
            // Without PFLibre the frontons are rebuilt before the track, with it only the track.
            if (!scriptPiste.PFLibre)
            {
                frontonRef.majLigne();
                frontonRefGauche.majLigne();
                scriptPiste.construirePiste();
            }
            else
            {
                scriptPiste.construirePiste();
            }

        }
    }
    /// <summary>
    /// Patches the built fence for the pending accessory. 1 m on a 1 m panel replaces the panel at
    /// position − 1. On a 2 m panel with the right post two cells away it replaces the panel
    /// starting at position − 5 and takes its right half (next −1); with the left post two cells
    /// away it replaces the panel at position − 1 and takes its left half (next 1). 2 m replaces
    /// the panel starting at position − 3; 3 m replaces two 2 m panels and their post.
    /// </summary>
    private void setAccessoire()
    {
        if (nomInterAccessoire != string.Empty)
        {
            int largeurAccessoire = 1;
            if (nomInterAccessoire.Contains("3m"))
            {
                largeurAccessoire = 3;
            }
            else if (nomInterAccessoire.Contains("2m"))
            {
                largeurAccessoire = 2;
            }

            int indKill = 0;
            int indKill2 = -1;
            int next = 0;
            if (largeurAccessoire == 1)
            {
                if (!tabConstruction[positionInterAccessoire].Contains("2m"))
                {
                    indKill = positionInterAccessoire - 1;
                }
                else if (tabConstruction[positionInterAccessoire + 2].Contains("poteau"))
                {
                    indKill = positionInterAccessoire - 5;
                    next = -1;
                }
                else if (tabConstruction[positionInterAccessoire - 2].Contains("poteau"))
                {
                    indKill = positionInterAccessoire - 1;
                    next = 1;
                }

                supprimerGrille(indKill, next, indKill2);
            }
            else if (largeurAccessoire == 2)
            {
                if (tabConstruction[positionInterAccessoire].Contains("2m"))
                {
                    indKill = positionInterAccessoire - 3;
                    next = 0;
                }
                supprimerGrille(indKill, next, indKill2);
            }
            else if (largeurAccessoire == 3)
            {
                // With posts at 13 and 21 and cle 19: panels at 14 and 22, filler at 26. With cle
                // 15: panels at 14 and 6, filler at 6.
                if (tabConstruction[positionInterAccessoire].Contains("2m"))
                {
                    if (tabConstruction[positionInterAccessoire + 2].Contains("poteau"))
                    {
                        indKill = positionInterAccessoire - 5;
                        indKill2 = positionInterAccessoire + 3;
                        next = positionInterAccessoire + 7;
                    }
                    else if (tabConstruction[positionInterAccessoire - 2].Contains("poteau"))
                    {
                        indKill = positionInterAccessoire - 1;
                        indKill2 = positionInterAccessoire - 9;
                        next = positionInterAccessoire - 9;
                    }
                }
                supprimerGrille(indKill, next, indKill2);
            }
        }
        // Copied last so the slot checks in calculeAccessoires treat the accessory cells as taken;
        // the closing cell is not copied.
        for (int i = 1; i < tabAccessoiresConstruction.Length - 1; ++i)
        {
            if (tabAccessoiresConstruction[i] != null)
            {
                tabConstruction[i] = tabAccessoiresConstruction[i];
                tabObjetsBase[i] = tabAccessoiresConstruction[i];
            }
        }
    }
    /// <summary>
    /// Looks among this fence's grids for the one whose first cell is indice and, for 3 m, also
    /// indice2eGrille. Only when every wanted grid is found are their prefab roots destroyed, the
    /// post just before the higher index removed (grids at 14 and 22 lose the post at 21), and the
    /// accessory inserted at the first grid's position, 1 further back when the second grid lies to
    /// its left. If a grid is missing, nothing changes and the pending accessory stays set.
    /// </summary>
    private void supprimerGrille(int indice, int grilleNext, int indice2eGrille)
    {
        int nbGrillesTrouvees = 0;
        int nbGrillesCherchees = 1;
        bool bGrille1Trouvee = false;
        bool bGrille2Trouvee = false;
        Vector3 posGrille = new Vector3(0, 0, 0);
        GameObject objKillCible = null;
        GameObject objKillCible2 = null;
        if (indice2eGrille != -1)
        {
            nbGrillesCherchees = 2;
        }

        grille[] arrayGrids = gameObject.GetComponentsInChildren<grille>();
        foreach (grille g in arrayGrids)
        {
            if (g.indice == indice && !bGrille1Trouvee)
            {
                // The parent is the prefab root, both where the accessory goes and what gets
                // destroyed.
                posGrille = g.transform.parent.position;
                nbGrillesTrouvees++;
                bGrille1Trouvee = true;
                if (indice2eGrille != -1)
                {
                    if (indice - indice2eGrille >= 0)
                    {
                        posGrille.x -= 1;
                    }
                }
                if (nbGrillesTrouvees < nbGrillesCherchees)
                {
                    objKillCible = g.transform.parent.gameObject;
                }
                else
                {
                    Destroy(g.transform.parent.gameObject);
                    if (objKillCible2 != null)
                    {
                        Destroy(objKillCible2);
                        int ind = Mathf.Max(indice, indice2eGrille) - 1;
                        supprimerPoteauAccessoire3m(ind);
                    }
                    insererAccessoire(posGrille, grilleNext, indice);
                    return;
                }
            }
            else if (g.indice == indice2eGrille && !bGrille2Trouvee)
            {
                nbGrillesTrouvees++;
                bGrille2Trouvee = true;
                if (nbGrillesTrouvees < nbGrillesCherchees)
                {
                    objKillCible2 = g.transform.parent.gameObject;
                }
                else
                {
                    Destroy(g.transform.parent.gameObject);
                    if (objKillCible != null)
                    {
                        Destroy(objKillCible);
                    }
                    int ind = Mathf.Max(indice, indice2eGrille) - 1;
                    supprimerPoteauAccessoire3m(ind);
                    insererAccessoire(posGrille, grilleNext, indice);
                    return;
                }
            }
        }
        return;
    }
    /// <summary>
    /// Destroys the first post of this fence with a matching indice; nothing happens if none
    /// matches.
    /// </summary>
    private void supprimerPoteauAccessoire3m(int indice)
    {
        poteau[] arrayPoteaux = gameObject.GetComponentsInChildren<poteau>();
        foreach (poteau p in arrayPoteaux)
        {
            if (p.indice == indice)
            {
                Destroy(p.gameObject);
                return;
            }
        }

        return;
    }
    /// <summary>
    /// Instantiates the pending accessory at the removed grid's position, 1 further along x when
    /// next is −1, then sets its index, net and attachments. On ligneActu 0 non-PMR pieces get a −1
    /// y scale. Portals show child 1 and/or 2 by frame height, 3 m portals hiding child 1 from
    /// height 3. PMR pieces shift by their size on one side. A non-zero next adds the filler; the
    /// pending state is then cleared and both frontons rebuilt.
    /// </summary>
    private void insererAccessoire(Vector3 posGrille, int grilleNext, int indice)
    {
        int decalage = 0;
        if (grilleNext == -1)
        {
            decalage = 1;
        }

        // Created at the grid's world position and then parented, so it keeps that position.
        GameObject obj = (GameObject)Instantiate(Resources.Load("objets/" + nomInterAccessoire), new Vector3(posGrille.x + decalage, 0, posGrille.z), Quaternion.Euler(-90, 180, 0));
        obj.transform.parent = gameObject.transform;
        Global.ChangeLayers(obj, "Palissades");
        int TailleAccessoire = int.Parse(Global.tailleObjets[nomInterAccessoire].ToString());

        float TailleObjet = TailleAccessoire * 0.01f;
        obj.GetComponent<accessoires>().indicePos = positionInterAccessoire;
        obj.GetComponent<accessoires>().nomAccessoire = nomInterAccessoire;
        obj.GetComponent<accessoires>().majPareFilet();
        int valeurHauteurPareBallon = Global.hauteurPareBallonDefaut0;
        if (ligneActu == 1)
        {
            valeurHauteurPareBallon = Global.hauteurPareBallonDefaut1;
        }
        if (valeurHauteurPareBallon > 0)
        {
            obj.GetComponent<accessoires>().affMasqueAttaches(true);
        }
        else
        {
            obj.GetComponent<accessoires>().affMasqueAttaches(false);
        }
        if (!nomInterAccessoire.Contains("PMR"))
        {
            if (ligneActu == 0)
            {
                obj.transform.localScale = new Vector3(1, -1, 1);
            }
            if (nomInterAccessoire.Contains("Portail"))
            {
                if (ligneActu == 0)
                {
                    grille gril = obj.transform.GetChild(2).GetChild(0).GetComponent<grille>();
                    if (gril != null)
                    {
                        gril.palissadeFronton = ligneActu;
                        if (Global.typeGrille > 0 && Global.typeGrille < 3)
                        {
                            gril.changeMesh(-1);
                        }
                        else
                        {
                            gril.lancerChangeMateriau(0);
                        }
                    }
                    if (Global.hauteurCadresDefaut0 == 2)
                    {
                        obj.transform.GetChild(0).gameObject.SetActive(false);
                        obj.transform.GetChild(1).gameObject.SetActive(true);
                        obj.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else if (Global.hauteurCadresDefaut0 >= 3)
                    {
                        obj.transform.GetChild(0).gameObject.SetActive(false);
                        if (TailleAccessoire == 300)
                        {
                            obj.transform.GetChild(1).gameObject.SetActive(false);
                            obj.transform.GetChild(2).gameObject.SetActive(true);
                        }
                        else
                        {
                            obj.transform.GetChild(1).gameObject.SetActive(true);
                            obj.transform.GetChild(2).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    grille gril = obj.transform.GetChild(2).GetComponentInChildren<grille>();
                    if (gril != null)
                    {
                        gril.palissadeFronton = ligneActu;
                        if (Global.typeGrille > 0 && Global.typeGrille < 3)
                        {
                            gril.changeMesh(-1);
                        }
                        else
                        {
                            gril.lancerChangeMateriau(0);
                        }
                    }
                    if (Global.hauteurCadresDefaut1 == 2)
                    {
                        obj.transform.GetChild(0).gameObject.SetActive(false);
                        obj.transform.GetChild(1).gameObject.SetActive(true);
                        obj.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else if (Global.hauteurCadresDefaut1 >= 3)
                    {
                        obj.transform.GetChild(0).gameObject.SetActive(false);
                        if (TailleAccessoire == 300)
                        {
                            obj.transform.GetChild(1).gameObject.SetActive(false);
                            obj.transform.GetChild(2).gameObject.SetActive(true);
                        }
                        else
                        {
                            obj.transform.GetChild(1).gameObject.SetActive(true);
                            obj.transform.GetChild(2).gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        else
        {
            grille gril = obj.transform.GetChild(2).GetChild(0).GetComponent<grille>();
            if (gril != null)
            {
                gril.palissadeFronton = ligneActu;
                if (Global.typeGrille > 0 && Global.typeGrille < 3)
                {
                    gril.changeMesh(-1);
                }
                else
                {
                    gril.lancerChangeMateriau(0);
                }
            }
            if (ligneActu == 1)
            {
                if (nomInterAccessoire.Contains("PMR22"))
                {
                    obj.transform.position = new Vector3(posGrille.x + TailleObjet, 0, posGrille.z);
                    obj.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                }
                else
                {
                    obj.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                }

                if (Global.hauteurCadresDefaut1 == 2)
                {
                    obj.transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (Global.hauteurCadresDefaut1 >= 3)
                {
                    obj.transform.GetChild(2).gameObject.SetActive(true);
                }

            }
            else
            {
                if (!nomInterAccessoire.Contains("PMR22"))
                {
                    obj.transform.position = new Vector3(posGrille.x + TailleObjet, 0, posGrille.z);
                }
                if (Global.hauteurCadresDefaut0 == 2)
                {
                    obj.transform.GetChild(2).gameObject.SetActive(false);
                }
                else if (Global.hauteurCadresDefaut0 >= 3)
                {
                    obj.transform.GetChild(2).gameObject.SetActive(true);
                }

            }
        }
        if (grilleNext != 0)
        {
            insererGrilleAccessoire(posGrille, grilleNext, indice);
        }
        // Once cleared, the next accessory table given to creerTableaux causes a full rebuild
        // unless ajoutAccessoire sets a new pending name.
        nomInterAccessoire = string.Empty;
        positionInterAccessoire = 0;
        frontonRef.majLigne();
        frontonRefGauche.majLigne();
    }

    /// <summary>
    /// Places a 1 m filler relative to the removed grid's x: +1 for next 1, +3 when next is a later
    /// cell, −1 when it is an earlier one, 0 for −1. For posts 13 and 21 with panels at 14 and 22,
    /// next 26 puts the filler 3 to the right of the first panel. The filler keeps the removed
    /// grid's indice.
    /// </summary>
    private void insererGrilleAccessoire(Vector3 posGrille, int nextGrille, int indice)
    {
        int decalage = 0;
        if (nextGrille == 1) //cas angle
        {
            decalage = 1;
        }
        else if (nextGrille != -1 && indice - nextGrille < 0)
        {
            decalage = 3;
        }
        else if (nextGrille != -1 && indice - nextGrille > 0)
        {
            decalage = -1;
        }

        GameObject obj = (GameObject)Instantiate(Resources.Load("objets/grille1m"), new Vector3(posGrille.x + decalage, 0, posGrille.z), Quaternion.Euler(-90, 180, 0));
        obj.transform.parent = gameObject.transform;
        Global.ChangeLayers(obj, "Palissades");

        grille scriptGrille = obj.GetComponentInChildren<grille>();
        scriptGrille.indice = indice;
        scriptGrille.palissadeFronton = ligneActu;
        scriptGrille.initGrille(true);
        scriptGrille.majPareFilet();
        if (Global.typeGrille > 0 && Global.typeGrille < 3)
        {
            scriptGrille.changeMesh(-1);
        }
        else
        {
            scriptGrille.lancerChangeMateriau(0);
        }
    }
    /// <summary>
    /// For PMR the count drops and, at zero, this line's depth falls back to the bin depth when
    /// bins remain or to 0, then cells position − 2w to position + 2w are cleared from
    /// tabAccessoiresConstruction before RazLigne. "Poubelle" and "Banc" names lower the bin count
    /// with the mirrored rule. On ligneActu 0 a count reaching zero sets bInsertAccessoire. Sensors
    /// are rebuilt last.
    /// </summary>
    public void suppressionAccessoire(string nomAccessoire, int position)
    {
        if (nomAccessoire.Contains("PMR"))
        {
            countNbPMR--;
            if (countNbPMR == 0)
            {
                if (ligneActu == 0)
                {
                    bInsertAccessoire = true;
                    if (countNbPoubelles > 0)
                    {
                        Global.accessoireDepassePisteHaut = int.Parse((Global.profondeurObjets["accessoirePoubelle"].ToString()));
                    }
                    else
                    {
                        Global.accessoireDepassePisteHaut = 0;
                    }
                }
                else
                {
                    if (countNbPoubelles > 0)
                    {
                        Global.accessoireDepassePisteBas = int.Parse((Global.profondeurObjets["accessoirePoubelle"].ToString()));
                    }
                    else
                    {
                        Global.accessoireDepassePisteBas = 0;
                    }
                }
            }
            int largeurAccessoire = int.Parse(Global.tailleObjets[nomAccessoire].ToString()) / 100;
            // Clears the accessory and both frame posts: a 1 m PMR at 11 clears 9–13.
            for (int i = position - 2 * largeurAccessoire; i < position + 2 * largeurAccessoire + 1; ++i)
            {
                tabAccessoiresConstruction[i] = null;
            }
            RazLigne(tabAccessoiresConstruction);
        }
        else
        {
            if (nomAccessoire.Contains("Poubelle") || nomAccessoire.Contains("Banc"))
            {
                countNbPoubelles--;
                if (countNbPoubelles == 0)
                {
                    if (ligneActu == 0)
                    {
                        bInsertAccessoire = true;
                        if (countNbPMR > 0)
                        {
                            Global.accessoireDepassePisteHaut = int.Parse((Global.profondeurObjets["accessoirePMR"].ToString()));
                        }
                        else
                        {
                            Global.accessoireDepassePisteHaut = 0;
                        }
                    }
                    else
                    {
                        if (countNbPMR > 0)
                        {
                            Global.accessoireDepassePisteBas = int.Parse((Global.profondeurObjets["accessoirePMR"].ToString()));
                        }
                        else
                        {
                            Global.accessoireDepassePisteBas = 0;
                        }
                    }

                }
            }
            RazLigne(tabAccessoiresConstruction);
        }
        creerBlocsCapteurs();
    }

    /// <summary>
    /// Rebuilds the sensor blocks ("objets/blocCapteur", capteurAccessoire.indiceBloc = cell): old
    /// ones are destroyed and the five containers activated, then blocks go on marked 1/2/3 m
    /// cells, on posts free for bins, and at the middle of each 2 m panel for benches. Cell i maps
    /// to x = 0.25 i − 0.25 − posObjets / 2, so with posObjets 20 cell 11 sits at −7.5.
    /// </summary>
    private void creerBlocsCapteurs()
    {
        int gapGrilles = 0;

        string sTempo = string.Empty;
        ArrayList tempo2m3m = new ArrayList();
        foreach (Transform child in conteneurCapteurs1mPalissade.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in conteneurCapteurs2mPalissade.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in conteneurCapteurs3mPalissade.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in ConteneurCapteursPoubellePalissade.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (Transform child in ConteneurCapteursAssisDeboutPalissade.transform)
        {
            Destroy(child.gameObject);
        }

        conteneurCapteurs1mPalissade.SetActive(true);
        conteneurCapteurs2mPalissade.SetActive(true);
        conteneurCapteurs3mPalissade.SetActive(true);
        ConteneurCapteursPoubellePalissade.SetActive(true);
        ConteneurCapteursAssisDeboutPalissade.SetActive(true);
        for (int i = 1; i < tabAccessoires1m.Length; i += 2)
        {
            // Grows by one each time a run of 1.55 m panels ends, shifting later 1 m blocks by
            // 0.05 each; 2 and 3 m blocks get no shift, and the bin loop reuses the final count.
            if (sTempo == "grille1m55" && !tabConstruction[i].Contains("grille1m55"))
            {
                gapGrilles++;
                tempo2m3m.Add(i + 2);
            }
            sTempo = tabConstruction[i].ToString();
            if (tabAccessoires1m[i] != null)
            {
                // Created at the computed x, then parented and given the same value as local
                // position.
                GameObject objet = (GameObject)Instantiate(Resources.Load("objets/blocCapteur"), new Vector3((i * 0.25f) - 0.25f - (posObjets / 2) + gapGrilles * 0.05f, 0, 0), Quaternion.Euler(0, 180, 0));
                objet.GetComponentInChildren<capteurAccessoire>().indiceBloc = i;
                objet.transform.parent = conteneurCapteurs1mPalissade.transform;
                objet.transform.localPosition = new Vector3((i * 0.25f) - 0.25f - (posObjets / 2) + gapGrilles * 0.05f, 0, 0);
                Global.ChangeLayers(objet, "Palissades");
            }
        }
        for (int i = 1; i < tabAccessoires2m.Length; i += 2)
        {
            if (tabAccessoires2m[i] != null)
            {
                GameObject objet = (GameObject)Instantiate(Resources.Load("objets/blocCapteur"), new Vector3((i * 0.25f) - 0.25f - (posObjets / 2), 0, 0), Quaternion.Euler(0, 180, 0));
                objet.GetComponentInChildren<capteurAccessoire>().indiceBloc = i;
                objet.transform.parent = conteneurCapteurs2mPalissade.transform;
                objet.transform.localPosition = new Vector3((i * 0.25f) - 0.25f - (posObjets / 2), 0, 0);
                Global.ChangeLayers(objet, "Palissades");
            }
        }
        for (int i = 1; i < tabAccessoires3m.Length; i += 2)
        {
            if (tabAccessoires3m[i] != null)
            {
                GameObject objet = (GameObject)Instantiate(Resources.Load("objets/blocCapteur"), new Vector3((i * 0.25f) - 0.25f - (posObjets / 2), 0, 0), Quaternion.Euler(0, 180, 0));
                objet.GetComponentInChildren<capteurAccessoire>().indiceBloc = i;
                objet.transform.parent = conteneurCapteurs3mPalissade.transform;
                objet.transform.localPosition = new Vector3((i * 0.25f) - 0.25f - (posObjets / 2), 0, 0);
                Global.ChangeLayers(objet, "Palissades");
            }
        }
        // A post takes a bin block only if the cells on both sides hold neither an accessory nor a
        // goal.
        for (int i = 1; i < tabAccessoiresPoubelle.Length - 1; i += 2)
        {
            if (tabConstruction[i] != null)  //si poteau ou poteay basket
            {
                if (tabConstruction[i].Contains("poteau"))
                {
                    if (tabConstruction[i - 1] != null)
                    {
                        if (!tabConstruction[i - 1].Contains("accessoire") && !tabConstruction[i - 1].Contains("Bresilien"))
                        {
                            if (!tabConstruction[i + 1].Contains("accessoire") && !tabConstruction[i + 1].Contains("Bresilien"))
                            {
                                float CoteAccessoire = -0.8f;
                                if (ligneActu == 1)
                                {
                                    CoteAccessoire = 0.8f;
                                }
                                // Instantiated at +CoteAccessoire but placed at local
                                // −CoteAccessoire, so ligneActu 0 ends at z 0.8 and 1 at −0.8,
                                // where ajoutAccessoire puts bins.
                                GameObject objet = (GameObject)Instantiate(Resources.Load("objets/blocCapteur"), new Vector3((i * 0.25f) - 0.25f - (posObjets / 2) + gapGrilles * 0.05f, 0, 0 + CoteAccessoire), Quaternion.Euler(0, 180, 0));
                                objet.GetComponentInChildren<capteurAccessoire>().indiceBloc = i;
                                objet.transform.parent = ConteneurCapteursPoubellePalissade.transform;
                                objet.transform.localPosition = new Vector3((i * 0.25f) - 0.25f - (posObjets / 2) + gapGrilles * 0.05f, 0, 0 - CoteAccessoire);
                                Global.ChangeLayers(objet, "Palissades");
                            }
                        }
                    }
                }
            }
        }
        sTempo = string.Empty;
        int gapPotIso = 0;
        // Bench blocks: scanning even cells, a 2 m panel met at its first cell i gets a block at i
        // + 3, its middle post cell, and the scan jumps to i + 8, the next panel's first cell.
        // Local z is 0.8 on ligneActu 0 and −0.8 otherwise, and gapPotIso counts finished 1.55 m
        // runs for the x shift.
        for (int i = 2; i < tabAccessoiresAssisDebout.Length - 1; i += 2)
        {
            if (tabConstruction[i] != null)
            {
                if (sTempo == "grille1m55" && !tabConstruction[i].Contains("grille1m55"))
                {
                    gapPotIso++;
                }
                sTempo = tabConstruction[i];
                if (tabConstruction[i].Contains("grille2m"))
                {
                    float CoteAccessoire = 0.8f;
                    if (ligneActu == 1)
                    {
                        CoteAccessoire = -0.8f;
                    }
                    int memoI = i + 3;
                    GameObject objet = (GameObject)Instantiate(Resources.Load("objets/blocCapteur"), new Vector3((memoI * 0.25f) - 0.25f - (posObjets / 2) + gapGrilles * 0.05f, 0, 0 + CoteAccessoire), Quaternion.Euler(0, 180, 0));
                    objet.GetComponentInChildren<capteurAccessoire>().indiceBloc = memoI;
                    objet.transform.parent = ConteneurCapteursAssisDeboutPalissade.transform;
                    objet.transform.localPosition = new Vector3((memoI * 0.25f) - 0.25f - (posObjets / 2) + gapPotIso * 0.05f, 0, 0 + CoteAccessoire);
                    Global.ChangeLayers(objet, "Palissades");
                    i += 6;
                }
            }
        }
    }

    /// <summary>
    /// 1/2/3 m containers move in local space, bench and bin containers in world space, all to z =
    /// positionZ with x and y at 0.
    /// </summary>
    private void deplaceBlocsCapteurs(float positionZ)
    {
        conteneurCapteurs1mPalissade.transform.localPosition = new Vector3(0, 0, positionZ);
        conteneurCapteurs2mPalissade.transform.localPosition = new Vector3(0, 0, positionZ);
        conteneurCapteurs3mPalissade.transform.localPosition = new Vector3(0, 0, positionZ);
        ConteneurCapteursAssisDeboutPalissade.transform.position = new Vector3(0, 0, positionZ);
        ConteneurCapteursPoubellePalissade.transform.position = new Vector3(0, 0, positionZ);
    }

    /// <summary>
    /// Reapplies a saved grid setting to the first grid whose indice is grillePerso[4]: [2] height,
    /// [5] == 1 net flag, [0] mesh on the grid itself, or on its 2 m or 3 m sub-grid when [3] is 2
    /// or above 2. Nothing changes when no grid matches.
    /// </summary>
    public void rafficheGrillePerso(int[] grillePerso)
    {
        grille[] gridArray = transform.GetComponentsInChildren<grille>();

        foreach (grille g in gridArray)
        {
            if (g.indice == grillePerso[4])
            {


                g.changeHauteur(grillePerso[2], false);
                g.initGrille(false);

                bool bTemoin = false;
                if (grillePerso[5] == 1)
                {
                    bTemoin = true;
                }
                g.bPareFiletSet = bTemoin;

                if (grillePerso[3] > 1)
                {
                    if (grillePerso[3] == 2)
                    {
                        g.grille2m.GetComponent<grille>().changeMesh(grillePerso[0]);
                    }
                    else
                    {
                        g.grille3m.GetComponent<grille>().changeMesh(grillePerso[0]);
                    }
                }
                else
                {
                    g.changeMesh(grillePerso[0]);
                }
                return;
            }

        }
        return;
    }

    /// <summary>
    /// Acts only when [0] (double post) or [3] (pare-ballon) is 1, on the first post whose indice
    /// is [1]. bPareBallon is cleared first so switchPareBallon starts from false.
    /// </summary>
    public void raffichePoteauPerso(int[] poteauPerso)
    {
        if (poteauPerso[0] == 1 || poteauPerso[3] == 1)
        {
            poteau[] arrayP = transform.GetComponentsInChildren<poteau>();
            foreach (poteau p in arrayP)
            {
                if (p.indice == poteauPerso[1])
                {
                    if (poteauPerso[0] == 1)
                    {
                        p.changeDoublePoteau(true);
                    }
                    if (poteauPerso[3] == 1)
                    {
                        p.bPareBallon = false;
                        p.switchPareBallon();
                    }
                    return;
                }
            }
        }
        else
        {
            return;
        }
        return;
    }

    /// <summary>
    /// Returns the level-1 non-portal grid furthest from the middle: sens &lt; 0 gives the highest
    /// indice above case50, sens &gt; 0 the lowest below it, and null when no grid lies that side
    /// or sens is 0. With case50 41 and grids from 2 to 78, sens −1 returns the one at 78.
    /// </summary>
    public Transform getFirstLastGrille(int sens)
    {
        int tempo = case50;
        Transform grilleFinal = null;
        grille[] gridArray = transform.GetComponentsInChildren<grille>();
        foreach (grille g in gridArray)
        {
            if (g.niveau == 1 && !g.bPortail)
            {
                if (sens < 0 && tempo < g.indice)
                {
                    grilleFinal = g.transform;
                    tempo = g.indice;
                }
                else if (sens > 0 && tempo > g.indice)
                {
                    grilleFinal = g.transform;
                    tempo = g.indice;
                }
            }
        }
        return grilleFinal;
    }

    /// <summary>
    /// Same search over every post, with no filter on kind.
    /// </summary>
    public Transform getFirstLastPoteau(int sens)
    {
        int tempo = case50;
        Transform poteauFinal = null;
        poteau[] tabPoteaux = transform.GetComponentsInChildren<poteau>();
        foreach (poteau p in tabPoteaux)
        {
            if (sens < 0 && tempo < p.indice)
            {
                poteauFinal = p.transform;
                tempo = p.indice;
            }
            else if (sens > 0 && tempo > p.indice)
            {
                poteauFinal = p.transform;
                tempo = p.indice;
            }
        }
        return poteauFinal;
    }

    /// <summary>
    /// Returns taille of the nearest level-1 grid on one side of a post: for sens −1 the highest
    /// indice below indicePoteau, for sens 1 the lowest above it, searching down from the last
    /// cell. Returns 1 when no grid is found there.
    /// </summary>
    public int getHauteurPrecNextGrille(int indicePoteau, int sens) // sens; 1==droite, -1== gauche
    {
        int key = 0;
        grille grillePre = null;
        grille[] gridArray = transform.GetComponentsInChildren<grille>();
        if (sens > 0)
        {
            key = tabBase.Length - 1;
        }
        foreach (grille g in gridArray)
        {
            if (g.niveau == 1)
            {
                if (sens < 0 && g.indice < indicePoteau)
                {

                    if (g.indice > key)
                    {
                        grillePre = g;
                        key = g.indice;
                    }
                }
                else if (sens > 0 && g.indice > indicePoteau && g.indice < key)
                {
                    grillePre = g;
                    key = g.indice;
                }
            }
        }
        if (grillePre != null)
        {
            return grillePre.taille;
        }
        return 1;
    }

    /// <summary>
    /// Does nothing unless Global.bModePareBallon. Stores this line's pare-ballon height and greys
    /// out and locks "ToggleHauteurGrilles02"/"12" at height 2, restoring it otherwise. Nets are
    /// refreshed on level-1 grids (corners only when they count as part of the fence) and on
    /// accessories, and attachments are shown on accessories, posts and basket posts whenever the
    /// height is above 0.
    /// </summary>
    public void switchPareBallon(int hauteurPareBallon)
    {
        if (!Global.bModePareBallon)
        {
            return;
        }
        string nomToggleHauteur;
        if (ligneActu == 0)
        {
            Global.hauteurPareBallonDefaut0 = hauteurPareBallon;
            nomToggleHauteur = "ToggleHauteurGrilles02";
        }
        else
        {
            Global.hauteurPareBallonDefaut1 = hauteurPareBallon;
            nomToggleHauteur = "ToggleHauteurGrilles12";
        }
        Toggle toggleHauteur = GameObject.Find(nomToggleHauteur).GetComponent<Toggle>();
        if (hauteurPareBallon == 2)
        {
            toggleHauteur.interactable = false;
            toggleHauteur.GetComponentInChildren<Text>().color = new Color(0.706f, 0.706f, 0.706f);
        }
        else
        {
            toggleHauteur.interactable = true;
            toggleHauteur.GetComponentInChildren<Text>().color = new Color(1, 1, 1);
        }

        bool bAfficheAttaches = hauteurPareBallon > 0;
        foreach (grille g in gameObject.GetComponentsInChildren<grille>())
        {
            if (g.niveau == 1)
            {
                if (g.bAngle)
                {
                    if (Global.bAnglesDansPalissade)
                    {
                        g.majPareFilet();
                    }
                }
                else
                {
                    g.majPareFilet();
                }
            }
        }
        foreach (accessoires acc in gameObject.GetComponentsInChildren<accessoires>())
        {
            acc.majPareFilet();
            acc.affMasqueAttaches(bAfficheAttaches);
        }
        foreach (poteau p in gameObject.GetComponentsInChildren<poteau>())
        {
            p.affMasqueAttaches(bAfficheAttaches);
        }
        foreach (poteaBasket pb in gameObject.GetComponentsInChildren<poteaBasket>())
        {
            pb.affMasqueAttaches(bAfficheAttaches, this);
        }
    }
}
