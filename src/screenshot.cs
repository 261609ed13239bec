/*
 * Switches the scene between capture mode and normal view. takeScreenshot hides the header, footer
 * and panels, whitens the camera background, shows the cartouche and asks the takeScreenshot
 * component on the main camera for a capture. screen undoes all of that once the capture is saved
 * or sent.
 */
using UnityEngine;
using UnityEngine.UI;

public class screenshot : MonoBehaviour {
	public CaptureAndSave gestionScreenshot;
	public GameObject canvaHeader;
	public GameObject canvaFooter;
	public GameObject canvaPanneaux;
    public CanvasGroup canvaCartouche;
	public CanvasGroup PanneauAlertes;
	public GameObject AlerteScreen;
    public GameObject AlerteScreenWebPlayer;
    public InputField inputEmail;

    public GameObject boutonFull;
    public GameObject boutonScreen;

    public Global scriptGlobal;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void takeScreenshot()
    {
		canvaHeader.SetActive(false);
		canvaFooter.SetActive(false);
		canvaPanneaux.SetActive(false);
		Camera.main.backgroundColor = new Color(1,1,1);

        canvaCartouche.alpha = 1;
        Camera.main.GetComponent<takeScreenshot>().TakeHiResShot();
    }

	public void screen(){

		canvaHeader.SetActive(true);
		canvaFooter.SetActive(true);
		canvaPanneaux.SetActive(true);
        canvaCartouche.alpha = 0;
		PanneauAlertes.alpha = 1;
		PanneauAlertes.interactable = true;
		PanneauAlertes.blocksRaycasts = true;
		Camera.main.backgroundColor = new Color(115f/255f, 175f/255f, 213f/255f);
        // Admins get AlerteScreen, while others get the web-player alert with the email field
        // focused.
        if (Global.bAdmin)
        {
            AlerteScreen.SetActive(true);
        }
        else
        {
            AlerteScreenWebPlayer.SetActive(true);
            inputEmail.Select();
        }
	}


}
