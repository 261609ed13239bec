/*
 * Keeps the colour materials of the court, its frame and its joinery in step with a colour-picker
 * panel. Start gives every material a default palette entry. selectionnerObjet records which part
 * is being edited and refills the panel's toggles with that part's palette. changeCouleur then
 * applies the picked index to that part's material and stores it per part. Both routes end in
 * majRappelCouleur, which shows the current swatch and its name, and the stored per-part indices
 * let a reopened part show its earlier choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class majUIcouleurs : MonoBehaviour {

    public GameObject panneauToggleCouleurs;
	/// <summary>
	/// Part being edited, read by changeCouleur, with the values named in the switch comments: 1
	/// Terrain, 2 Raquette, 3 poteaux, 4 grilles, 5 plastic menuiserie, 6 wood menuiserie.
	/// </summary>
	public int objetSelec = 1;

	//ossature
    public Material matPoteaux;
    public Material matEntretoises;
	public Material matGrilles;

	// court
	public Material materiauPiste;
	public int indiceCouleurPiste = 0;
	
	public Material materiauTerrain;
	public int indiceCouleurTerrain = 0;
	
	public Material materiauRaquette;
	public int indiceCouleurRaquette = 0;

	// PF + menuiseries
    public Material materiauPF;
    public int indiceCouleurPF = 0;
	
	public Material materiauBois;
	public int indiceCouleurBois = 0;
	
	public Material materiauPlastique;
	public int indiceCouleurPlastique = 0;

	// toutes couleurs poto/entroizes
	private int nbCouleursMax = 12;
	/// <summary>
	/// Starts at 9 to match the Global.tabCouleur[9] that Start applies, so the reminder is right
	/// before any pick.
	/// </summary>
	public int indiceCouleurPoteaux = 9;
	public int indiceCouleurGrilles = 9;



	public GameObject imageRappelCouleur;

	public fronton frontonGauche;

	public Text UITextCouleurchoisie;

	
	void Start () {
		materiauBois.color = Global.couleursBois[0];
		materiauPlastique.color = Global.couleursPlastique[0];
		materiauPF.color = Global.couleursPF[0];
		matGrilles.color = Global.tabCouleur[9];
        matPoteaux.color = Global.tabCouleur[9];

		Color couleur = Global.tabCouleur[9];
        // The cross-braces share the posts' colour but get alpha 0 when Global.bEntretoiseVisible
        // is false, so their visibility is carried by the material's alpha.
        if (Global.bEntretoiseVisible == false)
            couleur.a = 0;
        matEntretoises.color = couleur;

		materiauTerrain.color = Global.couleursTerrain[0];
		materiauPiste.color = Global.couleursPiste[0];
		materiauRaquette.color = Global.couleursRaquette[0];


	}

	public void majCouleurs() {
	}

	public void selectionnerObjet(int indiceObjet){
		objetSelec = indiceObjet;
		// The position of a toggle in this array is the palette index whose colour is painted on
		// it.
		Toggle[] listeToggle = panneauToggleCouleurs.transform.GetComponentsInChildren<Toggle>();
		int indice = 0;
		switch(indiceObjet)
		{

		case 2://Raquette
			
			// Every toggle is first hidden and locked, then re-shown while indice is below the
			// palette length. With 5 colours and 12 toggles, toggles 0-4 get swatches on child 1's
			// Image and toggles 5-11 stay invisible and non-interactive.
			foreach(Toggle to in listeToggle){
				to.GetComponent<CanvasGroup>().alpha = 0; to.interactable = false;
				if(indice < Global.couleursRaquette.Length){
					to.GetComponent<CanvasGroup>().alpha = 1f; 	to.interactable=true;
					to.transform.GetChild(1).GetComponent<Image>().color = Global.couleursRaquette[indice];
					indice ++;
				}
			}
			majRappelCouleur(Global.couleursRaquette[indiceCouleurRaquette], Global.sCouleursRaquette[indiceCouleurRaquette]);
			break;
			
		case 1://Terrain
			
			foreach(Toggle to in listeToggle){
				to.GetComponent<CanvasGroup>().alpha = 0; to.interactable = false;
				if(indice < Global.couleursTerrain.Length){
					to.GetComponent<CanvasGroup>().alpha = 1f; 	to.interactable=true;
					to.transform.GetChild(1).GetComponent<Image>().color = Global.couleursTerrain[indice];
					indice ++;
				}
			}
			majRappelCouleur(Global.couleursTerrain[indiceCouleurTerrain], Global.sCouleursTerrain[indiceCouleurTerrain]);
			break;

		case 3://poteaux
		case 4://grilles
	
			foreach(Toggle to in listeToggle){
				to.GetComponent<CanvasGroup>().alpha = 0; to.interactable = false;
				if(indice < nbCouleursMax){
					to.GetComponent<CanvasGroup>().alpha = 1f; 	to.interactable=true;
					to.transform.GetChild(1).GetComponent<Image>().color = Global.tabCouleur[indice];
					indice ++;
				}
			}
            if (indiceObjet == 3)
            {
                majRappelCouleur(Global.tabCouleur[indiceCouleurPoteaux], Global.tabNomCouleur[indiceCouleurPoteaux]);
            }
            else
            {
                majRappelCouleur(Global.tabCouleur[indiceCouleurGrilles], Global.tabNomCouleur[indiceCouleurGrilles]);
            }

			break;
		
		case 5://menuiserie
			
			foreach(Toggle to in listeToggle){
				to.GetComponent<CanvasGroup>().alpha = 0; to.interactable = false;
				if(indice < Global.couleursPlastique.Length){
					to.GetComponent<CanvasGroup>().alpha = 1f; 	to.interactable=true;
					// Swatches use the icon palette rather than the material palette, as does the
					// reminder below.
					to.transform.GetChild(1).GetComponent<Image>().color = Global.couleursPlastiqueIcones[indice];
					indice ++;
				}
			}
			majRappelCouleur(Global.couleursPlastiqueIcones[indiceCouleurPlastique], Global.sCouleursPlastique[indiceCouleurPlastique]);
			break;
			
		case 6://menuiserie bois 
			
			foreach(Toggle to in listeToggle){
				to.GetComponent<CanvasGroup>().alpha = 0; to.interactable = false;
				if(indice < Global.couleursBois.Length){
					to.GetComponent<CanvasGroup>().alpha = 1f; 	to.interactable=true;
					to.transform.GetChild(1).GetComponent<Image>().color = Global.couleursBoisIcones[indice];
					indice ++;
				}
			}
			majRappelCouleur(Global.couleursBoisIcones[indiceCouleurBois], Global.sCouleursBois[indiceCouleurBois]);
			break;

			// Any other value falls back to the Terrain palette and reminder, while objetSelec
			// keeps the unknown value.
			default:
			
			foreach(Toggle to in listeToggle){
				to.GetComponent<CanvasGroup>().alpha = 0; to.interactable = false;
				if(indice < Global.couleursTerrain.Length){
					to.GetComponent<CanvasGroup>().alpha = 1f; 	to.interactable=true;
					to.transform.GetChild(1).GetComponent<Image>().color = Global.couleursTerrain[indice];
					indice ++;
				}
			}
			majRappelCouleur(Global.couleursTerrain[indiceCouleurTerrain], Global.sCouleursTerrain[indiceCouleurTerrain]);	
			break;
		}
	}


	/// <summary>
	/// indiceCouleur must be a valid index into the palette of the part held in objetSelec. For a
	/// value outside 1-6, no material changes and the reminder shows Global.couleursRaquette[0]
	/// with an empty name.
	/// </summary>
	public void changeCouleur(int indiceCouleur){

		Color couleurChoisie = Global.couleursRaquette[0];
		string nomCouleur = string.Empty;
	
		switch(objetSelec)
		{
		
		case 2://Raquette
			couleurChoisie = Global.couleursRaquette[indiceCouleur];
			nomCouleur = Global.sCouleursRaquette[indiceCouleur];
			indiceCouleurRaquette=indiceCouleur;
			materiauRaquette.color = couleurChoisie;
			// The court lines are refreshed through frontonGauche after either court colour
			// changes.
			frontonGauche.majLignesTerrain();
			break;
			
		case 1://Terrain
			couleurChoisie = Global.couleursTerrain[indiceCouleur];
			nomCouleur = Global.sCouleursTerrain[indiceCouleur];
			indiceCouleurTerrain = indiceCouleur;
			materiauTerrain.color = couleurChoisie;
			frontonGauche.majLignesTerrain();
			break;

		case 3://poteau
			couleurChoisie = Global.tabCouleur[indiceCouleur];
			nomCouleur = Global.tabNomCouleur[indiceCouleur];
			indiceCouleurPoteaux = indiceCouleur;
			matPoteaux.color = couleurChoisie;
            Color couleur = couleurChoisie;
            // Keeps the cross-braces in step with the posts, using the same alpha rule as Start.
            if (Global.bEntretoiseVisible == false)
                couleur.a = 0;
            matEntretoises.color = couleur;
			break;
	
		case 4://grille
			couleurChoisie = Global.tabCouleur[indiceCouleur];
			nomCouleur = Global.tabNomCouleur[indiceCouleur];
			indiceCouleurGrilles = indiceCouleur;
            // When Global.typeGrille is 3, the index is still stored but the grille material keeps
            // its colour.
            if (Global.typeGrille != 3)
            {
                matGrilles.color = couleurChoisie;
            }

			break;
		
		case 5://menuiserie
			couleurChoisie = Global.couleursPlastique[indiceCouleur];
			nomCouleur = Global.sCouleursPlastique[indiceCouleur];
			indiceCouleurPlastique=indiceCouleur;
			materiauPlastique.color = couleurChoisie;
			//icone
			couleurChoisie = Global.couleursPlastiqueIcones[indiceCouleur];
			break;
			
		case 6://menuiserie bois 
			couleurChoisie = Global.couleursBois[indiceCouleur];
			nomCouleur = Global.sCouleursBois[indiceCouleur];
			indiceCouleurBois=indiceCouleur;
			materiauBois.color = couleurChoisie;
			couleurChoisie = Global.couleursBoisIcones[indiceCouleur];
			break;
			
		}
		
		majRappelCouleur(couleurChoisie, nomCouleur);
	}
	

	/// <summary>
	/// Child 2 of imageRappelCouleur holds the swatch Image, and the name goes to
	/// UITextCouleurchoisie.
	/// </summary>
	public void majRappelCouleur(Color couleurChoisie, string texteCouleurChoisie){
		imageRappelCouleur.transform.GetChild(2).GetComponent<Image>().color = couleurChoisie;
		UITextCouleurchoisie.text = texteCouleurChoisie;
	}
}
