/*
 * Drives the start screen: the new-project and open-project panels, then checks of the phone,
 * country code, postal code and city typed into input fields, then the switch to the main view and
 * the rebuild of the grids, posts and accessories read for a project. The four entered values are
 * static, so each edit handler stores a valid value, restores the last valid one on bad input, and
 * calls testerTousChamps to decide whether the validate button can be used. ouvrirAppli shows a
 * wait overlay and starts the scene, lanceSuiteOpenAccessories asks savePHP for the saved parts,
 * and rafficherPoteauxPerso hides the overlay and builds the scene once the posts are placed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class accueil : MonoBehaviour {

	//GameObjects avec lesquels on interagit
	public GameObject panneauAccueil;
	public GameObject panneauInfos;
	public GameObject panneauSMS;
	public GameObject panneauOuvrir;
	public GameObject panneauRappel;

	//Var récupérées des inputField
	public static string international = "33";
	/// <summary>
	/// Held without its leading zero because int.Parse drops it: "0612345678" matches
	/// phoneNumberRegex9 and is kept as 612345678, which has 9 digits, the count testerTousChamps
	/// measures. The largest match, 799999999, fits in an int. Zero means no valid number yet.
	/// </summary>
	public static int telephone;
	/// <summary>
	/// The pattern is anchored: a national leading 0 may come first, and a longer string or one with a
	/// letter is rejected. testerTousChamps still checks the stored number's length when the country
	/// code changes.
	/// </summary>
	private string phoneNumberRegex9 = "^0?([1-7][0-9]{8})$";
	private string phoneNumberRegex8 = "^0?([1-7][0-9]{7})$";
	/// <summary>
	/// Start sets this to phoneNumberRegex9 and testerInternational swaps it. testerTousChamps
	/// compares it with == against the two patterns to know whether 9 or 8 digits are expected.
	/// </summary>
	private string phoneNumberRegex;
	/// <summary>
	/// Empty means no city yet, because entrerVille never stores an empty string.
	/// </summary>
	public static string ville = string.Empty;
	private string CPRegex = "^([0-9]{5})$";
	/// <summary>
	/// Zero means no valid code yet. A code such as 01000 is stored as 1000.
	/// </summary>
	public static int CodePostal;

	//Var obtenues du chargement PHP depuis SQL
	public static int id_projet;
	public ArrayList resultatGrilles = new ArrayList();
	public ArrayList resultatPoteaux = new ArrayList();
	public ArrayList resultatAccessoires = new ArrayList();

	//Var composants UI
	public GameObject boutonValiderInfos;
	public GameObject boutonsHeader;
	public GameObject infosHeader;
	public GameObject toggleDimensions;
	public GameObject toggleMasquages;
	public GameObject deroulantsHeader;
	public piste scriptPiste;
	public palissade palissadeHaut;
	public palissade palissadeBas;
	public fronton frontonGauche;
	public fronton frontonDroite;
	public savePHP scriptSave;
	public InputField imputRappelTelInternational;
	public InputField imputRappelTel;
	public InputField imputRappelCP;
	public InputField inputTelephoneInternational;
	public InputField inputTelephone;
	public InputField inputCodeSecret;
	public CanvasGroup conteneurAlerte;
	public GameObject panneauWait;
	public Scrollbar scrollWait;


	void Start () {
		phoneNumberRegex = phoneNumberRegex9;
	}

	void Update () {
	
	}

	public void nouveauProjet()
	{
		Global.bBloquerNouveau = false;
		//cacher panneau accueil et montrer panneau de validation des données
		panneauAccueil.SetActive(false);
		panneauInfos.SetActive(true);
		inputTelephone.Select();
	}

	public void ouvrirProjet()
	{
		// bBloquerNouveau is false for a new project and stays true while a project is opened,
		// until rafficherPoteauxPerso resets it.
		Global.bBloquerNouveau = true;
		//cacher panneau d'accueil et montrer panneau d'ouverture de projet
		panneauAccueil.SetActive(false);
		panneauOuvrir.SetActive(true);
		inputCodeSecret.Select();
	}

    public void oubliCode()
	{
        panneauOuvrir.SetActive(false);
        panneauRappel.SetActive(true);
	}

	/// <summary>
	/// On a mismatch, both the info and the reminder phone fields are rewritten with the last
	/// stored number, shown without its leading zero, or cleared if there is none.
	/// </summary>
	public void testerPhone( string tel ) {
		Match correspondance = Regex.Match (tel, phoneNumberRegex);
		if ( correspondance.Success ) {
			telephone = int.Parse(tel);
		} else {
			if ( telephone != 0 ) {
				inputTelephone.text = string.Empty + telephone;
				imputRappelTel.text = string.Empty + telephone;
			} else {
				inputTelephone.text = string.Empty;
				imputRappelTel.text = string.Empty;
			}
		}
		testerTousChamps();
	}

	public void testerInternationalTel( string numInternational ) {
		testerInternational( numInternational, "info" );
	}

    public void testerInternationalRappel(string numInternational)
    {
		testerInternational( numInternational, "rappel" );
	}

	private void testerInternational(string numInternational, string from) {
		// Codes 33 and 41 expect 9 digits and 32 expects 8, and each accepted code is copied into
		// the other panel's country field. Any other non-empty value changes nothing, and the
		// field keeps what was typed.
		if ( numInternational == "33" || numInternational == "41" ) {
			international = numInternational;
			phoneNumberRegex = phoneNumberRegex9;				
			if ( from == "info" ) {
			imputRappelTelInternational.text = international;
		} else {
            inputTelephoneInternational.text = international;
			}
        } else if (numInternational == "32") {
			international = numInternational;
			phoneNumberRegex = phoneNumberRegex8;				
            if (from == "info")
            {
                imputRappelTelInternational.text = international;
            } else {
				inputTelephoneInternational.text = international;
			}
		} else if (numInternational == string.Empty ) {//Son mauvais pays on va chercher FR par défault
			phoneNumberRegex = phoneNumberRegex9;							
			international = "33";		
			inputTelephoneInternational.text = "33";
			imputRappelTelInternational.text = "33";
		}
        // This runs in every case, so switching from 33 to 32 with 612345678 stored disables the
        // button: the number has 9 digits but 8 are now expected.
        testerTousChamps();
	}

	public void testerCP( string cp ) {
		// Only exactly five digits pass. On failure the fields go back to the last stored code, as
		// in testerPhone. InputCP is looked up by name on each call, and GameObject.Find only
		// returns active objects.
		Match correspondance = Regex.Match (cp, CPRegex);
		if ( correspondance.Success ) {
			CodePostal = int.Parse(cp);
		} else {
			if ( CodePostal != 0 ) {
				GameObject.Find("InputCP").GetComponent<InputField>().text = string.Empty + CodePostal;
				imputRappelCP.text = string.Empty + CodePostal;
			} else {
				GameObject.Find("InputCP").GetComponent<InputField>().text = string.Empty;
				imputRappelCP.text = string.Empty;
			}
		}
		testerTousChamps();
	}

	public void entrerVille( string vil ) {
		// A cleared field is refilled with the previous city, so ville can only change to another
		// non-empty value.
		if ( vil != string.Empty ) {
			ville = vil;
		} else {
			GameObject.Find("InputVille").GetComponent<InputField>().text = ville;
		}
		testerTousChamps();
	}
	
	/// <summary>
	/// The button becomes interactable only when city, postal code and phone are all set and the
	/// phone's digit count matches the active pattern. Every other case disables it.
	/// </summary>
	public void testerTousChamps() {
		if (ville != string.Empty && CodePostal != 0 && telephone != 0) {
			Debug.Log((string.Empty + telephone).Length);
			
			if ((phoneNumberRegex == phoneNumberRegex9 && (string.Empty + telephone).Length == 9) || (phoneNumberRegex == phoneNumberRegex8 && (string.Empty + telephone).Length == 8)) {//Si FR alors 9 chiffres
				Debug.Log("OK Nb Chiffres telephone");
				boutonValiderInfos.GetComponent<Button>().interactable = true;
			} else {
				boutonValiderInfos.GetComponent<Button>().interactable = false;
				Debug.Log("Pas OK Nb Chiffres telephone devrait etre égal au nombre requis pour +" + phoneNumberRegex9);
			}
		} else {
			boutonValiderInfos.GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// Both paths set the HeaderCPVille text and call majUI(1) when city and postal code are known.
	/// True then moves on to the SMS panel, while false opens the main view directly.
	/// </summary>
	public void validerInfos( bool bValider )
	{
        if (bValider)
        {
            if (ville != string.Empty && CodePostal != 0 )
            {
                GameObject.Find("HeaderCPVille").GetComponent<Text>().text = ville + " - " + CodePostal;
                scriptSave.majUI(1);
            }
			panneauRappel.SetActive(false);
			panneauInfos.SetActive(false);
			panneauSMS.SetActive(true);
		} else {
			
			if ( ville != string.Empty && CodePostal != 0 ) {
				GameObject.Find("HeaderCPVille").GetComponent<Text>().text = ville + " - " + CodePostal;
                scriptSave.majUI(1);
            }
			ouvrirAppli();
		}
	}

	/// <summary>
	/// Hides the start screen by deactivating the parent of panneauAccueil. panneauAccueil itself
	/// is set active, so it shows again whenever that parent is reactivated.
	/// </summary>
	public void ouvrirAppli()
	{
        Global.bRechargeUI = false;
		panneauAccueil.SetActive(true);
		panneauInfos.SetActive(false);
		panneauSMS.SetActive(false);
		panneauOuvrir.SetActive(false);
		panneauRappel.SetActive(false);
		panneauAccueil.transform.parent.gameObject.SetActive(false);
		boutonsHeader.SetActive(true);
		infosHeader.SetActive(true);
		deroulantsHeader.SetActive(true);
		toggleDimensions.SetActive(true);
		toggleMasquages.SetActive(true);
		// The wait overlay starts with its scrollbar at 0.2. lanceSuiteOpenAccessories moves it to
		// 0.5, and rafficherPoteauxPerso sets it to 0 and hides the overlay.
		scrollWait.size = 0.2f;
		conteneurAlerte.alpha = 1f;
		conteneurAlerte.interactable = true;
		conteneurAlerte.blocksRaycasts = true;
		panneauWait.SetActive(true);
		
		// The four structures update their lines before InitPiste(true) runs.
		palissadeHaut.majLigne();
		palissadeBas.majLigne();
		frontonGauche.majLigne();
		frontonDroite.majLigne();	

		scriptPiste.InitPiste(true);
	}

	private IEnumerator waitForAccessories() {

		yield return new WaitForSeconds(1);
		scrollWait.size = 0.5f;
		scriptSave.openGrilles();
		scriptSave.openPoteaux();
		scriptSave.openAccessoires();
	}

	public void lanceSuiteOpenAccessories()
	{
		// Asks savePHP for colours, then grids, posts and accessories, in that order.
		scrollWait.size = 0.5f;
		scriptSave.openCouleurs();
		scriptSave.openGrilles();
		scriptSave.openPoteaux();
		scriptSave.openAccessoires();
	}
	
	public void rafficherGrillesPerso() {
		// Each entry must be an int[], otherwise the foreach cast throws InvalidCastException.
		// Index 1 picks the structure: 0 palissadeHaut, 1 palissadeBas, 2 frontonGauche, 3
		// frontonDroite. Any other value is skipped.
		foreach (int[] tableau in resultatGrilles ) {
			switch (tableau[1])
			{		
			case 0:
				palissadeHaut.rafficheGrillePerso(tableau);
				break;
				
			case 1:
				palissadeBas.rafficheGrillePerso(tableau);
				break;
				
			case 2:
				frontonGauche.rafficheGrillePerso(tableau);
				break;
				
			case 3:
				frontonDroite.rafficheGrillePerso(tableau);
				break;
				
			default:
				break;
			}
		}
	}


	public void rafficherPoteauxPerso() {
		// Uses the same mapping as rafficherGrillesPerso, but reads index 2 of each int[].
		foreach (int[] tableau in resultatPoteaux ) {
			switch (tableau[2])
			{		
			case 0:
				palissadeHaut.raffichePoteauPerso(tableau);
				break;
				
			case 1:
				palissadeBas.raffichePoteauPerso(tableau);
				break;
				
			case 2:
				frontonGauche.raffichePoteauPerso(tableau);
				break;
				
			case 3:
				frontonDroite.raffichePoteauPerso(tableau);
				break;
				
			default:
				break;
			}
		}
		// Once the posts are placed, the overlay that ouvrirAppli showed is hidden and stops
		// catching clicks, construirePiste runs, and bBloquerNouveau is released.
		conteneurAlerte.alpha = 0f;
		conteneurAlerte.interactable = false;
		conteneurAlerte.blocksRaycasts = false;
        panneauWait.SetActive(false);
		scrollWait.size = 0f;
		scriptPiste.construirePiste();
		Global.bBloquerNouveau = false;
	}

    public void rafficherAccessoiresPalissade()
    {
		// Matches are collected here and removed after the loop, because removing from an
		// ArrayList inside its own foreach throws InvalidOperationException.
		ArrayList toRemove = new ArrayList();
		
        // Each entry is a string[]: [0] is passed on unchanged, [1] must parse as an int or
        // int.Parse throws, and [2] is the target code. Codes "0" and "1" go to the two
        // palissades.
        foreach (string[] accessoire in resultatAccessoires)
        {            
			switch (accessoire[2])
            {
				case "0":
				palissadeHaut.ajoutAccessoire(accessoire[0], int.Parse(accessoire[1]));
                toRemove.Add( accessoire );
                break;
				
                case "1":
				palissadeBas.ajoutAccessoire(accessoire[0], int.Parse(accessoire[1]));
                toRemove.Add( accessoire );
                break;
				
				default:
				break;
            }
        }
        // An array matches only itself here, so exactly the entries handled above are removed and
        // none of them reach the second pass.
        foreach (string[] accessoireARetirer in toRemove)
        {
            resultatAccessoires.Remove(accessoireARetirer);
        }

        // Only codes "2" and "3" are added here. Any other codes stay in resultatAccessoires.
        foreach (string[] accessoire in resultatAccessoires)
        {
			switch (accessoire[2])
			{
				case "2":
				frontonGauche.ajoutAccessoire(accessoire[0], int.Parse(accessoire[1]));
				break;
				
				case "3":
				frontonDroite.ajoutAccessoire(accessoire[0], int.Parse(accessoire[1]));
				break;
				
				default:
				break;
			}
        }
	}

}
