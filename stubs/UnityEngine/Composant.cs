// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : Component, Behaviour
// et MonoBehaviour (activation, coroutines, print, SendMessage et les raccourcis de Unity 4).
using System;
using System.Collections;

namespace UnityEngine {

	public class Component : Object {

		internal GameObject go;	// L'objet qui porte le composant.
		internal bool reveille;	// Awake déjà appelé.
		internal bool demarre;	// Start déjà appelé.
		internal bool actifEnvoye;	// OnEnable envoyé (et pas encore OnDisable).

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go.transform; }
		}

		public override string name {
			get { return ReferenceEquals(go, null) ? nom : go.name; }
			set { if (ReferenceEquals(go, null)) nom = value; else go.name = value; }
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		// Raccourcis de Unity 4.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			go.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			go.SendMessage(methodName, null, options);
		}
	}

	public class Behaviour : Component {

		[SerializeField] private bool actif = true;

		// Changer enabled sur un objet actif de la scène appelle OnEnable ou OnDisable.
		public bool enabled {
			get { return actif; }
			set {
				if (actif == value) {
					return;
				}
				actif = value;
				if (!value) {
					Messages.Desactiver(this);
				} else if (reveille && go != null && go.activeInHierarchy) {
					Messages.Activer(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {

		public static void print(object message) {
			Debug.Log(message);
		}

		// Lance la coroutine tout de suite jusqu'à son premier yield ; refusé si l'objet est inactif.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Lancer(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null) {
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			IEnumerator routine = Messages.Invoquer(this, methodName, value, true) as IEnumerator;
			if (routine == null) {
				return null;
			}
			return Coroutines.Lancer(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) {
			Coroutines.Arreter(this, c => c.nomMethode == methodName);
		}

		public void StopCoroutine(IEnumerator routine) {
			Coroutines.Arreter(this, c => c.racine == routine);
		}

		public void StopCoroutine(Coroutine routine) {
			Coroutines.Arreter(this, c => c == routine);
		}

		public void StopAllCoroutines() {
			Coroutines.Arreter(this, c => true);
		}
	}
}
