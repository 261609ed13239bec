using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the track under ConteneurPiste and its lane lines under ConteneurLigne. Lengths are in
/// centimetres: divided by 100 for world positions and by 1000 for scales.
/// </summary>
public class piste : MonoBehaviour 
{

	// 2. variables
	public GameObject PisteNO;
	public GameObject PisteHAUT;
	public GameObject PisteNE;
	public GameObject PisteDROITE;
	public GameObject PisteSE;
	public GameObject PisteBAS;
	public GameObject PisteSO;
	public GameObject PisteGAUCHE;
	public GameObject RondBandes;
	public GameObject PisteBandes;
	public GameObject ConteneurPiste;
	public GameObject ConteneurLigne;
	public GameObject PlateForme;
	public GameObject Terrain;
	public accueil scriptAccueil;
	
	/// <summary>
	/// Overwritten by calculDimensionsPF at start, so the Inspector value only matters if that step is
	/// skipped.
	/// </summary>
	public int longueurPF = 5000;
	public int largeurPF = 2500;
	
	public int longueurPFMax = 5000; 
	public int largeurPFMax = 2500;
	
	// Terrain (statique : palissade et fronton le lisent par le type) et rayon des virages en
	// demi-cercle, bord extérieur de la piste, que palissade.majInfos ajoute à chaque bout.
	public static int longueurTerrain = 2400;
	public static int largeurTerrain = 1500;
	public static int RayonPisteInfo;
	// Largeur du terrain et des écarts de sécurité des buts, donnée par fronton.majInfos.
	public int largeurTerrainVraie;
	
	// Plateforme suivant les côtés (sinon figée), virages en quart de cercle (sinon demi-cercles).
	public bool PFLibre = true;
	public bool QuartOuDemi = false;
	
	public int nbCouloirs = 2;
	public int nbCouloirsPrec = 2;
	public int largeurCouloirs = 70;
	
	public int securiteAutourPiste = 100;
	public int securiteInterieurPiste = 100;
	
	protected int largeurPiste;
	protected float positionX;
	protected float positionZ;
	protected float positionZAngle;
	protected float rayonPiste;
	
	protected float positionXRond;
	
 	
	protected GameObject pistei = null;
	protected GameObject lignei = null;
	// Chargement lancé par InitPiste, jusqu'au construirePiste qui le finit.
	private bool bChargement = false;
			
	
	// 3. démarrage des programmes
	void Awake()
	{
		// Les statiques survivent au rechargement de la scène (Global.restartGame) : le terrain
		// d'un projet ouvert reprend ici ses valeurs par défaut.
		longueurTerrain = 2400;
		largeurTerrain = 1500;
	}
	
	void Start() 
	{
		// The platform size must be computed before construirePiste, which reads longueurPF and
		// largeurPF throughout.
		calculDimensionsPF();		
		construirePiste();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// mise à jours des dimensions de la plateforme
		PlateForme.transform.localScale = new Vector3(longueurPF/1000f,0.1f,largeurPF/1000f);
		// Runs every frame, so edits to the sizes in the Inspector show on the platform and field
		// while playing, but the track itself is only rebuilt by construirePiste.
		Terrain.transform.localScale = new Vector3(longueurTerrain/1000f,0.1f,largeurTerrain/1000f);
	}


	/// <summary>
	/// Platform = field + inner margin + all lanes + outer margin on both sides of each axis. With
	/// the defaults: 1500+2*(100+2*70+100) = 2180 wide, and 2400+680 = 3080 long in quarter circles.
	/// Half circles are centred on the field ends with the radius RayonPisteInfo = 2180/2-100 = 990,
	/// so the length is the field plus the platform width: 2400+2180 = 4580.
	/// </summary>
	private void calculDimensionsPF()
	{
        // calcul dimensions plateforme
        largeurPF = largeurTerrain + 2*(securiteInterieurPiste + nbCouloirs*largeurCouloirs + securiteAutourPiste);
        RayonPisteInfo = largeurPF/2 - securiteAutourPiste;
        longueurPF = longueurTerrain + (QuartOuDemi ? largeurPF - largeurTerrain : largeurPF);
        
        // Only logs when the maximum is exceeded; the computed size is kept as is.
        if (longueurPF > longueurPFMax) {Debug.Log("Longueur trop grande !!!");}
        if (largeurPF > largeurPFMax) {Debug.Log("Largeur trop grande !!!");}

	}

