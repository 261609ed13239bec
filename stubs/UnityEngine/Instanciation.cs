// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : la copie d'Instantiate.
// Comme Unity, elle recopie la hiérarchie et les champs sérialisés de chaque composant (publics ou
// [SerializeField], de types que Unity sérialise) ; les références vers la hiérarchie copiée visent les
// copies, les autres (matériaux, maillages, objets de la scène) restent partagées. Les champs privés
// gardent la valeur que leur donne la construction du script.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	internal static class Instanciation {

		internal static Object Copier(Object original, Vector3? position, Quaternion? rotation) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component composant = original as Component;
			if (go == null && composant == null) {
				Material materiau = original as Material;
				if (materiau != null) {
					Material copieMat = new Material(materiau);
					copieMat.name = materiau.name + "(Clone)";
					return copieMat;
				}
				// Only GameObjects, Components and Materials can be copied here; any other Object
				// throws NotSupportedException in this stub, whereas Unity's Instantiate accepts
				// any UnityEngine.Object, such as a ScriptableObject or a Mesh.
				throw new NotSupportedException("Instantiate : type non pris en charge " + original.GetType().Name);
			}
			GameObject source = go ?? composant.go;
			Dictionary<Object, Object> correspondances = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> paires = new List<KeyValuePair<Component, Component>>();
			GameObject copie;
			bool horsScene = Hote.creationHorsScene;
			Hote.creationHorsScene = false;
			Hote.suspendu++;
			try {
				copie = copierArbre(source, null, correspondances, paires);
				foreach (KeyValuePair<Component, Component> p in paires) {
					copierChamps(p.Key, p.Value, p.Key.GetType(), correspondances);
				}
				copie.name = source.name + "(Clone)";
				copie.transform.position = position ?? source.transform.position;
				copie.transform.rotation = rotation ?? source.transform.rotation;
			} finally {
				Hote.suspendu--;
				Hote.creationHorsScene = horsScene;
			}
			Hote.ReveillerEnAttente();
			return go != null ? (Object)copie : correspondances[composant];
		}

		private static GameObject copierArbre(GameObject source, GameObject parent, Dictionary<Object, Object> correspondances, List<KeyValuePair<Component, Component>> paires) {
			GameObject copie = new GameObject(source.name);
			copie.layer = source.layer;
			copie.tag = source.tag;
			correspondances[source] = copie;
			correspondances[source.transform] = copie.transform;
			if (parent != null) {
				copie.transform.SetParent(parent.transform, false);
			}
			copie.transform.localPosition = source.transform.localPosition;
			copie.transform.localRotation = source.transform.localRotation;
			copie.transform.localScale = source.transform.localScale;
			foreach (Component c in source.composants) {
				if (c is Transform) {
					continue;
				}
				Component n = copie.AddComponent(c.GetType());
				correspondances[c] = n;
				paires.Add(new KeyValuePair<Component, Component>(c, n));
			}
			if (!source.activeSelf) {
				copie.SetActive(false);
			}
			foreach (Transform enfant in source.transform.enfants) {
				copierArbre(enfant.go, copie, correspondances, paires);
			}
			return copie;
		}

		private static void copierChamps(object source, object copie, Type type, Dictionary<Object, Object> correspondances) {
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (ChampSerialise(f)) {
						f.SetValue(copie, copierValeur(f.GetValue(source), f.FieldType, correspondances));
					}
				}
			}
		}

		// Un champ que Unity sérialise : public ou [SerializeField], ni static, ni readonly, ni [NonSerialized].
		internal static bool ChampSerialise(FieldInfo f) {
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) {
				return false;
			}
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) {
				return false;
			}
			return typeSerialise(f.FieldType, true);
		}

		private static bool typeSerialise(Type t, bool collectionPermise) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) {
				return true;
			}
			if (t.IsArray) {
				return collectionPermise && t.GetArrayRank() == 1 && typeSerialise(t.GetElementType(), false);
			}
			if (t.IsGenericType) {
				return collectionPermise && t.GetGenericTypeDefinition() == typeof(List<>) && typeSerialise(t.GetGenericArguments()[0], false);
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") {
				return true;
			}
			// Classes et structures du projet marquées [Serializable] (pas celles du framework .NET).
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
				&& t.Namespace != "UnityEngine" && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		private static object copierValeur(object valeur, Type type, Dictionary<Object, Object> correspondances) {
			if (valeur == null) {
				return null;
			}
			if (valeur is Object) {
				Object cible;
				return correspondances.TryGetValue((Object)valeur, out cible) ? cible : valeur;
			}
			Type t = valeur.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) {
				return valeur;
			}
			if (t.IsArray) {
				Array source = (Array)valeur;
				Array copie = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) {
					copie.SetValue(copierValeur(source.GetValue(i), t.GetElementType(), correspondances), i);
				}
				return copie;
			}
			IList liste = valeur as IList;
			if (liste != null) {
				IList copie = (IList)Activator.CreateInstance(t);
				foreach (object element in liste) {
					copie.Add(copierValeur(element, t.GetGenericArguments()[0], correspondances));
				}
				return copie;
			}
			object nouveau = Activator.CreateInstance(t, true);
			copierChamps(valeur, nouveau, t, correspondances);
			return nouveau;
		}
	}
}
