/*
 * Swaps the Image's override sprite between two frames of a sprite sheet. Start picks the sheet
 * from whether the object's name contains "2". ouvrirMenu shows frame 1 and fermerMenu shows frame
 * 0.
 */
using UnityEngine;

public class ChangeSpriteMenu : MonoBehaviour {

	private Sprite menu2;

	private Sprite[] sprites;

	void Start () {
        if (gameObject.name.Contains("2"))
        {
			sprites = Resources.LoadAll<Sprite>("UI/footer/footer-etape2-all-536x226");
        }
        else
        {
            sprites = Resources.LoadAll<Sprite>("UI/footer/footer-etape3-all-526x226");
        }
	}

	public void ouvrirMenu()
	{
		gameObject.GetComponent<UnityEngine.UI.Image>().overrideSprite = sprites[1];
	}

	public void fermerMenu()
	{
		gameObject.GetComponent<UnityEngine.UI.Image>().overrideSprite = sprites[0];
	}
}
