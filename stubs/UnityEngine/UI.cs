// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : les composants d'UI
// (UnityEngine.UI et CanvasGroup). Rien n'est dessiné : chacun garde son état (texte, couleur, case
// cochée, valeur…). Les événements liés dans l'inspecteur (onClick, onValueChanged…) n'existent pas ici :
// l'hôte appelle lui-même la méthode liée.
namespace UnityEngine {

	public class CanvasGroup : Component {

		[SerializeField] private float transparence = 1f;
		[SerializeField] private bool interactif = true;
		[SerializeField] private bool bloqueRayons = true;

		public float alpha {
			get { return transparence; }
			set { transparence = value; }
		}

		public bool interactable {
			get { return interactif; }
			set { interactif = value; }
		}

		public bool blocksRaycasts {
			get { return bloqueRayons; }
			set { bloqueRayons = value; }
		}
	}

	public class Canvas : Behaviour {
	}
}

namespace UnityEngine.UI {

	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour {

		[SerializeField] private Color couleur = Color.white;

		public Color color {
			get { return couleur; }
			set { couleur = value; }
		}
	}

	public class MaskableGraphic : Graphic {
	}

	public class Text : MaskableGraphic {

		[SerializeField] private string texte = string.Empty;

		public string text {
			get { return texte; }
			set { texte = value ?? string.Empty; }
		}
	}

	public class Image : MaskableGraphic {

		[SerializeField] private Sprite image;
		private Sprite imageRemplacement;

		public Sprite sprite {
			get { return image; }
			set { image = value; }
		}

		// Montrée à la place de sprite tant qu'elle n'est pas nulle.
		public Sprite overrideSprite {
			get { return imageRemplacement != null ? imageRemplacement : image; }
			set { imageRemplacement = value; }
		}
	}

	public class Selectable : UIBehaviour {

		[SerializeField] private bool interactif = true;

		public bool interactable {
			get { return interactif; }
			set { interactif = value; }
		}

		// Donne le focus au contrôle.
		public virtual void Select() {
			EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}

	public class Button : Selectable {
	}

	public class Toggle : Selectable {

		[SerializeField] private bool coche = false;
		public ToggleGroup group;

		// Cochée, elle décoche les autres cases de son groupe (si elle est active), comme dans Unity.
		public bool isOn {
			get { return coche; }
			set {
				coche = value;
				if (value && group != null && enabled && gameObject.activeInHierarchy) {
					group.NotifyToggleOn(this);
				}
			}
		}
	}

	// Groupe de cases dont une seule est cochée : les cases actives qui le désignent (Toggle.group).
	public class ToggleGroup : UIBehaviour {

		public void NotifyToggleOn(Toggle toggle) {
			foreach (Toggle t in FindObjectsOfType(typeof(Toggle))) {
				if (t.group == this && t != toggle) {
					t.isOn = false;
				}
			}
		}
	}

	public class Slider : Selectable {

		[SerializeField] private float valeur = 0f;
		public float minValue = 0f;
		public float maxValue = 1f;

		// Gardée entre minValue et maxValue, comme dans Unity.
		public float value {
			get { return valeur; }
			set { valeur = value < minValue ? minValue : (value > maxValue ? maxValue : value); }
		}
	}

	public class Scrollbar : Selectable {

		[SerializeField] private float taille = 0.2f;

		public float size {
			get { return taille; }
			set { taille = value; }
		}
	}

	public class InputField : Selectable {

		[SerializeField] private string texte = string.Empty;

		public string text {
			get { return texte; }
			set { texte = value ?? string.Empty; }
		}
	}
}
