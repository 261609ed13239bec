// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : les coroutines sur
// l'horloge des images (null = image suivante, WaitForSeconds, WaitForEndOfFrame, WWW jusqu'à la fin de
// la requête, IEnumerator imbriqué, autre Coroutine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float secondes;

		public WaitForSeconds(float seconds) {
			secondes = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour proprietaire;
		internal IEnumerator racine;
		internal string nomMethode;
		internal Stack<IEnumerator> pile = new Stack<IEnumerator>();
		internal object attente;	// Ce que la coroutine attend (la valeur de son dernier yield).
		internal int imageAttente;	// Image où elle a cédé : elle ne reprend pas dans cette image-là.
		internal double finAttente;	// Pour WaitForSeconds : l'heure de reprise.
		internal bool finie;
	}

	internal static class Coroutines {

		internal static List<Coroutine> enCours = new List<Coroutine>();

		internal static Coroutine Lancer(MonoBehaviour proprietaire, IEnumerator routine, string nomMethode) {
			Coroutine c = new Coroutine();
			c.proprietaire = proprietaire;
			c.racine = routine;
			c.nomMethode = nomMethode;
			c.pile.Push(routine);
			enCours.Add(c);
			Avancer(c);
			return c;
		}

		// Fait tourner la coroutine jusqu'à son prochain yield (ou sa fin).
		internal static void Avancer(Coroutine c) {
			while (!c.finie) {
				IEnumerator e = c.pile.Peek();
				bool suite;
				try {
					suite = e.MoveNext();
				} catch (Exception ex) {
					Hote.Signaler(ex);
					Finir(c);
					return;
				}
				if (c.finie) {
					return;
				}
				if (!suite) {
					c.pile.Pop();
					if (c.pile.Count == 0) {
						Finir(c);
					}
					continue;
				}
				object valeur = e.Current;
				IEnumerator imbriquee = valeur as IEnumerator;
				if (imbriquee != null) {
					c.pile.Push(imbriquee);
					continue;
				}
				c.attente = valeur;
				c.imageAttente = Time.frameCount;
				WaitForSeconds attendre = valeur as WaitForSeconds;
				if (attendre != null) {
					c.finAttente = Hote.temps + attendre.secondes;
				}
				return;
			}
		}

		private static void Finir(Coroutine c) {
			c.finie = true;
			enCours.Remove(c);
		}

		// Prête à reprendre dans la phase des coroutines de l'image.
		private static bool prete(Coroutine c) {
			if (c.finie || c.attente is WaitForEndOfFrame || Time.frameCount <= c.imageAttente) {
				return false;
			}
			if (c.attente is WaitForSeconds) {
				return Hote.temps >= c.finAttente - 1e-6;
			}
			WWW requete = c.attente as WWW;
			if (requete != null) {
				return requete.isDone;
			}
			Coroutine autre = c.attente as Coroutine;
			if (autre != null) {
				return autre.finie;
			}
			return true;
		}

		internal static void Phase() {
			foreach (Coroutine c in enCours.ToArray()) {
				if (prete(c)) {
					Avancer(c);
				}
			}
		}

		internal static void PhaseFinDImage() {
			foreach (Coroutine c in enCours.ToArray()) {
				if (!c.finie && c.attente is WaitForEndOfFrame) {
					Avancer(c);
				}
			}
		}

		internal static void Arreter(MonoBehaviour proprietaire, Predicate<Coroutine> choix) {
			foreach (Coroutine c in enCours.ToArray()) {
				if (c.proprietaire == (object)proprietaire && choix(c)) {
					Finir(c);
				}
			}
		}

		internal static void ArreterTout() {
			foreach (Coroutine c in enCours) {
				c.finie = true;
			}
			enCours.Clear();
		}
	}
}
