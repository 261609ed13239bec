/*
 * Sends the parts of a project to server PHP endpoints as POST forms and reads them back to
 * rebuild the scene and its UI. Each public save or open method fills the shared urlEnvoyee and
 * form fields, then starts a coroutine that builds the request before its first yield. Replies are
 * plain text split with Regex.Split on "/-/" between fields and "//--//" between records, so each
 * field's position must match the server's order. Reopening a project is a chain: the code reply
 * leads to openProjet and openPiste, the piste reply starts openGlobales, and its reply opens the
 * app. Accessories, grids and poles are loaded into lists on scriptAccueil and rebuilt in two
 * timed steps, one second apart.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class savePHP : MonoBehaviour {
	/// <summary>
	/// Base address; every method appends a PHP script name to it to get the endpoint.
	/// </summary>
	public string url = "https://configurateur.example/";
	/// <summary>
	/// Endpoint of the request being built. Each save or open method sets it and form, then starts
	/// a coroutine. A Unity coroutine runs up to its first yield inside StartCoroutine, so the WWW
	/// is built from these values at once, and the next call in the same frame can overwrite them
	/// without mixing requests.
	/// </summary>
	private string urlEnvoyee;
	/// <summary>
	/// Root container for the accessory entries added by parcourirPalissade and parcourirFronton;
	/// Print(false) turns it into the "Acc" field.
	/// </summary>
	private JSONObject jAccessoires = new JSONObject(JSONObject.Type.OBJECT);
	/// <summary>
	/// Root container for the customised grid entries; saveGrilles clears and refills it on each
	/// call.
	/// </summary>
	private JSONObject jGrilles = new JSONObject(JSONObject.Type.OBJECT);
	/// <summary>
	/// Root container for the customised pole entries; savePoteaux clears and refills it on each
	/// call.
	/// </summary>
	private JSONObject jPoteaux = new JSONObject(JSONObject.Type.OBJECT);
	/// <summary>
	/// Form being filled for the next request; each method that sends replaces it with a new
	/// WWWForm.
	/// </summary>
	private WWWForm form;
	public piste piste;
	public palissade palissadeHaut;
	public palissade palissadeBas;
	public fronton frontonGauche;
	public fronton frontonDroite;
	public accueil scriptAccueil;
	public majUIcouleurs scriptCouleurs;
	public CanvasGroup PanneauAlertes;
	public GameObject AlerteSave;
	public GameObject AlerteSaveEtQuit;
	public Toggle toggleBNouveau;
	/// <summary>
	/// Set by testCode to the typed code before any reply arrives, and by PostDataNouveau from the
	/// server reply; majUI(0) shows it.
	/// </summary>
	public string codeProjet = string.Empty;
	/// <summary>
	/// Address stored by majEmail; sendEmail checks it but posts the input field's text.
	/// </summary>
	private string email = string.Empty;
	/// <summary>
	/// Static picture URL that sendEmail needs; this class reads it but never assigns it.
	/// </summary>
	public static string lastScreenshotURL;
	public GameObject panelMailERROR;
	public GameObject panelMailOK;
	public InputField inputScreenEmail;
	public GameObject paneauMercidePatienter;
	public Scrollbar scrollWait;
	public GameObject btnRenvoiCode;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Posts the phone number and postal code typed in the recall panel; the reply is only logged
	/// by PostData.
	/// </summary>
	public void recoverCode(){
		urlEnvoyee = url + "recoverCode2.php";
		form = new WWWForm();
		// The phone is the international prefix text followed by the number text, with no
		// separator between them.
		form.AddField("telephone",GameObject.Find("InputRappelTelephoneInternational").GetComponent<InputField>().text+GameObject.Find("InputRappelTel").GetComponent<InputField>().text);
		form.AddField("CP",GameObject.Find("InputRappelCP").GetComponent<InputField>().text);
		StartCoroutine(PostData());
	}
	
	/// <summary>
	/// Asks the server to create a project from the details held in accueil; PostDataNouveau reads
	/// the reply.
	/// </summary>
	public void saveProject(){
		// Global.bBloquerNouveau lets only one creation request start; this method sets it and
		// never clears it, so repeated clicks send nothing more.
		if (!Global.bBloquerNouveau){
			Global.bBloquerNouveau = true;
			urlEnvoyee = url + "saveProject2.php" ;
			// Admin sessions use a separate creation script with the same fields.
			if (Global.bAdmin){
				urlEnvoyee = url + "saveProjectDesktop2.php" ;
			}
			form = new WWWForm();
			// Same prefix-plus-number joining as recoverCode, taken here from the accueil statics.
			form.AddField("telephone",accueil.international+accueil.telephone);
			form.AddField("CP",accueil.CodePostal);
			form.AddField("ville",accueil.ville);
			StartCoroutine(PostDataNouveau());
		}
	}
	
	/// <summary>
	/// Posts the same contact fields as saveProject to a script that resends the code; the reply is
	/// only logged.
	/// </summary>
	public void renvoiCodeProject(){
		urlEnvoyee = url + "renvoiCodeProject2.php" ;
		form = new WWWForm();
		form.AddField("telephone",accueil.international+accueil.telephone);
		form.AddField("CP",accueil.CodePostal);
		form.AddField("ville",accueil.ville);
		StartCoroutine(PostData());
		// The button is hidden as soon as the request starts, whatever the server answers.
		btnRenvoiCode.SetActive(false);
	}
	
	/// <summary>
	/// Checks the code shown in TextCode against the server; bNouveau picks whether PostDataCode
	/// opens a blank app or reloads the saved project.
	/// </summary>
	public void testCode(bool bNouveau){
		string code = GameObject.Find("TextCode").GetComponent<Text>().text;
		urlEnvoyee = url + "testCode.php" ;	
		// Stored before the reply, so codeProjet keeps the typed code even when the server answers
		// "FAIL".
		codeProjet = code;
		// on remplit la form "POST" pour le PHP
		form = new WWWForm();
        form.AddField("code",code);
		form.AddField("TEST","TESTOO");
		StartCoroutine(PostDataCode(bNouveau));
	}
	
	/// <summary>
	/// Posts the track and field dimensions for accueil.id_projet; lengths are sent in the stored
	/// units, which majUIPiste divides by 100 for display.
	/// </summary>
	public void savePiste(){
		urlEnvoyee = url + "savePiste.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
        form.AddField("longueurPF",piste.longueurPF);
		form.AddField("largeurPF",piste.largeurPF);
		form.AddField("longueurTerrain",piste.longueurTerrain);
		form.AddField("largeurTerrain",piste.largeurTerrain);
		form.AddField("longueurPFMax",piste.longueurPFMax);
		form.AddField("largeurPFMax",piste.largeurPFMax);
		form.AddField("nbCouloirs",piste.nbCouloirs);
		form.AddField("largeurCouloirs",piste.largeurCouloirs);
		form.AddField("securiteAutourPiste",piste.securiteAutourPiste);
		form.AddField("securiteInterieurPiste",piste.securiteInterieurPiste);
		// Booleans go as 1 or 0; PostDataPiste reads them back with stringToBool.
		form.AddField("PFLibre",boolToInt(piste.PFLibre));
		form.AddField("QuartOuDemi",boolToInt(piste.QuartOuDemi));
		StartCoroutine(PostData());
	}
	
	/// <summary>
	/// Private start of the piste reload; PostDataPiste applies the reply and then calls
	/// openGlobales.
	/// </summary>
	private void openPiste(){ 	
		urlEnvoyee = url + "openPiste.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		StartCoroutine(PostDataPiste());
	}
	
	/// <summary>
	/// Loads city, postal code and phone for the project; PostDataProjet parses them.
	/// </summary>
	private void openProjet(){ 	
		urlEnvoyee = url + "openProjet.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		StartCoroutine(PostDataProjet());
	}
	
	/// <summary>
	/// Posts 34 settings. Their order matches the indices 0 to 33 read back in PostDataGlobales, so
	/// a new field must take the same place in both methods.
	/// </summary>
	public void saveGlobales(){
	
		urlEnvoyee = url + "saveGlobales.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		form.AddField("bVolley", boolToInt(Global.bVolley));
		form.AddField("bButBresilienGauche",boolToInt(Global.bButBresilienGauche));
		form.AddField("bButBresilienDroite",boolToInt(Global.bButBresilienDroite));
		form.AddField("largeurButBresilienGauche",Global.largeurButBresilienGauche); 
		form.AddField("largeurButBresilienDroite", Global.largeurButBresilienDroite);
		form.AddField("angleType",Global.angleType); 
		form.AddField("bPareFilet",boolToInt(Global.bPareFilet));
		form.AddField("hauteurCadresDefaut0",Global.hauteurCadresDefaut0);
		form.AddField("hauteurCadresDefaut1",Global.hauteurCadresDefaut1);
		form.AddField("hauteurCadresDefaut2",Global.hauteurCadresDefaut2);
		form.AddField("hauteurCadresDefaut3",Global.hauteurCadresDefaut3);
		form.AddField("bPanierBasketLateralGauche",boolToInt(Global.bPanierBasketLateralGauche));
		form.AddField("bPanierBasketLateralDroite", boolToInt(Global.bPanierBasketLateralDroite));
		form.AddField("hauteurPanierBasketLateralGauche",Global.hauteurPanierBasketLateralGauche);
		form.AddField("hauteurPanierBasketLateralDroite", Global.hauteurPanierBasketLateralDroite);
		form.AddField("typeGrille", Global.typeGrille);
		form.AddField("butGaucheRemplissageCoteGauche", Global.butGaucheRemplissageCoteGauche);
		form.AddField("butGaucheRemplissageCoteDroite", Global.butGaucheRemplissageCoteDroite);
		form.AddField("butDroiteRemplissageCoteGauche", Global.butDroiteRemplissageCoteGauche);
		form.AddField("butDroiteRemplissageCoteDroite", Global.butDroiteRemplissageCoteDroite);
		form.AddField("butGaucheRemplissageHaut", Global.butGaucheRemplissageHaut);
		form.AddField("butGaucheRemplissageBas", Global.butGaucheRemplissageBas);
		form.AddField("butDroiteRemplissageHaut", Global.butDroiteRemplissageHaut);
		form.AddField("butDroiteRemplissageBas", Global.butDroiteRemplissageBas);
		form.AddField("hauteurPareBallonDefaut0", Global.hauteurPareBallonDefaut0);
		form.AddField("hauteurPareBallonDefaut1", Global.hauteurPareBallonDefaut1);
		form.AddField("hauteurPareBallonDefaut2", Global.hauteurPareBallonDefaut2);
		form.AddField("hauteurPareBallonDefaut3", Global.hauteurPareBallonDefaut3);
		form.AddField("bAnglesDansPalissade",boolToInt(Global.bAnglesDansPalissade));
		form.AddField("hauteurPanierBasketGauche", Global.hauteurPanierBasketGauche); 
		form.AddField("hauteurPanierBasketDroite",Global.hauteurPanierBasketDroite);
		form.AddField("bPlatine",boolToInt(Global.bPlatine));
		form.AddField("bEntretoise", boolToInt(Global.bEntretoiseVisible));
		// sauvegardeProjet raises nbSave before calling this, so the new revision number is the
		// one posted.
		form.AddField("nbSave",Global.nbSave);
		StartCoroutine(PostData());
	}
	
	private void openGlobales(){ 	
		urlEnvoyee = url + "openGlobales.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		StartCoroutine(PostDataGlobales());
	}
	
	/// <summary>
	/// Posts six colour indices, one per material; PostDataCouleurs applies them back in this
	/// order.
	/// </summary>
	public void saveCouleurs(){
		urlEnvoyee = url + "saveCouleurs.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		form.AddField("raquette",scriptCouleurs.indiceCouleurRaquette);
		form.AddField("terrain",scriptCouleurs.indiceCouleurTerrain);
		form.AddField("poteaux",scriptCouleurs.indiceCouleurPoteaux);
		form.AddField("acier",scriptCouleurs.indiceCouleurGrilles);
		form.AddField("bois",scriptCouleurs.indiceCouleurBois);
		form.AddField("plastique",scriptCouleurs.indiceCouleurPlastique);
		StartCoroutine(PostData());
	}
	
	/// <summary>
	/// Public, with no caller in this class; its reply is applied by PostDataCouleurs.
	/// </summary>
	public void openCouleurs(){ 	
		urlEnvoyee = url + "openCouleurs.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		StartCoroutine(PostDataCouleurs());
	}
	
	/// <summary>
	/// Posts one JSON entry per customised grid in the scene.
	/// </summary>
	public void saveGrilles(){ 	
		urlEnvoyee = url + "saveGrilles.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		jGrilles.Clear();
		// FindObjectsOfType returns only active objects, so grids on inactive objects are not
		// saved.
		grille[] tabGrille = FindObjectsOfType(typeof(grille)) as grille[];
		foreach (grille grille in tabGrille){
			// Grids left at their defaults are skipped; the server only stores customised ones.
			if (grille.bPersonnalisee){
				JSONObject JGrille = new JSONObject(JSONObject.Type.ARRAY);
				jGrilles.Add(JGrille);
				int taille = grille.taille;
				// Level 2 and 3 grids send their parent's size instead of their own, so their
				// parent must carry a grille component.
				if (grille.niveau == 2 || grille.niveau == 3){
					taille = grille.transform.parent.GetComponent<grille>().taille;
				}
				JGrille.AddField("palissadeFronton",grille.palissadeFronton);
				JGrille.AddField("perso",grille.perso);
				JGrille.AddField("taille",taille); // -éventuellement bois : la taille
				JGrille.AddField("niveau",grille.niveau);
				JGrille.AddField("indice",grille.indice);
				JGrille.AddField("bPareFiletSet",boolToInt(grille.bPareFiletSet));
			}
		}
		if (jGrilles != null) {
			// Print(false) gives compact JSON; the log shows the exact string posted.
			string json = jGrilles.Print(false);
			Debug.Log(json);
			form.AddField("Grilles",json);  
			StartCoroutine(PostData());
		}
	}
	
	/// <summary>
	/// Public, with no caller in this class; PostDataGrilles stores the records for
	/// rafficherGrillesPerso.
	/// </summary>
	public void openGrilles(){ 	
		urlEnvoyee = url + "openGrilles.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		StartCoroutine(PostDataGrilles());
	}
	
	/// <summary>
	/// Same pattern as saveGrilles for customised poles, posted under "Poteaux".
	/// </summary>
	public void savePoteaux(){ 	
		urlEnvoyee = url + "savePoteaux.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		jPoteaux.Clear();
		poteau[] tabPoteau = FindObjectsOfType(typeof(poteau)) as poteau[];
		foreach (poteau poteau in tabPoteau){
			if (poteau.bPersonnalise){
				JSONObject JPoteau = new JSONObject(JSONObject.Type.ARRAY);
				jPoteaux.Add(JPoteau);
				JPoteau.AddField("palissadeFronton",poteau.palissadeFronton);
				JPoteau.AddField("bDouble",boolToInt(poteau.bDouble));
				JPoteau.AddField("taille",poteau.taille); // -éventuellement bois : la taille
				JPoteau.AddField("indice",poteau.indice);
				JPoteau.AddField("bPareBallon",poteau.bPareBallon);
			}
		}
		if (jPoteaux != null) {
			string json = jPoteaux.Print(false);
			form.AddField("Poteaux",json);
			StartCoroutine(PostData());
		}
	}
	
	/// <summary>
	/// Public, with no caller in this class; PostDataPoteaux stores the records for
	/// rafficherPoteauxPerso.
	/// </summary>
	public void openPoteaux(){
		urlEnvoyee = url + "openPoteaux.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		StartCoroutine(PostDataPoteaux());
	}
	
	public void saveAccessoires(){ // saveAccessoires()
		// jAccessoires is shared by the walkers and is cleared first, so each save sends only the current
		// accessories. When none are found, the empty list is sent, so the earlier ones are dropped.
		jAccessoires.Clear();
		// The walk order fixes the entry order: top fence, bottom fence, then the left and right
		// frontons.
		parcourirPalissade(palissadeHaut);
		parcourirPalissade(palissadeBas);
		parcourirFronton(frontonGauche);
		parcourirFronton(frontonDroite);
		
			urlEnvoyee = url + "saveAccessoires.php" ;	
			form = new WWWForm();
			form.AddField("id_projet",accueil.id_projet);

			string json = jAccessoires.Print(false);
			form.AddField("Acc",json);
			StartCoroutine(PostData());
	
	}
	
	/// <summary>
	/// Public, with no caller in this class; its reply starts the two timed rebuild steps.
	/// </summary>
	public void openAccessoires(){
		urlEnvoyee = url + "openAccessoires.php" ;	
		form = new WWWForm();
		form.AddField("id_projet",accueil.id_projet);
		StartCoroutine(PostDataAccessoires());
	}
	
	/// <summary>
	/// Starts reloading a saved project once its code has been accepted.
	/// </summary>
	void ouvertureProjet(){
		toggleBNouveau.isOn = false;
		// openProjet and openPiste are both in flight at once; only the piste reply moves the
		// chain on to openGlobales.
		openProjet();
		openPiste();
		
	}
	
	/// <summary>
	/// Saves every part of the project as a new revision and shows the save alert.
	/// </summary>
	public void sauvegardeProjet(){
		// Raised first, so saveGlobales posts the new number and the label shows it.
		Global.nbSave ++;
		Text textCode = GameObject.Find("CartoucheCodeProjet").GetComponent<Text>();
		// The pattern's "." matches any character. For example, "- Code K .rev2" splits to "- Code
		// K", and with nbSave now 3 the label becomes "- Code K .rev3".
		string[] tab = Regex.Split(textCode.text, " .rev");
		Debug.Log(tab[0]);
		textCode.text = tab[0] + " .rev" + Global.nbSave;
		// Six independent requests start in this frame; nothing here waits for them or orders
		// their replies.
		savePiste();
		saveGlobales();
		saveCouleurs();
		savePoteaux();
		saveGrilles();
		saveAccessoires();
		// The alert appears as soon as the requests start, before any reply arrives.
		afficheAlerte();
	}
	
	/// <summary>
	/// Global.saveAndQuit picks which alert is shown; both branches make the panel visible and
	/// clickable in the same way.
	/// </summary>
	void afficheAlerte(){
		if (!Global.saveAndQuit){
			PanneauAlertes.alpha = 1;
			PanneauAlertes.interactable = true;
			PanneauAlertes.blocksRaycasts = true;
			AlerteSave.SetActive(true);
		} else {
			PanneauAlertes.alpha = 1;
			PanneauAlertes.interactable = true;
			PanneauAlertes.blocksRaycasts = true;
			AlerteSaveEtQuit.SetActive(true);
		}
	}
	/// <summary>
	/// Walks the construction slots and adds one JSON entry per accessory to the shared jAccessoires.
	/// palissade is 0 for the top fence and 1 for the bottom one. Fronton entries use 2 and 3.
	/// </summary>
	private JSONObject parcourirPalissade(palissade pal){
		// An accessory fills several construction slots depending on its size, so after an entry
		// the index jumps past the slots it covers.
		for (int i=0;i<pal.tabAccessoiresConstruction.Length-1;i++){
			if (pal.tabAccessoiresConstruction[i] != null && pal.tabAccessoiresConstruction[i] != string.Empty && pal.tabAccessoiresConstruction[i].Contains("accessoire")){
				// 0 for palissadeHaut and 1 for palissadeBas, so the walker must be given one of
				// these two references.
				int laquelle = 0;
				if (pal == palissadeBas){
					laquelle = 1;
				}
				// The size comes from Global.tailleObjets, looked up by the accessory name and
				// parsed as text.
				int t = int.Parse(Global.tailleObjets[pal.tabAccessoiresConstruction[i]].ToString());
				switch (t){
					// Size 100 covers 4 slots: position i+1, and i+3 plus the loop's ++ moves to
					// i+4. Example: a find at i=4 saves position 5 and resumes at 8.
					case 100:
						JSONObject j1 = new JSONObject(JSONObject.Type.ARRAY);
						jAccessoires.Add(j1);
						j1.AddField("nom",pal.tabAccessoiresConstruction[i]);
						j1.AddField("position",i+1);
						j1.AddField("palissade",laquelle);
						i=i+3;
					break;
					// Size 200 covers 8 slots: a find at i=4 saves position 7, i becomes 11, and
					// the loop resumes at 12.
					case 200:
						JSONObject j2 = new JSONObject(JSONObject.Type.ARRAY);
						jAccessoires.Add(j2);
						j2.AddField("nom",pal.tabAccessoiresConstruction[i]);
						j2.AddField("position",i+3);
						j2.AddField("palissade",laquelle);
						i=i+7;
					break;
					// Size 300 covers 12 slots: position i+5, then the next slot checked is i+12.
					case 300:
						JSONObject j3 = new JSONObject(JSONObject.Type.ARRAY);
						jAccessoires.Add(j3);
						j3.AddField("nom",pal.tabAccessoiresConstruction[i]);
						j3.AddField("position",i+5);
						j3.AddField("palissade",laquelle);
						i=i+11;
					// Any other size adds no entry and does not skip slots.
					break;
				}
			}
		}
		// Each seating or standing slot holds one accessory, so the position is the slot index
		// itself, with no skipping.
		for (int i=0;i<pal.tabAccessoiresAssisDebout.Length;i++){
			if (pal.tabAccessoiresAssisDebout[i] != null && pal.tabAccessoiresAssisDebout[i] != string.Empty && pal.tabAccessoiresAssisDebout[i].Contains("accessoire")){
				int laquelle = 0;
				if (pal == palissadeBas){
					laquelle = 1;
				}
				int t = int.Parse(Global.tailleObjets[pal.tabAccessoiresAssisDebout[i]].ToString());
				JSONObject j1 = new JSONObject(JSONObject.Type.ARRAY);
				jAccessoires.Add(j1);
				j1.AddField("nom", pal.tabAccessoiresAssisDebout[i]);
				j1.AddField("position", i);
				j1.AddField("palissade",laquelle);
			}
		}
		return jAccessoires;
	}
	private JSONObject parcourirFronton(fronton pal){
		// Like the seating slots, each slot gives one entry at its own index, with fence value 2
		// or 3.
		for (int i=0;i<pal.tabAccessoiresVelo.Length;i++){
			if (pal.tabAccessoiresVelo[i] != null && pal.tabAccessoiresVelo[i] != string.Empty && pal.tabAccessoiresVelo[i].Contains("accessoire")){
				int laquelle = 2;
				if (pal == frontonDroite){
					laquelle = 3;
				}
				int t = int.Parse(Global.tailleObjets[pal.tabAccessoiresVelo[i]].ToString());
				JSONObject j1 = new JSONObject(JSONObject.Type.ARRAY);
				jAccessoires.Add(j1);
				j1.AddField("nom", pal.tabAccessoiresVelo[i]);
				j1.AddField("position", i);
				j1.AddField("palissade",laquelle);
			}
		}
		return jAccessoires;
	}
	/// <summary>
	/// Turns a flag into the 1 or 0 posted in forms.
	/// </summary>
	private int boolToInt(bool valeur){
		int laValeur = 0;
		if (valeur){
			laValeur = 1;
		}
		return laValeur;
	}
	
	/// <summary>
	/// Only "0" gives false; "1", an empty string or any other text gives true.
	/// </summary>
	private bool stringToBool(string valeur){
		bool laValeur = true;
		if (valeur == "0"){
			laValeur = false;
		}
		return laValeur;
	}
		
	/// <summary>
	/// Shared POST used by the save and code-resend requests; the reply is only written to the log.
	/// </summary>
	IEnumerator PostData() {
        // Here we are POSTing our form with our credentials
        // We get our result back in the text value of our instance of the WWW object. So we declare a "www" object here.
		
		byte[] rawData = form.data;
		// WWWForm supplies its own headers; a url-encoded Content-Type is added only when none is
		// present.
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}
				
		// Built before the yield, so it uses the current urlEnvoyee and form even if another call
		// changes them later.
		WWW www = new WWW(urlEnvoyee, rawData, headers);	
		// Resumes once the request has finished, whether it succeeded or failed.
		yield return www;
		Debug.Log(urlEnvoyee);
		Debug.Log(www.text);
		
	}
	
	/// <summary>
	/// Reads the reply to project creation and hands control back to the home screen.
	/// </summary>
	IEnumerator PostDataNouveau() {
        // Here we are POSTing our form with our credentials
        // We get our result back in the text value of our instance of the WWW object. So we declare a "www" object here.
		
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}
				
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(urlEnvoyee);
		Debug.Log(www.text);
		// Expected reply is "id///flag///code", and at least three parts are read. For example,
		// "42///false///K" gives id 42, validation on and code K.
		string[] received_data = Regex.Split(www.text, "///");
		bool bValider = true;
		// A second part equal to "true" makes validerInfos receive false; any other text gives
		// true.
		if (received_data[1] == "true"){
			bValider = false;
		}
		if (received_data[2] != null){
			codeProjet = received_data[2];
		}
		// int.Parse throws when the first part is not a number, and the coroutine stops before
		// majUI and validerInfos.
		accueil.id_projet = int.Parse(received_data[0]);
		// Shows the new code and the date before validerInfos runs.
		majUI(0);
		scriptAccueil.validerInfos(bValider);
	}
	
	/// <summary>
	/// Posts a project code. A reply other than "FAIL" to a request that did not fail is taken as the
	/// numeric project id. A new project goes straight to the app. An existing one starts the reload
	/// chain: openProjet and openPiste, then openGlobales from PostDataPiste, which finally opens the
	/// app.
	/// </summary>
	IEnumerator PostDataCode(bool bNouveau) {
        // Here we are POSTing our form with our credentials
        // We get our result back in the text value of our instance of the WWW object. So we declare a "www" object here.
		
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}
				
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(www.text + " , " + urlEnvoyee);
		if (www.error == null && www.text != "FAIL"){
			Debug.Log(www.text);
			// A reply that is neither "FAIL" nor a number makes int.Parse throw and ends the
			// coroutine.
			accueil.id_projet = int.Parse(www.text);
			majUI(0);
			
			if (bNouveau){
				scriptAccueil.ouvrirAppli();
			} else {
				ouvertureProjet();
			}
			
		} else {
			Debug.Log("ECHEC");
		}
	}
	
	/// <summary>
	/// Applies the saved track dimensions and always moves the reload chain on to openGlobales.
	/// </summary>
	IEnumerator PostDataPiste() {
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}

		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(www.text);
		if (www.text != "FAIL"){
			// Twelve fields, in the order savePiste posts them.
			string[] received_data = Regex.Split(www.text, "/-/");
			Debug.Log(received_data[8]);				
			piste.longueurPF = int.Parse(received_data[0]);
			piste.largeurPF = int.Parse(received_data[1]);
			piste.longueurTerrain = int.Parse(received_data[2]);
			piste.largeurTerrain = int.Parse(received_data[3]);
			piste.longueurPFMax = int.Parse(received_data[4]);
			piste.largeurPFMax = int.Parse(received_data[5]);
			piste.nbCouloirs = int.Parse(received_data[6]);
			// The previous lane count is set to the loaded one as well, so the loaded value is not
			// treated as a change from some earlier count.
			piste.nbCouloirsPrec = int.Parse(received_data[6]);
			piste.largeurCouloirs = int.Parse(received_data[7]);
			piste.securiteAutourPiste =  int.Parse(received_data[8]);
			piste.securiteInterieurPiste =  int.Parse(received_data[9]);
			piste.PFLibre = stringToBool(received_data[10]);
			piste.QuartOuDemi = stringToBool(received_data[11]);
				
			majUIPiste();
		} else {
			Debug.Log("ECHEC");
		}
		// Outside the if, so a "FAIL" here still goes on to load the global settings.
		openGlobales();
	}
	
	/// <summary>
	/// Copies the loaded track values into the UI fields found by name.
	/// </summary>
	void majUIPiste(){
		// Values are divided by 100 for display; for example, 4250 is shown as 42.5.
		GameObject.Find("inputlLongueurPF").GetComponent<InputField>().text = string.Empty + piste.longueurPF/100f; 
		GameObject.Find("inputlLargeurPF").GetComponent<InputField>().text = string.Empty + piste.largeurPF/100f; 
		GameObject.Find("inputlLongueurTerrain").GetComponent<InputField>().text = string.Empty + piste.longueurTerrain/100f; 
		GameObject.Find("inputlLargeurTerrain").GetComponent<InputField>().text = string.Empty + piste.largeurTerrain/100f;
		GameObject.Find("TogglePFFigee").GetComponent<Toggle>().isOn = piste.PFLibre;
		// Only switched on; a false value leaves that toggle as it was.
		if (piste.QuartOuDemi){
			GameObject.Find("Toggle14cercle").GetComponent<Toggle>().isOn = piste.QuartOuDemi;
		}
		
		// A lane count of 0 clears the athletics toggle and locks the lane input.
		if (piste.nbCouloirs > 0){
			GameObject.Find("TogglePisteAthlé").GetComponent<Toggle>().isOn = true;
			GameObject.Find("inputNbCouloirs").GetComponent<InputField>().text = string.Empty + piste.nbCouloirs;
		}else{
			GameObject.Find("TogglePisteAthlé").GetComponent<Toggle>().isOn = false;
			GameObject.Find("inputNbCouloirs").GetComponent<InputField>().interactable = false;
			GameObject.Find("inputNbCouloirs").GetComponent<InputField>().text = string.Empty + piste.nbCouloirs;
		}
		
		// Lane widths of 70, 80, 90 and 100 each have their own toggle; any other width selects
		// none.
		if (piste.largeurCouloirs == 70){
			GameObject.Find("Toggle70cm").GetComponent<Toggle>().isOn = true;
		} else if (piste.largeurCouloirs == 80){
			GameObject.Find("Toggle80cm").GetComponent<Toggle>().isOn = true;
		} else if (piste.largeurCouloirs == 90){
			GameObject.Find("Toggle90cm").GetComponent<Toggle>().isOn = true;
		} else if (piste.largeurCouloirs == 100){
			GameObject.Find("Toggle100cm").GetComponent<Toggle>().isOn = true;
		}
		GameObject.Find("inputSecuriteInt").GetComponent<InputField>().text = string.Empty + piste.securiteInterieurPiste/100f; 
		GameObject.Find("inputSecuriteExt").GetComponent<InputField>().text = string.Empty + piste.securiteAutourPiste/100f; 
	}
	
	/// <summary>
	/// Applies the saved city, postal code and phone, then refreshes the city label.
	/// </summary>
	IEnumerator PostDataProjet() {
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}

		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(www.text);
		if (www.text != "FAIL"){				
			string[] received_data = Regex.Split(www.text, "/-/");
			accueil.ville = received_data[0];
			accueil.CodePostal = int.Parse(received_data[1]);
			// A stored phone of 10 characters or more begins with a two-digit prefix. For example,
			// "3312345678" gives prefix "33" and number 12345678.
			if (received_data[2].Length >= 10){
				string tel = received_data[2];
				string indicatif = tel.Substring(0,2);
				string telep = tel.Substring(2);
				accueil.international = indicatif;
				accueil.telephone = int.Parse(telep);
			} else {
				// Shorter numbers are taken as having no prefix and get "33".
				accueil.international = "33";
				accueil.telephone = int.Parse(received_data[2]);
			}
			// Fills both city labels from the values just loaded.
			majUI(1);
		} else {
			Debug.Log("ECHEC");
		}
	}
	
	/// <summary>
	/// Applies the 34 global settings, appends the revision to the code label, refreshes the
	/// toggles and opens the app.
	/// </summary>
	IEnumerator PostDataGlobales() {
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}

		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(www.text);
		if (www.text != "FAIL"){
				
			// Indices 0 to 33 follow the order saveGlobales posts them in.
			string[] received_data = Regex.Split(www.text, "/-/");
			Global.bVolley = stringToBool(received_data[0]);
			Global.bButBresilienGauche = stringToBool(received_data[1]);
			Global.bButBresilienDroite = stringToBool(received_data[2]);
			Global.largeurButBresilienGauche = int.Parse(received_data[3]);
			Global.largeurButBresilienDroite = int.Parse(received_data[4]);
			Global.angleType = int.Parse(received_data[5]); 
			Global.bPareFilet = stringToBool(received_data[6]);
			Global.hauteurCadresDefaut0 = int.Parse(received_data[7]);
			Global.hauteurCadresDefaut1 = int.Parse(received_data[8]);
			Global.hauteurCadresDefaut2 = int.Parse(received_data[9]);
			Global.hauteurCadresDefaut3 = int.Parse(received_data[10]);
			Global.bPanierBasketLateralGauche = stringToBool(received_data[11]);
			Global.bPanierBasketLateralDroite = stringToBool(received_data[12]);
			Global.hauteurPanierBasketLateralGauche = int.Parse(received_data[13]);
			Global.hauteurPanierBasketLateralDroite = int.Parse(received_data[14]);
			Global.typeGrille = int.Parse(received_data[15]);
			Global.butGaucheRemplissageCoteGauche = int.Parse(received_data[16]);
			Global.butGaucheRemplissageCoteDroite = int.Parse(received_data[17]);
			Global.butDroiteRemplissageCoteGauche = int.Parse(received_data[18]);
			Global.butDroiteRemplissageCoteDroite = int.Parse(received_data[19]);
			Global.butGaucheRemplissageHaut = int.Parse(received_data[20]);
			Global.butGaucheRemplissageBas = int.Parse(received_data[21]);
			Global.butDroiteRemplissageHaut = int.Parse(received_data[22]);
			Global.butDroiteRemplissageBas = int.Parse(received_data[23]);
			Global.hauteurPareBallonDefaut0 = int.Parse(received_data[24]);
			Global.hauteurPareBallonDefaut1 = int.Parse(received_data[25]);
			Global.hauteurPareBallonDefaut2 = int.Parse(received_data[26]);
			Global.hauteurPareBallonDefaut3 = int.Parse(received_data[27]);
			Global.bAnglesDansPalissade = stringToBool(received_data[28]);
			Global.hauteurPanierBasketGauche = int.Parse(received_data[29]);
			// The basket flags are only set to true, for a height above 0; a height of 0 leaves
			// the earlier value.
			if (Global.hauteurPanierBasketGauche > 0){
				Global.bPanierBasketGauche = true;
			}
			Global.hauteurPanierBasketDroite = int.Parse(received_data[30]);
			if (Global.hauteurPanierBasketDroite > 0){
				Global.bPanierBasketDroite = true;
			}
			Global.bPlatine = stringToBool(received_data[31]);
			Global.bEntretoiseVisible = stringToBool(received_data[32]);
			Global.nbSave = int.Parse(received_data[33]);
			// code projet
			Text textCode = GameObject.Find("CartoucheCodeProjet").GetComponent<Text>();
			// Adds " .rev" and the number that sauvegardeProjet later splits off and replaces.
			textCode.text = textCode.text + " .rev"+ Global.nbSave;
			majUIGlobales();
			// Reached only on success, so a "FAIL" here leaves the app closed.
			scriptAccueil.ouvrirAppli();
		} else {
			Debug.Log("ECHEC");
		}
		
	}
	/// <summary>
	/// Selects the toggles that match the loaded globals; it only switches toggles on and never
	/// turns any off directly.
	/// </summary>
	void majUIGlobales(){
		// Entretoises is turned on when they are visible; Scellement is turned on when bPlatine is
		// false.
		if (Global.bEntretoiseVisible){
			GameObject.Find("ToggleEntretoises").GetComponent<Toggle>().isOn = true;
		}
		GameObject.Find("ToggleVolley").GetComponent<Toggle>().isOn = Global.bVolley;
		if (!Global.bPlatine){
			GameObject.Find("ToggleScellement").GetComponent<Toggle>().isOn = true;
		}
		if (Global.bButBresilienGauche){
			// A width of 100 selects toggle "1", 200 selects "2", and any other width selects
			// "11".
			if (Global.largeurButBresilienGauche == 100){
				GameObject.Find("TogglebbGauche1").GetComponent<Toggle>().isOn = true;
			} else if (Global.largeurButBresilienGauche == 200){
				GameObject.Find("TogglebbGauche2").GetComponent<Toggle>().isOn = true;
			} else {
				GameObject.Find("TogglebbGauche11").GetComponent<Toggle>().isOn = true;
			}
		} else {
			GameObject.Find("TogglebbGauche0").GetComponent<Toggle>().isOn = true;
		}
		
		if (Global.bButBresilienDroite){
			if (Global.largeurButBresilienDroite == 100){
				GameObject.Find("TogglebbDroite1").GetComponent<Toggle>().isOn = true;
			} else if (Global.largeurButBresilienDroite == 200){
				GameObject.Find("TogglebbDroite2").GetComponent<Toggle>().isOn = true;
			} else {
				GameObject.Find("TogglebbDroite11").GetComponent<Toggle>().isOn = true;
			}
		} else {
			GameObject.Find("TogglebbDroite0").GetComponent<Toggle>().isOn = true;
		}
		// 0 and 1 have their own toggles; any other angle type selects Toggle45.
		if (Global.angleType == 0){
			GameObject.Find("ToggleDroit").GetComponent<Toggle>().isOn = true;
		} else if (Global.angleType == 1){
			GameObject.Find("ToggleArrondi").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("Toggle45").GetComponent<Toggle>().isOn = true;
		}
		// The frame heights map 1 to "x0" and 2 to "x1", and any other value to "x2", for each of
		// the four sides.
		if (Global.hauteurCadresDefaut0 == 1){
			GameObject.Find("ToggleHauteurGrilles00").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut0 == 2){
			GameObject.Find("ToggleHauteurGrilles01").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles02").GetComponent<Toggle>().isOn = true;
		}
		if (Global.hauteurCadresDefaut1 == 1){
			GameObject.Find("ToggleHauteurGrilles10").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut1 == 2){
			GameObject.Find("ToggleHauteurGrilles11").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles12").GetComponent<Toggle>().isOn = true;
		}
		if (Global.hauteurCadresDefaut2 == 1){
			GameObject.Find("ToggleHauteurGrilles20").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut2 == 2){
			GameObject.Find("ToggleHauteurGrilles21").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles22").GetComponent<Toggle>().isOn = true;
		}
		if (Global.hauteurCadresDefaut3 == 1){
			GameObject.Find("ToggleHauteurGrilles30").GetComponent<Toggle>().isOn = true;
		} else if (Global.hauteurCadresDefaut3 == 2){
			GameObject.Find("ToggleHauteurGrilles31").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleHauteurGrilles32").GetComponent<Toggle>().isOn = true;
		}
		// panierbasketlateral
		if (Global.bPanierBasketLateralGauche){
			if ( Global.hauteurPanierBasketLateralGauche == 0 ){
				GameObject.Find("ToggleBasketGauche1").GetComponent<Toggle>().isOn = true;
			} else {
				GameObject.Find("ToggleBasketGauche2").GetComponent<Toggle>().isOn = true;
			}
		} else {
			GameObject.Find("ToggleBasketGauche0").GetComponent<Toggle>().isOn = true;
		}
		// anglepalissade
		GameObject.Find("ToggleAngleFronton").GetComponent<Toggle>().isOn = !Global.bAnglesDansPalissade;
		GameObject.Find("ToggleAnglePalissade").GetComponent<Toggle>().isOn = Global.bAnglesDansPalissade;
		// panierbasketlateral
		if (Global.bPanierBasketLateralDroite){
			if ( Global.hauteurPanierBasketLateralDroite == 0 ){
				GameObject.Find("ToggleBasketDroite1").GetComponent<Toggle>().isOn = true;
			} else {
				GameObject.Find("ToggleBasketDroite2").GetComponent<Toggle>().isOn = true;
			}
		} else {
			GameObject.Find("ToggleBasketDroite0").GetComponent<Toggle>().isOn = true;
		}
		// remplissage
		if (Global.typeGrille == 0){
			GameObject.Find("ToggleRemplissageDefautAcier").GetComponent<Toggle>().isOn = true;
		} else if (Global.typeGrille == 1){
			GameObject.Find("ToggleRemplissageDefautBois").GetComponent<Toggle>().isOn = true;
		} else if (Global.typeGrille == 2){
			GameObject.Find("ToggleRemplissageDefautPlastique").GetComponent<Toggle>().isOn = true;
		} else {
			GameObject.Find("ToggleRemplissageDefautInox").GetComponent<Toggle>().isOn = true;
		}
		// hauteurpare ballon
		switch (Global.hauteurPareBallonDefaut0){
			case 0 :
				GameObject.Find("ToggleHauteurPB00").GetComponent<Toggle>().isOn = true;
			break;
			case 2 :
				GameObject.Find("ToggleHauteurPB00B").GetComponent<Toggle>().isOn = true;
			break;
			case 3 :
				GameObject.Find("ToggleHauteurPB01").GetComponent<Toggle>().isOn = true;
			break;
			case 4 :
				GameObject.Find("ToggleHauteurPB02").GetComponent<Toggle>().isOn = true;
			break;
			case 5 :
				GameObject.Find("ToggleHauteurPB03").GetComponent<Toggle>().isOn = true;
			break;
			case 6 :
				GameObject.Find("ToggleHauteurPB04").GetComponent<Toggle>().isOn = true;
			break;
		}
		switch (Global.hauteurPareBallonDefaut1){
			case 0 :
				GameObject.Find("ToggleHauteurPB10").GetComponent<Toggle>().isOn = true;
			break;
			case 2 :
				GameObject.Find("ToggleHauteurPB10B").GetComponent<Toggle>().isOn = true;
			break;
			case 3 :
				GameObject.Find("ToggleHauteurPB11").GetComponent<Toggle>().isOn = true;
			break;
			case 4 :
				GameObject.Find("ToggleHauteurPB12").GetComponent<Toggle>().isOn = true;
			break;
			case 5 :
				GameObject.Find("ToggleHauteurPB13").GetComponent<Toggle>().isOn = true;
			break;
			case 6 :
				GameObject.Find("ToggleHauteurPB14").GetComponent<Toggle>().isOn = true;
			break;
		}
		switch (Global.hauteurPareBallonDefaut2){
			case 0 :
				GameObject.Find("ToggleHauteurPB20").GetComponent<Toggle>().isOn = true;
			break;
			case 2 :
				GameObject.Find("ToggleHauteurPB20B").GetComponent<Toggle>().isOn = true;
			break;
			case 3 :
				GameObject.Find("ToggleHauteurPB21").GetComponent<Toggle>().isOn = true;
			break;
			case 4 :
				GameObject.Find("ToggleHauteurPB22").GetComponent<Toggle>().isOn = true;
			break;
			case 5 :
				GameObject.Find("ToggleHauteurPB23").GetComponent<Toggle>().isOn = true;
			break;
			case 6 :
				GameObject.Find("ToggleHauteurPB24").GetComponent<Toggle>().isOn = true;
			break;
		}
		switch (Global.hauteurPareBallonDefaut3){
			case 0 :
				GameObject.Find("ToggleHauteurPB30").GetComponent<Toggle>().isOn = true;
			break;
			case 2 :
				GameObject.Find("ToggleHauteurPB30B").GetComponent<Toggle>().isOn = true;
			break;
			case 3 :
				GameObject.Find("ToggleHauteurPB31").GetComponent<Toggle>().isOn = true;
			break;
			case 4 :
				GameObject.Find("ToggleHauteurPB32").GetComponent<Toggle>().isOn = true;
			break;
			case 5 :
				GameObject.Find("ToggleHauteurPB33").GetComponent<Toggle>().isOn = true;
			break;
			case 6 :
				GameObject.Find("ToggleHauteurPB34").GetComponent<Toggle>().isOn = true;
			break;
		}
	}
	
	
	/// <summary>
	/// Reapplies the six colour indices by selecting each object number and then changing its
	/// colour.
	/// </summary>
	IEnumerator PostDataCouleurs() {
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}

		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		if (www.text != "FAIL"){
				
			// The fields keep saveCouleurs' order, so the first value goes to object 2 and the
			// second to object 1; an empty reply changes nothing.
			string[] received_data = Regex.Split(www.text, "/-/");
			if (www.text != string.Empty){
				scriptCouleurs.selectionnerObjet(2);
				scriptCouleurs.changeCouleur(int.Parse(received_data[0]));
				scriptCouleurs.selectionnerObjet(1);
				scriptCouleurs.changeCouleur(int.Parse(received_data[1]));
				scriptCouleurs.selectionnerObjet(3);
				scriptCouleurs.changeCouleur(int.Parse(received_data[2]));
				scriptCouleurs.selectionnerObjet(4);
				scriptCouleurs.changeCouleur(int.Parse(received_data[3]));
				scriptCouleurs.selectionnerObjet(5);
				scriptCouleurs.changeCouleur(int.Parse(received_data[4]));
				scriptCouleurs.selectionnerObjet(6);
				scriptCouleurs.changeCouleur(int.Parse(received_data[5]));
			}
				
		} else {
			Debug.Log("ECHEC");
		}
	}
	// PostDataGrilles()
	IEnumerator PostDataGrilles() {
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}

		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(www.text);
		if (www.text != "FAIL"){
				
			// Records end with "//--//", so the last split piece is the empty tail and is skipped.
			// For example, "1/-/2/-/3/-/4/-/5/-/6//--//" gives one record.
			string[] received_data = Regex.Split(www.text, "//--//");
			int i = 0;
			while (i<received_data.Length-1){
				string[] donnees_simples = Regex.Split(received_data[i], "/-/");
				int[] res = new int[6];
				res[0] = int.Parse(donnees_simples[0]);
				res[1] = int.Parse(donnees_simples[1]);
				res[2] = int.Parse(donnees_simples[2]);
				res[3] = int.Parse(donnees_simples[3]);
				res[4] = int.Parse(donnees_simples[4]);
				res[5] = int.Parse(donnees_simples[5]);
				// Appended without clearing, so loading twice leaves duplicate entries in
				// resultatGrilles.
				scriptAccueil.resultatGrilles.Add(res);
				i++;
			}
				
		} else {
			Debug.Log("ECHEC");
		}
	}
	// PostDataPoteaux
	IEnumerator PostDataPoteaux() {
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}

		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(www.text);
		if (www.text != "FAIL"){
				
			string[] received_data = Regex.Split(www.text, "//--//");
			int i = 0;
			while (i<received_data.Length-1){
				string[] donnees_simples = Regex.Split(received_data[i], "/-/");
				int[] res = new int[4];
				res[0] = int.Parse(donnees_simples[0]);
				res[1] = int.Parse(donnees_simples[1]);
				res[2] = int.Parse(donnees_simples[2]);
				res[3] = int.Parse(donnees_simples[3]);
				scriptAccueil.resultatPoteaux.Add(res);
				i++;
			}
		} else {
			Debug.Log("ECHEC");
		}
	}
	
	/// <summary>
	/// Records of three strings each (name, position, fence), added to resultatAccessoires. The one-second
	/// construction steps start even after a "FAIL".
	/// </summary>
	IEnumerator PostDataAccessoires() {
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}

		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		Debug.Log(www.text);
		if (www.text != "FAIL"){
				
			// Records are separated and ended by "//--//", and each has three "/-/" fields kept as
			// strings.
			string[] received_data = Regex.Split(www.text, "//--//");
			int i = 0;
			while (i<received_data.Length-1){
				string[] donnees_simples = Regex.Split(received_data[i], "/-/");
				string[] res = new string[3];
				res[0] = donnees_simples[0];
				res[1] = donnees_simples[1];
				res[2] = donnees_simples[2];
				scriptAccueil.resultatAccessoires.Add(res);
				i++;
			}
				
		} else {
			Debug.Log("ECHEC");
		}
		// Outside the if, so the timed rebuild steps run even after a "FAIL".
		StartCoroutine(attendreEtLancer());
	}
	
	/// <summary>
	/// After one second, raises bRechargeUI, moves the wait bar to 0.8 and rebuilds the fence
	/// accessories, then starts the second step.
	/// </summary>
	IEnumerator attendreEtLancer(){ // Attendre et lancer constructions
		yield return new WaitForSeconds(1);
		scrollWait.size = 0.8f;
		Global.bRechargeUI = true;
		scriptAccueil.rafficherAccessoiresPalissade();
		StartCoroutine(attendreEtLancerPerso());
	}
	
	/// <summary>
	/// One second later it lowers bRechargeUI, fills the wait bar, and rebuilds the custom grids
	/// and poles from resultatGrilles and resultatPoteaux.
	/// </summary>
	IEnumerator attendreEtLancerPerso(){ // Attendre et lancer CONSTRUCTION
		yield return new WaitForSeconds(1);
		scrollWait.size = 1f;
		Global.bRechargeUI = false;
		scriptAccueil.rafficherGrillesPerso();
		scriptAccueil.rafficherPoteauxPerso();
	}
	
	/// <summary>
	/// Updates header labels: 0 writes the code and then the date, 1 writes city and postal code,
	/// and 2 appends the date.
	/// </summary>
	public void majUI(int laquelle){
		if (laquelle == 0){
			// Replaces the whole label, which drops any revision suffix, and then majUI(2) adds "
			// du" and the date.
			GameObject.Find("CartoucheCodeProjet").GetComponent<Text>().text = "- Code " + codeProjet; 
			majUI(2);
		} else if (laquelle == 1){
			string texteAAfficher = string.Empty;
			// A null city gives just the postal code; otherwise the label reads city, then " - ",
			// then the postal code.
			if (accueil.ville != null){
				texteAAfficher = texteAAfficher + accueil.ville + " - ";
			}
			texteAAfficher = texteAAfficher + accueil.CodePostal;		
			GameObject.Find("CartoucheVilleCP").GetComponent<Text>().text = "- " + texteAAfficher;	
			GameObject.Find("HeaderCPVille").GetComponent<Text>().text = texteAAfficher;
		} else if (laquelle == 2){
			// Day, month and year in the dd/MM/yyyy pattern, taken from the local clock.
			string dadate = System.DateTime.Now.ToString("dd/MM/yyyy");
			Text textCode = GameObject.Find("CartoucheCodeProjet").GetComponent<Text>();
			textCode.text = textCode.text + " du " + dadate;
		}
	}
	
	/// <summary>
	/// Sends only when the address stored by majEmail is non-empty and contains "@", and an uploaded
	/// picture's URL is known. The posted address is read from inputScreenEmail. The wait panel stays
	/// up until the reply arrives.
	/// </summary>
	public void sendEmail(){
		if (email != string.Empty && email.Contains("@") && !string.IsNullOrEmpty(lastScreenshotURL)){
			urlEnvoyee = url + "sendEmail.php" ;	
			form = new WWWForm();
			form.AddField("email",inputScreenEmail.text);
			form.AddField("imgURL",lastScreenshotURL);
			form.AddField("Ville",accueil.ville);
			paneauMercidePatienter.SetActive(true);
			StartCoroutine(PostDataEmail());
		} else {
			panelMailERROR.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Posts the email request and shows the OK or error panel once the reply arrives.
	/// </summary>
	IEnumerator PostDataEmail() {
        // Here we are POSTing our form with our credentials
        // We get our result back in the text value of our instance of the WWW object. So we declare a "www" object here.
		
		byte[] rawData = form.data;
		Hashtable headers = form.headers;
		if(!headers.Contains("Content-Type")) {
			headers.Add("Content-Type", "application/x-www-form-urlencoded");
		}
				
		WWW www = new WWW(urlEnvoyee, rawData, headers);
		yield return www;
		// The wait panel is hidden before the result is checked, so it closes on success and on
		// failure.
		paneauMercidePatienter.SetActive(false);
		Debug.Log(urlEnvoyee);
		Debug.Log(www.text);
		// A failed request, or a reply with "ERROR", is not counted as sent.
		if (www.error != null || www.text.Contains("ERROR")){
			panelMailERROR.SetActive(true);
		} else {
			panelMailOK.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stores the address that sendEmail checks before it sends.
	/// </summary>
	public void majEmail(string emailInput){
		email = emailInput;
	}

}