	/// <summary>
	/// Clears the previous pieces, then lays out every lane from the outside in (lane n sits n lane
	/// widths further inward), and finally shows the model for the current lane width.
	/// </summary>
	public void construirePiste()
	{
		
		// Fin du chargement : les tailles, calculées par ouvrirAppli avant le retour des
		// accessoires, sont refaites avec eux, comme à l'enregistrement.
		if (bChargement && !Global.bRechargeUI)
		{
			bChargement = false;
			GameObject.Find("FrontonDroite").GetComponent<fronton>().majInfos();
		}
		// Must run before any new piece is parented, otherwise the old pieces would be switched
		// and kept along with the new ones.
		RazPiste();
		largeurPiste = (nbCouloirs)*largeurCouloirs;
	
	
		//Construction du tracé
		
		// cas 1 : deux demi-cercles, cas 2 (else) : quarts de cercle aux coins du terrain
		if (!QuartOuDemi) 
		{
			
			for (int n = 0; n < (nbCouloirs); n++)
			{
				// These are int divisions, so odd sums lose their half centimetre before the value
				// becomes a float.
				positionX = (longueurPF-largeurPF)/2;
				// Centre line of lane n: half the width, less the outer margin, less half a lane,
				// less n lanes. Defaults, n=0: 1090-100-35 = 955.
				positionZ = largeurPF/2 - securiteAutourPiste - largeurCouloirs/2 - n*largeurCouloirs;
				rayonPiste = largeurPF/2 - securiteAutourPiste - largeurCouloirs/2 - n*largeurCouloirs;
				
				// piste HAUT
				string newName = "pisteHAUT"+n;
				pistei = (GameObject)Instantiate(PisteHAUT, new Vector3(0f,0f,(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
                pistei.gameObject.SetActive(true);
                pistei.gameObject.name = newName;
                pistei.transform.parent = ConteneurPiste.transform;
                // Length is turned into an animation time: one frame per 10 cm, treating the clip
                // as 30 frames per second. Speed 0 then freezes the piece at that pose, so the
                // clip acts as a size slider.
                pistei.animation["AnimPiste"].time = ((longueurPF-largeurPF)/10f)/30f;
                pistei.animation["AnimPiste"].speed = 0f ;
                pistei.animation.Play ("AnimPiste");
                
                // piste BAS 
				newName = "pisteBAS"+n;
				pistei = (GameObject)Instantiate(PisteBAS, new Vector3(0f,0f,-(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
                pistei.gameObject.SetActive(true);
                pistei.gameObject.name = newName;
                pistei.transform.parent = ConteneurPiste.transform;
                pistei.animation["AnimPiste"].time = ((longueurPF-largeurPF)/10f)/30f;
                pistei.animation["AnimPiste"].speed = 0f ;
                pistei.animation.Play ("AnimPiste");
                
                // piste NO
                PisteDROITE.gameObject.SetActive(false);
                PisteGAUCHE.gameObject.SetActive(false);
                newName = "pisteNO"+n;
				pistei = (GameObject)Instantiate(PisteNO, new Vector3(-(positionX/100f),0f,0f), Quaternion.Euler(0f, 90f, 0f));
                // Copies are activated explicitly because the templates may be inactive in the
                // scene.
                pistei.gameObject.SetActive(true);
                pistei.gameObject.name = newName;
                pistei.transform.parent = ConteneurPiste.transform;
                pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
                pistei.animation["AnimPiste"].speed = 0f ;
                pistei.animation.Play ("AnimPiste");
                
                // piste NE
				newName = "pisteNE"+n;
				pistei = (GameObject)Instantiate(PisteNE, new Vector3((positionX/100f),0f,0f), Quaternion.Euler(0f, 180f, 0f));
                pistei.gameObject.SetActive(true);
                pistei.gameObject.name = newName;
                pistei.transform.parent = ConteneurPiste.transform;
                pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
                pistei.animation["AnimPiste"].speed = 0f ;
                pistei.animation.Play ("AnimPiste");
                
                // piste SE
				newName = "pisteSE"+n;
				pistei = (GameObject)Instantiate(PisteSE, new Vector3((positionX/100f),0f,0f), Quaternion.Euler(0f, -90f, 0f));
                pistei.gameObject.SetActive(true);
                pistei.gameObject.name = newName;
                pistei.transform.parent = ConteneurPiste.transform;
                pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
                pistei.animation["AnimPiste"].speed = 0f ;
                pistei.animation.Play ("AnimPiste");
                
                // piste SO
				newName = "pisteSO"+n;
				pistei = (GameObject)Instantiate(PisteSO, new Vector3(-(positionX/100f),0f,0f), Quaternion.Euler(0f, 0f, 0f));
                pistei.gameObject.SetActive(true);
                pistei.gameObject.name = newName;
                pistei.transform.parent = ConteneurPiste.transform;
                pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
                pistei.animation["AnimPiste"].speed = 0f ;
                pistei.animation.Play ("AnimPiste");
                
                
				// Recomputed without the half-lane offset: lane lines sit on the lane's outer
				// edge, not its centre.
				positionX = (longueurPF-largeurPF)/2;
				positionZ = largeurPF/2 - securiteAutourPiste  - n*largeurCouloirs ;
				rayonPiste = largeurPF/2 - securiteAutourPiste  - n*largeurCouloirs;
				
                // Bandes a partir du second couloir
                if (n>0)
                {
					// ligne HAUT
					newName = "ligneHAUT"+n;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0f,0f,(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = newName;
					lignei.transform.parent = ConteneurLigne.transform;
					lignei.animation["AnimPiste"].time = ((longueurPF-largeurPF)/10f)/30f;
					lignei.animation["AnimPiste"].speed = 0f ;
					lignei.animation.Play ("AnimPiste");

					// ligne BAS 
					newName = "ligneBAS"+n;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0f,0f,-(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = newName;
					lignei.transform.parent = ConteneurLigne.transform;
					lignei.animation["AnimPiste"].time = ((longueurPF-largeurPF)/10f)/30f;
					lignei.animation["AnimPiste"].speed = 0f ;
					lignei.animation.Play ("AnimPiste");

					// ligne NE
					newName = "ligneNE"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3((positionX/100f),0f,0f), Quaternion.Euler(0f, 180f, 0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = newName;
					lignei.transform.parent = ConteneurLigne.transform;
					lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
					lignei.animation["AnimPiste"].speed = 0f ;
					lignei.animation.Play ("AnimPiste");

					// ligne SE
					newName = "ligneSE"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3((positionX/100f),0f,0f), Quaternion.Euler(0f, -90f, 0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = newName;
					lignei.transform.parent = ConteneurLigne.transform;
					lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
					lignei.animation["AnimPiste"].speed = 0f ;
					lignei.animation.Play ("AnimPiste");

					// ligne NO
					newName = "ligneNO"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-(positionX/100f),0f,0f), Quaternion.Euler(0f, 90f, 0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = newName;
					lignei.transform.parent = ConteneurLigne.transform;
					lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
					lignei.animation["AnimPiste"].speed = 0f ;
					lignei.animation.Play ("AnimPiste");

					// ligne SO
					newName = "ligneSO"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-(positionX/100f),0f,0f), Quaternion.Euler(0f, 0f, 0f));
					lignei.gameObject.SetActive(true);
					lignei.gameObject.name = newName;
					lignei.transform.parent = ConteneurLigne.transform;
					lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
					lignei.animation["AnimPiste"].speed = 0f ;
					lignei.animation.Play ("AnimPiste");
			   
			   }
			
			
		
			
			}

		}
		
		else
		
		{
			
			for (int n = 0; n < (nbCouloirs); n++)
			{
				
				// Side straight for lane n, measured from the platform length. Defaults, n=0:
				// 1540-100-35 = 1405.
				positionX = longueurPF/2 - securiteAutourPiste - largeurCouloirs/2 - n*largeurCouloirs;
				// Bend centres sit at the ends of the field: 1200 with the defaults.
				positionXRond = longueurTerrain/2;
				positionZ = largeurPF/2 - securiteAutourPiste - largeurCouloirs/2 - n*largeurCouloirs; 
				// Height of the bend centres above and below the middle: (2180-(3080-2400))/2 =
				// 750 with the defaults.
				positionZAngle = (largeurPF-(longueurPF-longueurTerrain))/2; 
				// Bend radius comes from the space left beyond the field ends. Defaults, n=0:
				// 680/2-35-100 = 205.
				rayonPiste = (longueurPF-longueurTerrain)/2 - largeurCouloirs/2 - securiteAutourPiste - n*largeurCouloirs;
				
					// piste HAUT
					string newName = "pisteHAUT"+n;
					pistei = (GameObject)Instantiate(PisteHAUT, new Vector3(0f,0f,(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    // Top and bottom straights match the field length: 2400/10/30 = 8 seconds into
				    // the clip.
				    pistei.animation["AnimPiste"].time = (longueurTerrain/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");
				    
					// piste BAS 
					newName = "pisteBAS"+n;
					pistei = (GameObject)Instantiate(PisteBAS, new Vector3(0f,0f,-(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    pistei.animation["AnimPiste"].time = (longueurTerrain/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");
				    	
					// piste DROITE
					newName = "pisteDROITE"+n;
					pistei = (GameObject)Instantiate(PisteDROITE, new Vector3((positionX/100f),0f,0f), Quaternion.Euler(0f, 90f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    // Side straights span the width left between the bends: 2180+2400-3080 = 1500,
				    // so 5 seconds into the clip.
				    pistei.animation["AnimPiste"].time = ((largeurPF+longueurTerrain-longueurPF)/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");
				    
				    // piste GAUCHE 
					newName = "pisteGAUCHE"+n;
					pistei = (GameObject)Instantiate(PisteGAUCHE, new Vector3(-(positionX/100f),0f,0f), Quaternion.Euler(0f, 90f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    pistei.animation["AnimPiste"].time = ((largeurPF+longueurTerrain-longueurPF)/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");
				    
				   	// piste NO 1
					newName = "pisteNO"+n;
					pistei = (GameObject)Instantiate(PisteNO, new Vector3(-(positionXRond/100f),0f,(positionZAngle/100f)), Quaternion.Euler(0f, 90f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");

					// piste NE 1
					newName = "pisteNE"+n;
					pistei = (GameObject)Instantiate(PisteNE, new Vector3((positionXRond/100f),0f,(positionZAngle/100f)), Quaternion.Euler(0f, 180f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");
   				    // piste SE 1
					newName = "pisteSE"+n;
					pistei = (GameObject)Instantiate(PisteSE, new Vector3((positionXRond/100f),0f,-(positionZAngle/100f)), Quaternion.Euler(0f, -90f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");
   				    // piste SO 1
					newName = "pisteSO"+n;
					pistei = (GameObject)Instantiate(PisteSO, new Vector3(-(positionXRond/100f),0f,-(positionZAngle/100f)), Quaternion.Euler(0f, 0f, 0f));
					pistei.gameObject.SetActive(true);
				    pistei.gameObject.name = newName;
				    pistei.transform.parent = ConteneurPiste.transform;
				    pistei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    pistei.animation["AnimPiste"].speed = 0f ;
				    pistei.animation.Play ("AnimPiste");
				
				
				// Edge of lane n rather than its centre, matching the line position rule of the
				// first layout.
				positionX = longueurPF/2 - securiteAutourPiste   - n*largeurCouloirs;
				positionZ = largeurPF/2 - securiteAutourPiste   - n*largeurCouloirs ; 
				positionZAngle = (largeurPF-(longueurPF-longueurTerrain))/2;
				rayonPiste = (longueurPF-longueurTerrain)/2  - securiteAutourPiste  - n*largeurCouloirs;
				
				// Bandes a partir du second couloir
                if (n>0)
                {
					// ligne HAUT
					newName = "ligneHAUT"+n;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0f,0f,(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = (longueurTerrain/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");
				   
				    // ligne BAS 
					newName = "ligneBAS"+n;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(0f,0f,-(positionZ/100f)), Quaternion.Euler(0f, 0f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = (longueurTerrain/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");
				    	
					// ligne DROITE
					newName = "ligneDROITE"+n;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3((positionX/100f),0f,0f), Quaternion.Euler(0f, 90f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = ((largeurPF+longueurTerrain-longueurPF)/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");
				    
				    // ligne GAUCHE 
					newName = "ligneGAUCHE"+n;
					lignei = (GameObject)Instantiate(PisteBandes, new Vector3(-(positionX/100f),0f,0f), Quaternion.Euler(0f, 90f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = ((largeurPF+longueurTerrain-longueurPF)/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");
				    
				   	// ligne NE 1
					newName = "ligneNE"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3((positionXRond/100f),0f,(positionZAngle/100f)), Quaternion.Euler(0f, 180f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");

					// ligne SE 1
					newName = "ligneSE"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3((positionXRond/100f),0f,-(positionZAngle/100f)), Quaternion.Euler(0f, -90f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");
   				    
					// ligne NO 1
					newName = "ligneNO"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-(positionXRond/100f),0f,(positionZAngle/100f)), Quaternion.Euler(0f, 90f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");

   				    // ligne SO 1
					newName = "ligneSO"+n;
					lignei = (GameObject)Instantiate(RondBandes, new Vector3(-(positionXRond/100f),0f,-(positionZAngle/100f)), Quaternion.Euler(0f, 0f, 0f));
					lignei.gameObject.SetActive(true);
				    lignei.gameObject.name = newName;
				    lignei.transform.parent = ConteneurLigne.transform;
				    lignei.animation["AnimPiste"].time = (rayonPiste/10f)/30f;
				    lignei.animation["AnimPiste"].speed = 0f ;
				    lignei.animation.Play ("AnimPiste");
				
				}
			}
		}
		// New pieces come with whatever child model their template had active; this aligns them
		// all with largeurCouloirs.
		changeCouloirs(largeurCouloirs);
		
		
		
	}
	
	/// <summary>
	/// Applies the current largeurCouloirs to existing pieces without rebuilding positions or
	/// sizes.
	/// </summary>
	public void ChoixLargeurCouloir()
	{
			changeCouloirs(largeurCouloirs);
	}
	
	/// <summary>
	/// Appelée en dernier par accueil.ouvrirAppli, quand les côtés ont donné les tailles de la
	/// plateforme (figée : savePHP celles du projet ouvert). Avec bSuiteChargement, passe la main au
	/// chargement (accueil.lanceSuiteOpenAccessories), qui finit par rafficherPoteauxPerso : voile
	/// d'attente caché et construirePiste, qui refait ces tailles avec les accessoires revenus.
	/// </summary>
	public void InitPiste(bool bSuiteChargement)
	{
		// Rayon des demi-cercles d'après la largeur de la plateforme, aussi quand elle est figée.
		RayonPisteInfo = largeurPF/2 - securiteAutourPiste;
		if (bSuiteChargement)
		{
			bChargement = true;
			scriptAccueil.lanceSuiteOpenAccessories();
		}
	}
	
	/// <summary>
	/// Longueur de la plateforme (cm) calculée par palissade.majInfos.
	/// </summary>
	public void changerLongueurTerrain(int longueur)
	{
		longueurPF = longueur;
	}
	
	/// <summary>
	/// Largeur de la plateforme (cm) et largeur réelle du terrain avec les écarts des buts (axe),
	/// calculées par fronton.majInfos. Le rayon des demi-cercles en découle : palissade.majInfos l'a
	/// lu avant, la longueur est refaite s'il change.
	/// </summary>
	public void changerLargeurTerrain(int largeur, int axe)
	{
		largeurPF = largeur;
		largeurTerrainVraie = axe;
		if (RayonPisteInfo != largeurPF/2 - securiteAutourPiste)
		{
			RayonPisteInfo = largeurPF/2 - securiteAutourPiste;
			GameObject.Find("palissadeBas").GetComponent<palissade>().majInfos();
		}
	}
	
	/// <summary>
	/// Fin de saisie de inputlLongueurPF et inputlLargeurPF (plateforme figée) : les mètres tapés
	/// deviennent les tailles de la plateforme (cm), affichées aussitôt (valeurs et cartouches), et la
	/// piste est refaite à ces tailles.
	/// </summary>
	public void changerTaillePF()
	{
		longueurPF = Mathf.RoundToInt(float.Parse(GameObject.Find("inputlLongueurPF").GetComponent<InputField>().text)*100f);
		largeurPF = Mathf.RoundToInt(float.Parse(GameObject.Find("inputlLargeurPF").GetComponent<InputField>().text)*100f);
		GameObject.Find("palissadeBas").GetComponent<palissade>().majInfos();
		GameObject.Find("FrontonDroite").GetComponent<fronton>().majInfos();
		construirePiste();
	}
	
	/// <summary>
	/// Longueur de terrain minimale (m) pour ce type d'angle, comparée par palissade.changeTypeAngle
	/// à la longueur affichée. La ligne de palissade vaut le terrain moins 2 m, et moins
	/// 2*(taille de l'angle-100) avec des angles ; 4 cases par mètre. Un but brésilien est centré sur
	/// case25, première case impaire au quart de la ligne ou après, et fermé par des poteaux à
	/// demiBut cases : 4 si un but actif fait 2 m, sinon 2 (aussi sans but, pour celui de 1 m qui
	/// peut venir). Le poteau de bout est en case 1, ou en case 5 derrière un angle
	/// (setCasesAngles). remplirIntervalles ne sait pas remplir un intervalle de
	/// 2 cases : il faut case25 >= poste+demiBut+4, ce que donne toute ligne d'au moins
	/// 100*(poste+demiBut+3) cm. Buts de 1 m : 8 m sans angle, 12 m en angle rond, 12,2 m à 45°.
	/// </summary>
	public float checkLongueurMinButBr(int typeAngle)
	{
		int demiBut = 2;
		if ((Global.bButBresilienGauche && Global.largeurButBresilienGauche == 200) || (Global.bButBresilienDroite && Global.largeurButBresilienDroite == 200))
		{
			demiBut = 4;
		}
		int poste = 1;
		int anglesLongueur = 0;
		if (typeAngle > 0)
		{
			poste = 5;
			anglesLongueur = 2*(int.Parse(Global.tailleObjets[typeAngle == 1 ? "grilleAngleRond" : "grilleAngleDroit"].ToString()) - 100);
		}
		return (100*(poste+demiBut+3) + 200 + anglesLongueur)/100f;
	}
	
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the children stay in the hierarchy until
	/// then.
	/// </summary>
	private void RazPiste()
	{
		foreach (Transform child in ConteneurPiste.transform) {
   			Destroy(child.gameObject);
		}
		
		foreach (Transform child in ConteneurLigne.transform) {
   			Destroy(child.gameObject);
		}
	
	}
	
	/// <summary>
	/// Each piece under ConteneurPiste is expected to hold one child model per lane width, named
	/// like "objet_piste_70cm" or "objet_rond_70cm". The kind of piece is read from the name of its
	/// active child, and the child for the given width is shown instead. Lines under ConteneurLigne
	/// are not switched.
	/// </summary>
	private void changeCouloirs(int largeur)
	{
		
		//Désaffiche les objets
		
		string nomObjet;
		string nomObjfils;

		foreach (Transform child in ConteneurPiste.transform) 
		{
			nomObjet = string.Empty;
			nomObjfils = string.Empty;
			
			foreach (Transform child2 in child) 
			{
   				// If several children are active, the last one in the hierarchy decides the kind.
   				if (child2.gameObject.activeSelf==true)
   				{
	   				nomObjet = child2.gameObject.name;
	   			}
	   			child2.gameObject.SetActive(false);
	   			
			} 
   			
   			// Curved models are checked first; any name containing neither prefix leaves the
   			// target name empty.
   			if (nomObjet.Contains("objet_rond_")==true)
			{
				nomObjfils = "objet_rond_"+largeur+"cm";
			}
			else if (nomObjet.Contains("objet_piste_")==true)
			{
				nomObjfils = "objet_piste_"+largeur+"cm";
			}
			
			// A width with no matching child model makes FindChild return null here.
			child.FindChild(nomObjfils).gameObject.SetActive(true);
			
			
		}
		
		
		
	
	}
	
	
}
