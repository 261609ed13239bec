// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : les composants du
// moteur que les scripts utilisent (rendu, maillage, collider, caméra, animation) et les matériaux.
// Rien n'est dessiné : ces composants gardent leur état, la caméra remplit sa cible de sa couleur de
// fond.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Material : Object {

		private Color couleur = Color.white;
		private Texture texture;
		private Dictionary<string, Vector2> echelles = new Dictionary<string, Vector2>();

		internal Material(string nomMateriau) {
			nom = nomMateriau;
		}

		public Material(Material source) {
			nom = source.nom;
			couleur = source.couleur;
			texture = source.texture;
			echelles = new Dictionary<string, Vector2>(source.echelles);
		}

		public Color color {
			get { return couleur; }
			set { couleur = value; }
		}

		public Texture mainTexture {
			get { return texture; }
			set { texture = value; }
		}

		public void SetTextureScale(string propertyName, Vector2 scale) {
			echelles[propertyName] = scale;
		}

	}

	public class Mesh : Object {
		public Mesh() {
		}
	}

	public class Renderer : Component {

		[SerializeField] private bool actif = true;
		[SerializeField] private Material[] materiaux = new Material[0];	// Les matériaux partagés.
		private List<Material> copies = new List<Material>();	// Les matériaux propres à ce renderer.

		public bool enabled {
			get { return actif; }
			set { actif = value; }
		}

		public Material sharedMaterial {
			get { return materiaux.Length > 0 ? materiaux[0] : null; }
			set {
				materiaux = materiaux.Length > 0 ? (Material[])materiaux.Clone() : new Material[1];
				materiaux[0] = value;
			}
		}

		// Une copie du tableau, comme dans Unity : le modifier ne change pas le renderer.
		public Material[] sharedMaterials {
			get { return (Material[])materiaux.Clone(); }
			set { materiaux = (Material[])value.Clone(); }
		}

		// Comme Unity : le premier accès remplace le matériau partagé par une copie propre au renderer.
		public Material material {
			get {
				if (materiaux.Length == 0) {
					return null;
				}
				materiaux[0] = copiePropre(materiaux[0]);
				return materiaux[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials {
			get {
				for (int i = 0; i < materiaux.Length; i++) {
					materiaux[i] = copiePropre(materiaux[i]);
				}
				return (Material[])materiaux.Clone();
			}
			set { sharedMaterials = value; }
		}

		private Material copiePropre(Material m) {
			if (m == null || copies.Contains(m)) {
				return m;
			}
			Material copie = new Material(m);
			copie.name = m.name + " (Instance)";
			copies.Add(copie);
			return copie;
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class MeshFilter : Component {

		[SerializeField] private Mesh maillage;

		public Mesh mesh {
			get { return maillage; }
			set { maillage = value; }
		}

	}

	public class Collider : Component {

		[SerializeField] private bool actif = true;

		public bool enabled {
			get { return actif; }
			set { actif = value; }
		}
	}

	public class BoxCollider : Collider {

		[SerializeField] private Vector3 taille = Vector3.one;
		[SerializeField] private Vector3 centre = Vector3.zero;

		public Vector3 size {
			get { return taille; }
			set { taille = value; }
		}

		public Vector3 center {
			get { return centre; }
			set { centre = value; }
		}
	}

	public class Camera : Behaviour {

		public Color backgroundColor = new Color(49f / 255f, 77f / 255f, 121f / 255f, 5f / 255f);
		public float fieldOfView = 60f;
		public int cullingMask = -1;
		public float depth = 0f;
		public RenderTexture targetTexture;

		// La première caméra active (objet actif, composant activé) de l'objet étiqueté « MainCamera ».
		public static Camera main {
			get {
				foreach (GameObject go in Hote.objetsScene) {
					if (!go.detruit && go.tag == "MainCamera" && go.activeInHierarchy) {
						foreach (Camera cam in go.GetComponents<Camera>()) {
							if (cam.enabled) {
								return cam;
							}
						}
					}
				}
				return null;
			}
		}

		// Rien n'est dessiné : la cible est remplie de la couleur de fond.
		public void Render() {
			if (targetTexture != null) {
				targetTexture.Remplir(backgroundColor);
			}
		}

		// Le rayon part de la caméra, droit devant elle (l'objet touché est celui que l'hôte désigne).
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position, transform.forward);
		}
	}

	public class AnimationState {
		public string name;
		public float time = 0f;
		public float speed = 1f;
		public float length = 1f;	// Les clips n'ont pas de contenu ici : une seconde chacun.
		public bool enabled = false;	// Vrai pendant la lecture.
	}

	public class Animation : Behaviour {

		[SerializeField] private string[] clips = new string[0];	// Noms des clips (donnés par le modèle : clips=[AnimPiste]).
		private Dictionary<string, AnimationState> etats;

		private Dictionary<string, AnimationState> lesEtats() {
			if (etats == null) {
				etats = new Dictionary<string, AnimationState>();
				foreach (string clip in clips) {
					etats[clip] = new AnimationState { name = clip };
				}
			}
			return etats;
		}

		public AnimationState this[string name] {
			get {
				AnimationState etat;
				return lesEtats().TryGetValue(name, out etat) ? etat : null;
			}
		}

		// Joue le clip depuis son temps actuel et arrête les autres.
		public bool Play(string animation) {
			AnimationState etat = this[animation];
			if (etat == null) {
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState autre in lesEtats().Values) {
				autre.enabled = false;
			}
			etat.enabled = true;
			return true;
		}

		public bool isPlaying {
			get {
				foreach (AnimationState etat in lesEtats().Values) {
					if (etat.enabled) {
						return true;
					}
				}
				return false;
			}
		}

		// Une image : le temps des clips joués avance ; un clip arrivé au bout s'arrête et revient à 0.
		internal void Avancer(float dt) {
			foreach (AnimationState etat in lesEtats().Values) {
				if (!etat.enabled) {
					continue;
				}
				etat.time += etat.speed * dt;
				if ((etat.speed > 0f && etat.time >= etat.length) || (etat.speed < 0f && etat.time <= 0f)) {
					etat.enabled = false;
					etat.time = 0f;
				}
			}
		}
	}
}
