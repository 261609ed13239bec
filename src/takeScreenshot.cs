/*
 * Captures the main camera at a higher resolution than the screen, then writes the PNG to disk for
 * admins or uploads it and keeps the returned URL. TakeHiResShot sets the flag and starts
 * lancerScreen, which renders into a temporary RenderTexture after the frame ends. The result goes
 * to enregistreImage or uploadFichier, and both finish by calling scriptScreenshot.screen to
 * restore the view.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using UnityEngine.UI;

public class takeScreenshot : MonoBehaviour {
	
	private bool takeHiResShot = false;

    public screenshot scriptScreenshot;

    public CanvasGroup conteneurAlerte;
    public GameObject panneauWait;

	public int resWidth = 1920; 
	public int resHeight = 1200;


    public string screenShotURL = "https://upload.example/upload_file.php";
	
	void Start()
	{		
		// Replaces the inspector sizes with twice the screen size, so a 1280x720 window gives a
		// 2560x1440 capture.
		resWidth = Screen.width * 2;
		resHeight = Screen.height *2;
	}
	   
    public static string ScreenShotName(int width, int height) {
		string toto = string.Empty;


        // Only admins get a directory on the desktop, created if missing; otherwise the name has
        // no directory.
        if (Global.bAdmin)
        {
            string strPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "/ZalreVex-3D/";
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
            toto = strPath;
        }
        else
        {
            toto = string.Empty;
        }
        // The name joins the postal code, "-+", the international prefix and the phone number. The
        // day-month-year and the time as hours h minutes mn seconds s follow.
        return string.Format("{0}{1}-+{2}{3}--{4}--a--{5}h{6}mn{7}s.png",toto, accueil.CodePostal, accueil.international, accueil.telephone, DateTime.Now.ToString("dd-MM-yyyy"), DateTime.Now.ToString("HH"), DateTime.Now.ToString("mm"), DateTime.Now.ToString("ss"));
		
	}



    public void TakeHiResShot() {
        takeHiResShot = true;
        StartCoroutine(lancerScreen());
    }

    IEnumerator lancerScreen()
    {
        // Waiting for the end of the frame lets the changes made just before by
        // screenshot.takeScreenshot be applied first.
        yield return new WaitForEndOfFrame();
      
        if (takeHiResShot)
        {
            RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
            camera.targetTexture = rt;
            Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
            camera.Render();
            // ReadPixels copies from the active RenderTexture, so rt must be active here. The
            // target and active texture are cleared afterwards so the camera renders to the screen
            // again.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
            camera.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            byte[] bytes = screenShot.EncodeToPNG();
            Destroy(screenShot);
            string filename = ScreenShotName(resWidth, resHeight);

            
            if (Global.bAdmin)
            {
                enregistreImage(bytes, filename);
            }
            else
            {
                // While the upload runs, the alert container is shown and made to block input, and
                // the wait panel appears.
                conteneurAlerte.alpha = 1;
                conteneurAlerte.interactable = true;
                conteneurAlerte.blocksRaycasts = true;

                panneauWait.SetActive(true);
                StartCoroutine(uploadFichier(bytes, filename));

            }
  

            
            
        }
       
       
	}

    IEnumerator uploadFichier(byte[] bytes, string filename)
    {
        Debug.Log("ENVOI SCREENSHOT");
        WWWForm form = new WWWForm();

        form.AddField("action", "Upload Image");
        form.AddBinaryData("fileUpload", bytes, filename, "image/png");


        WWW wscreen = new WWW(screenShotURL, form);
        yield return wscreen;
        // The UI is restored whether or not the upload fails; only a success stores the returned
        // text as the last screenshot URL, and a failure clears it so no earlier picture stands in.
        if (wscreen.error != null)
        {
            print(wscreen.error);
            savePHP.lastScreenshotURL = string.Empty;
        }
        else
        {
            print("Finished Uploading Screenshot to" + wscreen.text);
			savePHP.lastScreenshotURL = wscreen.text;
        }
       
        Debug.Log(string.Format("Took screenshot to: {0}", filename));
        takeHiResShot = false;

        conteneurAlerte.alpha = 0;
        conteneurAlerte.interactable = false;
        conteneurAlerte.blocksRaycasts = false;

        panneauWait.SetActive(false);
        scriptScreenshot.screen();
    }

    private void enregistreImage(byte[] bytes, string filename)
    {
        if (Global.bAdmin)
        {
            System.IO.File.WriteAllBytes(filename, bytes);
            Debug.Log(string.Format("Took screenshot to-: {0}", filename));
            takeHiResShot = false;

            scriptScreenshot.screen();
        }
    }


	public void popUpImage(){
		Application.OpenURL(savePHP.lastScreenshotURL);
	}
}
