// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : UnityEngine.Object,
// la base de tout ce que le moteur gère (objets de la scène, composants, matériaux, textures…),
// avec le « faux null » de Unity, Destroy, Instantiate et FindObjectOfType(s).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {

		private static int compteurId = 0;

		internal string nom = string.Empty;	// Nom de l'objet (les composants prennent celui de leur GameObject).
		internal bool detruit = false;	// Vrai une fois l'objet détruit : il vaut alors null pour ==, != et bool.
		private int id = ++compteurId;

		public virtual string name {
			get { return nom; }
			set { nom = value; }
		}

		public int GetInstanceID() {
			return id;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object autre) {
			return ReferenceEquals(this, autre);
		}

		public override int GetHashCode() {
			return id;
		}

		// Un objet détruit est égal à null, comme dans Unity.
		private static bool estNul(Object o) {
			return ReferenceEquals(o, null) || o.detruit;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNul = estNul(a);
			bool bNul = estNul(b);
			if (aNul || bNul) {
				return aNul && bNul;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !estNul(o);
		}

		// Détruit l'objet à la fin de l'image (après le délai t, en secondes de l'horloge des images).
		public static void Destroy(Object obj, float t = 0f) {
			if (obj == null) {
				return;
			}
			Hote.DemanderDestruction(obj, t);
		}

		public static void DestroyImmediate(Object obj) {
			if (obj == null) {
				return;
			}
			Hote.DetruireMaintenant(obj);
		}

		public static Object Instantiate(Object original) {
			return Instanciation.Copier(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Instanciation.Copier(original, position, rotation);
		}

		// Le premier objet de ce type sur un objet actif de la scène, ou null.
		public static Object FindObjectOfType(Type type) {
			Object[] tous = FindObjectsOfType(type);
			return tous.Length > 0 ? tous[0] : null;
		}

		// Tous les objets de ce type sur des objets actifs de la scène, dans l'ordre de création. Le tableau
		// est du type demandé (un grille[] pour typeof(grille)), comme dans Unity.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> trouves = new List<Object>();
			foreach (GameObject go in Hote.objetsScene) {
				if (go.detruit || !go.activeInHierarchy) {
					continue;
				}
				if (type.IsInstanceOfType(go)) {
					trouves.Add(go);
				}
				foreach (Component c in go.composants) {
					if (type.IsInstanceOfType(c)) {
						trouves.Add(c);
					}
				}
			}
			Array tableau = Array.CreateInstance(type, trouves.Count);
			for (int i = 0; i < trouves.Count; i++) {
				tableau.SetValue(trouves[i], i);
			}
			return (Object[])tableau;
		}
	}

	// Marque un champ privé que le moteur recopie (Instantiate) et que les modèles texte peuvent régler.
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}

	public enum Space {
		World,
		Self
	}
}
