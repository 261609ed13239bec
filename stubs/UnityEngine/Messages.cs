// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : les messages que le
// moteur envoie aux MonoBehaviour (Awake, Start, Update, OnMouseDown…), trouvés par réflexion même
// privés, et SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	internal static class Messages {

		private static Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Les méthodes d'instance de ce nom, de la classe puis de ses bases, publiques ou non.
		private static MethodInfo[] methodes(Type type, string nom) {
			MethodInfo[] trouvees;
			if (!cache.TryGetValue((type, nom), out trouvees)) {
				List<MethodInfo> liste = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == nom && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) {
							liste.Add(m);
						}
					}
				}
				trouvees = liste.ToArray();
				cache[(type, nom)] = trouvees;
			}
			return trouvees;
		}

		// La méthode qui prend l'argument donné (sans paramètre si value est null), sinon l'autre forme.
		private static MethodInfo choisir(Type type, string nom, object value) {
			MethodInfo[] ms = methodes(type, nom);
			int voulu = value == null ? 0 : 1;
			foreach (MethodInfo m in ms) {
				if (m.GetParameters().Length == voulu) {
					return m;
				}
			}
			return ms.Length > 0 ? ms[0] : null;
		}

		// Appelle la méthode ; une exception du script remonte telle quelle. Rend ce qu'elle rend.
		internal static object Invoquer(Component c, string nom, object value, bool obligatoire) {
			MethodInfo m = choisir(c.GetType(), nom, value);
			if (m == null) {
				if (obligatoire) {
					Debug.LogError("Method " + nom + " not found on " + c.GetType().Name);
				}
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			try {
				return m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		// SendMessage : vrai si le composant avait la méthode.
		internal static bool Envoyer(Component c, string nom, object value) {
			if (choisir(c.GetType(), nom, value) == null) {
				return false;
			}
			Invoquer(c, nom, value, false);
			return true;
		}

		// Message du moteur à un MonoBehaviour : l'exception est écrite dans le journal et le jeu continue,
		// comme dans Unity. Un Start qui rend un IEnumerator devient une coroutine.
		internal static void Appeler(Component c, string nom) {
			if (!(c is MonoBehaviour) || c.detruit) {
				return;
			}
			MethodInfo m = choisir(c.GetType(), nom, null);
			if (m == null || m.GetParameters().Length != 0) {
				return;
			}
			try {
				IEnumerator routine = m.Invoke(c, new object[0]) as IEnumerator;
				if (routine != null) {
					((MonoBehaviour)c).StartCoroutine(routine);
				}
			} catch (TargetInvocationException e) {
				Hote.Signaler(e.InnerException);
			} catch (Exception e) {
				Hote.Signaler(e);
			}
		}

		// Une seule fois par composant et par changement d'état : OnEnable et OnDisable.
		internal static void Activer(Component c) {
			if (!c.actifEnvoye && !c.detruit) {
				c.actifEnvoye = true;
				Appeler(c, "OnEnable");
			}
		}

		internal static void Desactiver(Component c) {
			if (c.actifEnvoye) {
				c.actifEnvoye = false;
				Appeler(c, "OnDisable");
			}
		}
	}
}
