/*
 * Plays the forward or reverse menu animation depending on the flag, and lets the optional
 * CanvasGroup block raycasts only when the flag is true.
 */
using UnityEngine;

public class OpenCloseMenus : MonoBehaviour {

	private CanvasGroup canvasRaycast;

	void Start()
	{
		canvasRaycast = gameObject.GetComponent<CanvasGroup>();
	}

	public void lancerAnim( bool toto ) {
		
		if ( toto ) {
			animation.Play ("AnimMenusDeroulants");
		} else {
			animation.Play ("AnimMenusDeroulantsReverse");
		}

		if ( canvasRaycast != null ) {
			canvasRaycast.blocksRaycasts = toto;
		}
	}
}
