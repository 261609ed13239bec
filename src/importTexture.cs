/*
 * Lets an admin pick an image file and show it as a background Image, with sliders for camera
 * height and field of view; non-admins get an alert panel instead. openBrowser acts as a toggle on
 * bDejaAppliquee. The first press turns off the orbit camera and accessory erasing and opens the
 * file window, whose callback turns the camera back on and loads the file in a coroutine. A press
 * after an image is applied clears it and resets the camera. FileWindowClosed, registered in
 * Start, also resets the camera and the sliders when the window closes.
 */
using UnityEngine;

using System.Collections;
using System.IO;

public class importTexture : MonoBehaviour {

    private Texture2D matexture;

    public UnityEngine.UI.Image monImageFond;

    public Sprite pixelBleu;

    public GameObject texteImporter;
    public GameObject texteEffacer;

    public UltimateOrbitCamera cameraMain;

    public GameObject cibleCamera;

    public UnityEngine.UI.Slider sliderHauteur;
    public UnityEngine.UI.Slider sliderFocale;

    public EMOpenCloseMotion  panneauSliders;

    private bool bDejaAppliquee = false;

    private string message = string.Empty;
    private float alpha = 1.0f;

    private Sprite monSprite;

    public Global scriptglobal;
    private bool bActuAccessoireEffacable;

    public CanvasGroup canvaAlertes;
    public GameObject panneauAlerte;

    private char pathChar = '/';

    void Start () {

        if ( Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor ) {
            pathChar = '\\';
        }

        // The close callback is registered only for admins, which matches openBrowser opening the
        // window only for them.
        if ( Global.bAdmin ) {
            UniFileBrowser.use.SendWindowCloseMessage( FileWindowClosed );
        }

    }

    /// <summary>
    /// Besides restoring the erasing flag, this resets the field of view to 45 and the height to 0,
    /// and clears Global.bBloquerCamera.
    /// </summary>
    void FileWindowClosed() {

        MonoBehaviour.print("File browser window was closed");

        cameraMain.enabled = true;

        // L'effacement des accessoires, coupé à l'ouverture, revient aussi sans fichier choisi.
        scriptglobal.switchBAccessoiresEffacables( bActuAccessoireEffacable );
        bActuAccessoireEffacable = false;

        bDejaAppliquee = false;

        Camera.main.fieldOfView = 45;
        sliderHauteur.value = 0;
        sliderFocale.value = 45;

        changeHauteurCamera( 0 );

        bloquerCamera( false );
    }

    void Update () {
    
    }

    public void openBrowser() {

        if ( Global.bAdmin ) {
            // The Image is disabled before either branch and only LoadJPGPNG turns it back on, so
            // after clearing it stays hidden with pixelBleu as its sprite.
            monImageFond.enabled = false;
            
               // False means no image is applied yet, so this press browses. True means this press
               // clears the image.
               if ( !bDejaAppliquee ) {

                // Accessory erasing is off while browsing, and the saved value is restored in
                // LoadJPGPNG, or in FileWindowClosed when no file is chosen.
                bActuAccessoireEffacable = Global.bAccessoiresEffacables;
                scriptglobal.switchBAccessoiresEffacables( false );

                cameraMain.enabled = false;

                UniFileBrowser.use.OpenFileWindow (LoadJPGPNG0);
            } else {
                monSprite = pixelBleu;
                appliqueImageFond ();

                panneauSliders.Close();
                texteImporter.SetActive( true );
                texteEffacer.SetActive( false );

                bDejaAppliquee = false;

                Camera.main.fieldOfView = 45;
                sliderHauteur.value = 0;
                sliderFocale.value = 45;

                changeHauteurCamera( 0 );
            }
        } else {
            // Non-admins see the alert canvas, made visible and clickable.
            canvaAlertes.interactable = true;
            canvaAlertes.blocksRaycasts = true;

            canvaAlertes.alpha = 1;
            panneauAlerte.SetActive(true);
        }
    }

    /// <summary>
    /// The file window's callback turns the camera back on at once, before the coroutine waits for
    /// the load.
    /// </summary>
    public void LoadJPGPNG0( string filePath ) {

        cameraMain.enabled = true;

        StartCoroutine( LoadJPGPNG( filePath ) );
    }

    IEnumerator LoadJPGPNG( string filePath ) {

        scriptglobal.switchBAccessoiresEffacables( bActuAccessoireEffacable );
        bActuAccessoireEffacable = false;

        // A missing file changes nothing beyond the erasing flag restored above.
        if ( File.Exists ( filePath ) ) {

            bDejaAppliquee = true;
            
                monImageFond.enabled = true;
                WWW wwwImage = new WWW( "file:///" + filePath );

                yield return wwwImage;

                if ( wwwImage.texture != null ) {

                matexture = wwwImage.texture;

                // The sprite covers the whole texture with a centred pivot at 128 pixels per unit,
                // so a 1024×512 image spans 8×4 units.
                monSprite = Sprite.Create( matexture, new Rect( 0.0f, 0.0f, matexture.width, matexture.height ), new Vector2( 0.5f, 0.5f ), 128.0f );

                texteImporter.SetActive( false );
                texteEffacer.SetActive( true );
               
                panneauSliders.Open();

                appliqueImageFond ();
            }
        }
    }


    void appliqueImageFond() {

        monImageFond.sprite = monSprite;
    
    }

    public void changeHauteurCamera( float valeur ) {

        // The camera drops by as much as the target rises to valeur: camera y 10 and target 0 with
        // valeur 2 give camera 8 and target 2; valeur 0 then gives camera 10 and target 0 again.
        Vector3 posCible = cibleCamera.transform.position;
        Vector3 posCamera = cameraMain.transform.position;

        float ht = posCamera.y - ( valeur - posCible.y );
      
        cameraMain.transform.position = new Vector3( posCamera.x, ht, posCamera.z );
        cibleCamera.transform.position = new Vector3( posCible.x, valeur, posCible.z );
    }

    public void bloquerCamera( bool bBloquer ) {

        Debug.Log("BLOQUER CAMERA " + bBloquer);

        // This only sets Global.bBloquerCamera and changes nothing else.
        Global.bBloquerCamera = bBloquer;
	}
}
