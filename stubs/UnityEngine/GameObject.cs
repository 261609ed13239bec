// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : GameObject, un objet
// de la scène (nom, activation, couche, étiquette, composants) et la recherche de ses composants selon
// les règles de Unity 4.6 (les objets inactifs sont sautés sauf si includeInactive est vrai).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {

		internal List<Component> composants = new List<Component>();	// Le Transform d'abord, puis dans l'ordre d'ajout.
		internal bool dansScene;	// Faux pour les modèles de Resources.Load (ni Find, ni messages).
		private bool actifSoi = true;
		private Transform t;

		public int layer = 0;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			nom = name;
			dansScene = !Hote.creationHorsScene;
			t = new Transform();
			t.go = this;
			composants.Add(t);
			if (dansScene) {
				Hote.objetsScene.Add(this);
			}
		}

		public Transform transform {
			get { return t; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return actifSoi; }
		}

		public bool activeInHierarchy {
			get { return actifSoi && (t.parentT == null || t.parentT.go.activeInHierarchy); }
		}

		// Active ou désactive l'objet : Awake/OnEnable ou OnDisable sur ce qui change d'état dans la hiérarchie,
		// et les coroutines des objets désactivés s'arrêtent.
		public void SetActive(bool valeur) {
			if (actifSoi == valeur) {
				return;
			}
			bool avant = activeInHierarchy;
			actifSoi = valeur;
			if (avant != activeInHierarchy) {
				Hote.ChangementActivation(this, !avant);
			}
		}

		// Raccourcis de Unity 4.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			composants.Add(c);
			Hote.ComposantAjoute(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in composants) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in composants) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> liste = new List<T>();
			foreach (Component c in composants) {
				if (c is T) {
					liste.Add((T)(object)c);
				}
			}
			return liste.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			T[] tous = GetComponentsInChildren<T>(includeInactive);
			return tous.Length > 0 ? tous[0] : default(T);
		}

		// Cet objet puis ses descendants, en profondeur d'abord ; les objets inactifs sont sautés sauf si
		// includeInactive est vrai.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<Component> liste = new List<Component>();
			chercherDansEnfants(this, typeof(T), includeInactive, liste);
			T[] tableau = new T[liste.Count];
			for (int i = 0; i < liste.Count; i++) {
				tableau[i] = (T)(object)liste[i];
			}
			return tableau;
		}

		private static void chercherDansEnfants(GameObject go, Type type, bool inactifsAussi, List<Component> liste) {
			if (!inactifsAussi && !go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.composants) {
				if (type.IsInstanceOfType(c)) {
					liste.Add(c);
				}
			}
			foreach (Transform enfant in go.t.enfants) {
				chercherDansEnfants(enfant.go, type, inactifsAussi, liste);
			}
		}

		// Appelle la méthode de ce nom (publique ou non) sur chaque MonoBehaviour de l'objet.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool recu = false;
			foreach (Component c in composants.ToArray()) {
				if (c is MonoBehaviour && Messages.Envoyer(c, methodName, value)) {
					recu = true;
				}
			}
			if (!recu && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		// Le premier objet actif de la scène de ce nom ; un nom avec « / » est un chemin depuis une racine.
		public static GameObject Find(string name) {
			foreach (GameObject go in Hote.objetsScene) {
				if (go.detruit || !go.activeInHierarchy) {
					continue;
				}
				if (name.Contains("/")) {
					string chemin = name.TrimStart('/');
					int barre = chemin.IndexOf('/');
					if (go.t.parentT == null && go.nom == chemin.Substring(0, barre)) {
						Transform trouve = go.t.Find(chemin.Substring(barre + 1));
						if (trouve != null && trouve.go.activeInHierarchy) {
							return trouve.go;
						}
					}
				} else if (go.nom == name) {
					return go;
				}
			}
			return null;
		}
	}
}
