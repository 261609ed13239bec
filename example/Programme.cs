// Hôte de l'exemple : il joue le rôle de Unity pour le configurateur. Il construit la scène (niveau 0,
// décrite dans scene.txt), fait tourner les images et passe au configurateur ce que fait l'utilisateur,
// lu sur l'entrée standard, une action par ligne :
//   <objet> <méthode> [argument]   méthode publique d'un composant de l'objet (comme un bouton, une case,
//                                  un champ ou un curseur lié dans l'inspecteur) ; à défaut, propriété ou
//                                  champ public de ce nom à régler (ex. « TextCode text 1234 »)
//   clic <objet>                   clic gauche sur le collider de l'objet 3D
//   glisser <icône> <objet>        glisser d'une icône de l'UI sur l'objet 3D
//   touche <KeyCode> [ctrl]        appui sur une touche (Ctrl tenu si demandé)
//   attendre [n]                   n images (1 par défaut)
//   quitter
// Un objet se nomme par son nom, « Nom#2 » pour le 2e objet de ce nom (les actifs d'abord), ou par un
// chemin « Parent/Enfant ». Arguments : l'adresse du serveur (http://127.0.0.1:PORT/), qui règle l'url de
// savePHP et celle de takeScreenshot, puis « casque » pour déclarer un casque branché (vue Ctrl+G).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Programme {

	// Adresse du serveur (terminée par « / ») ; nulle : les url restent celles du code.
	public static string Adresse;

	// Plafond d'images pour attendre la fin des requêtes et des coroutines après une action.
	public static int ImagesMax = 3000;

	public static void Main(string[] args) {
		if (args.Length > 0) {
			Adresse = args[0];
		}
		OVRManager.display.isPresent = args.Length > 1 && args[1] == "casque";
		ConstruireScene();
		string ligne;
		while (!Hote.Quitte && (ligne = Console.ReadLine()) != null) {
			if (ligne.Trim() != string.Empty && !ligne.TrimStart().StartsWith("#")) {
				Console.WriteLine("> " + ligne.Trim());
			}
			Executer(ligne);
		}
		AttendreRepos();
	}

	// Enregistre le constructeur du niveau 0, le charge (Awake, OnEnable) et fait tourner les images
	// jusqu'au repos (Start, premières requêtes).
	public static void ConstruireScene() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Hote.Quitte = false;
		Hote.ConstruireScene = ConstruireNiveau;
		Hote.ChargerNiveau(0);
		AttendreRepos();
	}

	// Le niveau 0 : les objets de scene.txt, puis les url réglées sur l'adresse du serveur.
	static void ConstruireNiveau(int niveau) {
		Hote.LireModele(CheminScene());
		if (Adresse == null) {
			return;
		}
		string adresse = Adresse.EndsWith("/") ? Adresse : Adresse + "/";
		foreach (GameObject go in Hote.TousLesObjets()) {
			foreach (savePHP s in go.GetComponents<savePHP>()) {
				s.url = adresse;
			}
			foreach (takeScreenshot t in go.GetComponents<takeScreenshot>()) {
				t.screenShotURL = adresse + "upload_file.php";
			}
		}
	}

	static string CheminScene() {
		string chemin = Path.Combine(AppContext.BaseDirectory, "scene.txt");
		if (!File.Exists(chemin) && Hote.DossierResources != null) {
			chemin = Path.Combine(Path.GetDirectoryName(Hote.DossierResources), "example", "scene.txt");
		}
		return chemin;
	}

	// Des images jusqu'au repos : plus de requête ni de coroutine en cours (au moins deux images).
	public static void AttendreRepos() {
		for (int i = 0; i < ImagesMax && !Hote.Quitte; i++) {
			if (i >= 2 && Hote.RequetesEnCours == 0 && Hote.CoroutinesEnCours == 0) {
				return;
			}
			if (Hote.RequetesEnCours > 0) {
				System.Threading.Thread.Sleep(5);
			}
			Hote.Frame();
		}
	}

	static void Images(int n) {
		for (int i = 0; i < n && !Hote.Quitte; i++) {
			Hote.Frame();
		}
	}

	// Exécute une ligne d'action puis fait tourner les images jusqu'au repos. Rend faux si la ligne n'a
	// pas pu être comprise (objet, méthode ou touche inconnus) ; une exception du script est écrite dans
	// le journal et gardée dans Hote.Exceptions, comme Unity le fait.
	public static bool Executer(string ligne) {
		string[] mots = ligne.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (mots.Length == 0 || mots[0].StartsWith("#")) {
			return true;
		}
		bool compris;
		try {
			switch (mots[0]) {
			case "quitter":
				Hote.Quitte = true;
				return true;
			case "attendre":
				Images(mots.Length > 1 ? int.Parse(mots[1]) : 1);
				return true;
			case "clic":
				compris = mots.Length > 1 && Cliquer(Trouver(mots[1]));
				break;
			case "glisser":
				compris = mots.Length > 2 && Glisser(Trouver(mots[1]), Trouver(mots[2]));
				break;
			case "touche":
				compris = mots.Length > 1 && Touche(mots[1], mots.Length > 2 && mots[2] == "ctrl");
				break;
			default:
				compris = mots.Length > 1 && Appeler(Trouver(mots[0]), mots[1], mots.Length > 2 ? mots[2] : null);
				break;
			}
		} catch (Exception e) {
			if (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			Hote.Exceptions.Add(e);
			Debug.LogException(e);
			compris = true;
		}
		if (!compris) {
			Debug.LogError("Action non comprise : " + ligne.Trim());
		}
		AttendreRepos();
		return compris;
	}

	// L'objet de la scène : « Nom », « Nom#n » (n-ième de ce nom, les actifs d'abord), « A/B/C ».
	public static GameObject Trouver(string chemin) {
		GameObject go = null;
		foreach (string morceau in chemin.Split('/')) {
			string nom = morceau;
			int rang = 1;
			int diese = morceau.LastIndexOf('#');
			if (diese > 0 && int.TryParse(morceau.Substring(diese + 1), out rang)) {
				nom = morceau.Substring(0, diese);
			}
			IEnumerable<GameObject> candidats = go == null
				? Hote.TousLesObjets()
				: go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).Where(o => o != go);
			go = candidats.Where(o => o != null && o.name == nom).OrderBy(o => o.activeInHierarchy ? 0 : 1).Skip(rang - 1).FirstOrDefault();
			if (go == null) {
				return null;
			}
		}
		return go;
	}

	// Appelle la méthode publique (sans paramètre, ou à un paramètre s'il y a un argument) du premier
	// composant de l'objet qui l'a, sinon de l'objet lui-même (SetActive) ; sinon règle la propriété ou
	// le champ public de ce nom.
	static bool Appeler(GameObject go, string membre, string argument) {
		if (go == null) {
			return false;
		}
		int nbParametres = argument == null ? 0 : 1;
		foreach (Component c in go.GetComponents<Component>()) {
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == membre && x.GetParameters().Length == nbParametres);
			if (m != null) {
				object[] valeurs = nbParametres == 0 ? new object[0] : new[] { Convertir(argument, m.GetParameters()[0].ParameterType) };
				m.Invoke(c, valeurs);
				return true;
			}
		}
		MethodInfo methodeObjet = typeof(GameObject).GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(x => x.Name == membre && x.GetParameters().Length == nbParametres);
		if (methodeObjet != null) {
			methodeObjet.Invoke(go, nbParametres == 0 ? new object[0] : new[] { Convertir(argument, methodeObjet.GetParameters()[0].ParameterType) });
			return true;
		}
		if (argument == null) {
			return false;
		}
		foreach (Component c in go.GetComponents<Component>()) {
			PropertyInfo p = c.GetType().GetProperty(membre, BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.CanWrite) {
				p.SetValue(c, Convertir(argument, p.PropertyType));
				return true;
			}
			FieldInfo f = c.GetType().GetField(membre, BindingFlags.Public | BindingFlags.Instance);
			if (f != null) {
				f.SetValue(c, Convertir(argument, f.FieldType));
				return true;
			}
		}
		return false;
	}

	static object Convertir(string texte, Type type) {
		if (type == typeof(string)) {
			return texte;
		}
		if (type == typeof(bool)) {
			return texte == "1" || texte.ToLowerInvariant() == "true";
		}
		if (type.IsEnum) {
			return Enum.Parse(type, texte, true);
		}
		return Convert.ChangeType(texte, type, CultureInfo.InvariantCulture);
	}

	static Collider ColliderDe(GameObject go) {
		return go == null ? null : (go.GetComponent<Collider>() ?? go.GetComponentInChildren<Collider>());
	}

	// Pointeur sur le collider de l'objet, bouton gauche enfoncé puis relâché.
	static bool Cliquer(GameObject go) {
		Collider c = ColliderDe(go);
		if (c == null) {
			return false;
		}
		Hote.PointeurSurUI = false;
		Hote.ColliderSousPointeur = c;
		Hote.EnfoncerBouton(0);
		Images(1);
		Hote.RelacherBouton(0);
		Images(1);
		Hote.ColliderSousPointeur = null;
		return true;
	}

	// Glisser d'une icône de l'UI (IBeginDragHandler, IDragHandler, IEndDragHandler) lâchée sur l'objet.
	static bool Glisser(GameObject icone, GameObject cible) {
		Collider c = ColliderDe(cible);
		if (icone == null || c == null) {
			return false;
		}
		PointerEventData evenement = new PointerEventData(EventSystem.current);
		evenement.pointerDrag = icone;
		evenement.dragging = true;
		Hote.PointeurSurUI = true;
		foreach (IBeginDragHandler h in icone.GetComponents<IBeginDragHandler>()) {
			h.OnBeginDrag(evenement);
		}
		Images(1);
		Hote.PointeurSurUI = false;
		Hote.ColliderSousPointeur = c;
		foreach (IDragHandler h in icone.GetComponents<IDragHandler>()) {
			h.OnDrag(evenement);
		}
		Images(1);
		foreach (IEndDragHandler h in icone.GetComponents<IEndDragHandler>()) {
			h.OnEndDrag(evenement);
		}
		Images(1);
		Hote.ColliderSousPointeur = null;
		return true;
	}

	// Appui puis relâchement de la touche, Ctrl tenu pendant ce temps si demandé.
	static bool Touche(string nom, bool ctrl) {
		KeyCode touche;
		if (!Enum.TryParse(nom, true, out touche)) {
			return false;
		}
		if (ctrl) {
			Hote.EnfoncerTouche(KeyCode.LeftControl);
		}
		Hote.EnfoncerTouche(touche);
		Images(1);
		Hote.RelacherTouche(touche);
		Images(1);
		if (ctrl) {
			Hote.RelacherTouche(KeyCode.LeftControl);
		}
		return true;
	}
}
