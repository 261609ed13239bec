// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : Hote, ce que le moteur
// offre au programme hôte (example/) qui joue le rôle de Unity : chargement du niveau par son
// constructeur de scène, boucle des images, entrées (touches, souris, objet sous le pointeur),
// lecture des modèles texte (LireModele) et liste des objets de la scène.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Hote {

		// Réglé par l'hôte : construit le niveau n (seul le 0 existe).
		public static Action<int> ConstruireScene;

		// Mis à vrai par Application.Quit.
		public static bool Quitte = false;

		// Durée d'une image, en secondes (Time.deltaTime).
		public static float Pas = 0.02f;

		// Entrées données par l'hôte : Input.mousePosition, le collider sous le pointeur (celui que
		// Physics.Raycast rend et qui reçoit les OnMouse…) et le pointeur sur l'UI (EventSystem).
		public static Vector3 PositionSouris = Vector3.zero;
		public static Collider ColliderSousPointeur = null;
		public static bool PointeurSurUI = false;

		// Exceptions levées par les scripts dans les messages et les coroutines : écrites dans le journal
		// comme Unity le fait (le jeu continue) et gardées ici pour l'hôte et les tests.
		public static List<Exception> Exceptions = new List<Exception>();

		private static string dossierResources;

		// Chemin absolu du dossier Resources/ (par défaut : le dossier Resources à côté de configurateur.sln,
		// cherché en remontant depuis le dossier du programme puis depuis le dossier courant).
		public static string DossierResources {
			get {
				if (dossierResources == null) {
					dossierResources = chercherResources(AppContext.BaseDirectory) ?? chercherResources(Directory.GetCurrentDirectory());
				}
				return dossierResources;
			}
			set { dossierResources = value; }
		}

		private static string chercherResources(string depart) {
			for (DirectoryInfo d = new DirectoryInfo(depart); d != null; d = d.Parent) {
				if (File.Exists(Path.Combine(d.FullName, "configurateur.sln")) && Directory.Exists(Path.Combine(d.FullName, "Resources"))) {
					return Path.Combine(d.FullName, "Resources");
				}
			}
			return null;
		}

		internal static List<GameObject> objetsScene = new List<GameObject>();	// Dans l'ordre de création.
		internal static bool creationHorsScene = false;	// Vrai pendant la lecture d'un modèle de Resources.
		internal static int suspendu = 0;	// > 0 : Awake et OnEnable attendent (construction, copie, lecture).
		internal static bool construction = false;	// Vrai pendant ConstruireScene.
		internal static double temps = 0;
		private static List<Component> aReveiller = new List<Component>();
		private static HashSet<Component> aReveillerEnsemble = new HashSet<Component>();
		private static List<KeyValuePair<Object, double>> aDetruire = new List<KeyValuePair<Object, double>>();
		private static int niveauDemande = -1;
		private static Collider colliderPrecedent;
		private static Collider colliderEnfonce;

		// Tous les objets de la scène, actifs ou non (pour les recherches de l'hôte).
		public static IEnumerable<GameObject> TousLesObjets() {
			return objetsScene.ToArray();
		}

		// Nombre de requêtes WWW pas encore finies, et de coroutines en cours (pour que l'hôte fasse tourner
		// des images jusqu'au repos).
		public static int RequetesEnCours {
			get { return WWW.enCours; }
		}

		public static int CoroutinesEnCours {
			get { return Coroutines.enCours.Count; }
		}

		// Lit un fichier au format des modèles (voir Modeles.cs) et construit ses objets dans la scène ;
		// rend le premier objet racine du fichier. Les références « @/Nom » vers la scène sont résolues à la
		// fin du fichier, ou à la fin de la construction du niveau si elle est en cours ; puis Awake et
		// OnEnable partent sur les objets actifs (après la construction du niveau, le cas échéant).
		public static GameObject LireModele(string cheminFichier) {
			return Modeles.Lire(cheminFichier, true);
		}

		private static Dictionary<string, Material> materiaux = new Dictionary<string, Material>();
		private static Dictionary<string, Mesh> maillages = new Dictionary<string, Mesh>();
		private static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

		// Le Material partagé de ce nom (créé blanc au premier appel) : « mat:Nom » des modèles.
		public static Material MateriauNomme(string nom) {
			Material m;
			if (!materiaux.TryGetValue(nom, out m)) {
				m = new Material(nom);
				materiaux[nom] = m;
			}
			return m;
		}

		// Le Mesh partagé de ce nom : « mesh:Nom » des modèles.
		public static Mesh MeshNomme(string nom) {
			Mesh m;
			if (!maillages.TryGetValue(nom, out m)) {
				m = new Mesh();
				m.name = nom;
				maillages[nom] = m;
			}
			return m;
		}

		// Le Sprite (vide) partagé de ce nom : « sprite:Nom » des modèles.
		public static Sprite SpriteNomme(string nom) {
			Sprite s;
			if (!sprites.TryGetValue(nom, out s)) {
				s = new Sprite(nom);
				sprites[nom] = s;
			}
			return s;
		}

		// Touches et boutons de la souris, tenus jusqu'au relâchement ; GetKeyDown/GetKeyUp et
		// GetMouseButtonDown/Up valent vrai pendant l'image qui suit.
		public static void EnfoncerTouche(KeyCode touche) {
			Input.Enfoncer(touche);
		}

		public static void RelacherTouche(KeyCode touche) {
			Input.Relacher(touche);
		}

		public static void EnfoncerBouton(int bouton) {
			Input.Enfoncer(KeyCode.Mouse0 + bouton);
		}

		public static void RelacherBouton(int bouton) {
			Input.Relacher(KeyCode.Mouse0 + bouton);
		}

		// Détruit toute la scène puis appelle ConstruireScene(n) ; Awake part quand le constructeur a fini,
		// sur chaque composant des objets actifs (ordre de création), puis OnEnable.
		public static void ChargerNiveau(int n) {
			foreach (GameObject go in objetsScene.ToArray()) {
				if (!go.detruit && go.transform.parent == null) {
					DetruireMaintenant(go);
				}
			}
			objetsScene.Clear();
			Coroutines.ArreterTout();
			aDetruire.Clear();
			aReveiller.Clear();
			aReveillerEnsemble.Clear();
			niveauDemande = -1;
			colliderPrecedent = null;
			colliderEnfonce = null;
			ColliderSousPointeur = null;
			RenderTexture.active = null;
			UnityEngine.EventSystems.EventSystem.current = null;
			suspendu++;
			construction = true;
			try {
				if (ConstruireScene != null) {
					ConstruireScene(n);
				}
			} finally {
				construction = false;
			}
			try {
				Modeles.ResoudreReferencesScene();
			} finally {
				suspendu--;
			}
			ReveillerEnAttente();
		}

		internal static void DemanderNiveau(int n) {
			niveauDemande = n;
		}

		// Une image : Start, Update, messages de la souris, coroutines, animations, LateUpdate, OnGUI,
		// coroutines de fin d'image, destructions, changement de niveau demandé, puis les états d'une image
		// des entrées sont effacés.
		public static void Frame() {
			temps += Pas;
			Time.deltaTime = Pas;
			Time.time = (float)temps;
			Time.frameCount++;

			bool encore = true;
			while (encore) {
				encore = false;
				foreach (MonoBehaviour mb in comportements()) {
					if (mb.reveille && !mb.demarre && !mb.detruit && mb.enabled && mb.go.activeInHierarchy) {
						mb.demarre = true;
						Messages.Appeler(mb, "Start");
						encore = true;
					}
				}
			}
			appelerTous("Update");
			souris();
			Coroutines.Phase();
			foreach (GameObject go in objetsScene.ToArray()) {
				Animation anim = go.GetComponent<Animation>();
				if (anim != null && go.activeInHierarchy && anim.enabled) {
					anim.Avancer(Pas);
				}
			}
			appelerTous("LateUpdate");
			appelerTous("OnGUI");
			Coroutines.PhaseFinDImage();

			foreach (KeyValuePair<Object, double> d in aDetruire.ToArray()) {
				if (d.Value <= temps + 1e-6) {
					aDetruire.Remove(d);
					DetruireMaintenant(d.Key);
				}
			}
			if (niveauDemande >= 0) {
				ChargerNiveau(niveauDemande);
			}
			Input.ViderImage();
		}

		// Les MonoBehaviour de la scène, dans l'ordre des objets puis des composants.
		private static List<MonoBehaviour> comportements() {
			List<MonoBehaviour> liste = new List<MonoBehaviour>();
			foreach (GameObject go in objetsScene) {
				foreach (Component c in go.composants) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) {
						liste.Add(mb);
					}
				}
			}
			return liste;
		}

		private static void appelerTous(string message) {
			foreach (MonoBehaviour mb in comportements()) {
				if (mb.demarre && !mb.detruit && mb.enabled && mb.go.activeInHierarchy) {
					Messages.Appeler(mb, message);
				}
			}
		}

		// OnMouseEnter/Over/Exit/Down/Drag/Up/UpAsButton sur l'objet du collider sous le pointeur.
		private static void souris() {
			Collider c = Physics.ColliderTouche(Physics.DefaultRaycastLayers);
			if (c != colliderPrecedent) {
				if (colliderPrecedent != null) {
					envoyerSouris(colliderPrecedent, "OnMouseExit");
				}
				if (c != null) {
					envoyerSouris(c, "OnMouseEnter");
				}
				colliderPrecedent = c;
			}
			if (c != null) {
				envoyerSouris(c, "OnMouseOver");
			}
			if (Input.GetMouseButtonDown(0) && c != null) {
				colliderEnfonce = c;
				envoyerSouris(c, "OnMouseDown");
			}
			if (colliderEnfonce != null && Input.GetMouseButton(0)) {
				envoyerSouris(colliderEnfonce, "OnMouseDrag");
			}
			if (Input.GetMouseButtonUp(0) && colliderEnfonce != null) {
				Collider enfonce = colliderEnfonce;
				colliderEnfonce = null;
				envoyerSouris(enfonce, "OnMouseUp");
				if (enfonce == c) {
					envoyerSouris(enfonce, "OnMouseUpAsButton");
				}
			}
		}

		private static void envoyerSouris(Collider c, string message) {
			if (c == null) {
				return;
			}
			foreach (Component comp in c.go.composants.ToArray()) {
				Messages.Appeler(comp, message);
			}
		}

		// Un script a levé une exception : écrite dans le journal, gardée dans Exceptions.
		internal static void Signaler(Exception e) {
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// Nouveau composant : réveillé tout de suite si son objet est actif dans la scène (sinon à son
		// activation, ou à la fin de la construction en cours).
		internal static void ComposantAjoute(Component c) {
			if (!c.go.dansScene) {
				return;
			}
			if (suspendu > 0) {
				mettreEnAttente(c);
			} else if (c.go.activeInHierarchy) {
				reveiller(new List<Component> { c });
			}
		}

		private static void mettreEnAttente(Component c) {
			if (aReveillerEnsemble.Add(c)) {
				aReveiller.Add(c);
			}
		}

		// Fin d'une construction : Awake puis OnEnable sur les composants en attente des objets actifs.
		internal static void ReveillerEnAttente() {
			if (suspendu > 0) {
				return;
			}
			List<Component> liste = aReveiller;
			aReveiller = new List<Component>();
			aReveillerEnsemble.Clear();
			reveiller(liste);
		}

		private static void reveiller(List<Component> liste) {
			foreach (Component c in liste) {
				if (!c.detruit && !c.reveille && c.go.activeInHierarchy) {
					c.reveille = true;
					Messages.Appeler(c, "Awake");
				}
			}
			foreach (Component c in liste) {
				Behaviour b = c as Behaviour;
				if (!c.detruit && c.reveille && c.go.activeInHierarchy && (b == null || b.enabled)) {
					Messages.Activer(c);
				}
			}
		}

		// L'objet vient de changer d'état actif dans la hiérarchie (avec ses descendants).
		internal static void ChangementActivation(GameObject go, bool devientActif) {
			if (!go.dansScene) {
				return;
			}
			List<Component> liste = new List<Component>();
			sousArbre(go, liste);
			if (devientActif) {
				if (suspendu > 0) {
					foreach (Component c in liste) {
						mettreEnAttente(c);
					}
				} else {
					reveiller(liste);
				}
			} else {
				foreach (Component c in liste) {
					if (!c.go.activeInHierarchy) {
						Messages.Desactiver(c);
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null) {
							Coroutines.Arreter(mb, r => true);
						}
					}
				}
			}
		}

		private static void sousArbre(GameObject go, List<Component> liste) {
			liste.AddRange(go.composants);
			foreach (Transform enfant in go.transform.enfants.ToArray()) {
				sousArbre(enfant.go, liste);
			}
		}

		internal static void DemanderDestruction(Object obj, float delai) {
			aDetruire.Add(new KeyValuePair<Object, double>(obj, temps + delai));
		}

		// Destruction effective : OnDisable puis OnDestroy, coroutines arrêtées, l'objet vaut null ensuite.
		internal static void DetruireMaintenant(Object obj) {
			if (obj.detruit) {
				return;
			}
			GameObject go = obj as GameObject;
			Component composant = obj as Component;
			if (composant is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			// Testé avant la destruction : l'égalité à null de Unity dit vrai dès que detruit est posé.
			bool estObjet = !ReferenceEquals(go, null);
			List<Component> liste = new List<Component>();
			if (estObjet) {
				sousArbre(go, liste);
			} else if (composant != null) {
				liste.Add(composant);
			}
			foreach (Component c in liste) {
				Messages.Desactiver(c);
			}
			foreach (Component c in liste) {
				if (c.reveille) {
					Messages.Appeler(c, "OnDestroy");
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					Coroutines.Arreter(mb, r => true);
				}
			}
			foreach (Component c in liste) {
				c.detruit = true;
				if (estObjet) {
					c.go.detruit = true;
				}
			}
			obj.detruit = true;
			if (estObjet) {
				Transform parent = go.transform.parentT;
				if (parent != null) {
					parent.enfants.Remove(go.transform);
				}
				objetsScene.RemoveAll(o => o.detruit);
			} else if (!ReferenceEquals(composant, null)) {
				composant.go.composants.Remove(composant);
			}
		}
	}
}
