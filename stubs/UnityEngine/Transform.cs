// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : Transform, la place
// d'un objet dans la hiérarchie (parent, enfants dans l'ordre) et sa pose locale et dans le monde,
// composée à travers les parents (position, rotation, échelle).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {

		internal Transform parentT;
		internal List<Transform> enfants = new List<Transform>();
		private Vector3 posLocale = Vector3.zero;
		private Quaternion rotLocale = Quaternion.identity;
		private Vector3 echelleLocale = Vector3.one;

		public Vector3 localPosition {
			get { return posLocale; }
			set { posLocale = value; }
		}

		public Quaternion localRotation {
			get { return rotLocale; }
			set { rotLocale = value; }
		}

		public Vector3 localScale {
			get { return echelleLocale; }
			set { echelleLocale = value; }
		}

		public Vector3 localEulerAngles {
			get { return rotLocale.eulerAngles; }
			set { rotLocale = Quaternion.Euler(value); }
		}

		public Vector3 position {
			get { return parentT == null ? posLocale : parentT.TransformPoint(posLocale); }
			set { posLocale = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentT == null ? rotLocale : parentT.rotation * rotLocale; }
			set { rotLocale = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Produit des échelles le long des parents (approché, comme dans Unity).
		public Vector3 lossyScale {
			get { return parentT == null ? echelleLocale : Vector3.Scale(parentT.lossyScale, echelleLocale); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 p = rotLocale * Vector3.Scale(echelleLocale, point) + posLocale;
			return parentT == null ? p : parentT.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 p = parentT == null ? point : parentT.InverseTransformPoint(point);
			p = Quaternion.Inverse(rotLocale) * (p - posLocale);
			return new Vector3(diviser(p.x, echelleLocale.x), diviser(p.y, echelleLocale.y), diviser(p.z, echelleLocale.z));
		}

		private static float diviser(float a, float b) {
			return b == 0f ? 0f : a / b;
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self) {
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) {
				rotLocale = rotLocale * q;
			} else {
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) {
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self) {
				position = position + TransformDirection(translation);
			} else {
				position = position + translation;
			}
		}

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) {
			Translate(new Vector3(x, y, z), relativeTo);
		}

		public Transform parent {
			get { return parentT; }
			set { SetParent(value, true); }
		}

		// Change de parent ; avec worldPositionStays la pose dans le monde est gardée.
		public void SetParent(Transform nouveauParent, bool worldPositionStays = true) {
			if (nouveauParent == parentT) {
				return;
			}
			bool actifAvant = go.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 echelle = lossyScale;
			if (parentT != null) {
				parentT.enfants.Remove(this);
			}
			parentT = nouveauParent;
			if (parentT != null) {
				parentT.enfants.Add(this);
			}
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				if (parentT != null) {
					Vector3 e = parentT.lossyScale;
					echelle = new Vector3(diviser(echelle.x, e.x), diviser(echelle.y, e.y), diviser(echelle.z, e.z));
				}
				echelleLocale = echelle;
			}
			if (actifAvant != go.activeInHierarchy) {
				Hote.ChangementActivation(go, !actifAvant);
			}
		}

		public int childCount {
			get { return enfants.Count; }
		}

		public Transform GetChild(int index) {
			return enfants[index];
		}

		// Enfant direct de ce nom, même inactif ; « a/b » descend d'un niveau par nom.
		public Transform Find(string name) {
			Transform courant = this;
			foreach (string morceau in name.Split('/')) {
				Transform suivant = null;
				foreach (Transform enfant in courant.enfants) {
					if (enfant.go.name == morceau) {
						suivant = enfant;
						break;
					}
				}
				if (suivant == null) {
					return null;
				}
				courant = suivant;
			}
			return courant;
		}

		public Transform FindChild(string name) {
			return Find(name);
		}

		// foreach (Transform enfant in transform) : les enfants directs, dans l'ordre.
		public IEnumerator GetEnumerator() {
			// Iterates over a copy taken at the call, so children added or removed during the loop
			// do not change it, whereas Unity walks the live child list by index.
			return enfants.ToArray().GetEnumerator();
		}
	}
}
