// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : Application, Screen,
// Time, Debug (écrit sur la sortie standard), Input (nourri par l'hôte), Physics.Raycast (rend le
// collider que l'hôte désigne sous le pointeur), Ray, RaycastHit et LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum RuntimePlatform {
		WindowsPlayer = 2,
		WindowsEditor = 7,
		LinuxPlayer = 13
	}

	public enum LogType {
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Application {

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static LogCallback rappelJournal;

		public static RuntimePlatform platform {
			// Always LinuxPlayer in this stub, whereas Unity reports the platform actually
			// running.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static bool isEditor {
			get { return false; }
		}

		// Le niveau est reconstruit à la fin de l'image en cours (Hote.ChargerNiveau).
		public static void LoadLevel(int index) {
			Hote.DemanderNiveau(index);
		}

		public static void Quit() {
			Hote.Quitte = true;
		}

		// Aucun navigateur ici : l'adresse est écrite dans le journal.
		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static void RegisterLogCallback(LogCallback handler) {
			rappelJournal = handler;
		}

		internal static void Journaliser(string message, string pile, LogType type) {
			Console.WriteLine(message);
			if (rappelJournal != null) {
				rappelJournal(message, pile, type);
			}
		}
	}

	public struct Resolution {
		public int width;
		public int height;
	}

	public static class Screen {
		/// <summary>
		/// Writable fields with a fixed starting size here, whereas in Unity width and height are
		/// read-only and give the window's size.
		/// </summary>
		public static int width = 960;
		public static int height = 600;
		public static bool fullScreen = false;

		// L'écran du poste, pour le plein écran.
		public static Resolution currentResolution {
			// Fixed here, whereas Unity gives the desktop's actual resolution.
			get { return new Resolution { width = 1920, height = 1080 }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Time {
		public static float deltaTime = 0f;
		public static float time = 0f;
		public static int frameCount = 0;
	}

	public static class Debug {

		public static void Log(object message) {
			Application.Journaliser(texte(message), string.Empty, LogType.Log);
		}

		public static void Log(object message, Object context) {
			Log(message);
		}

		public static void LogWarning(object message) {
			// The prefix reaches the log callback inside the message here, whereas Unity passes
			// the text unchanged.
			Application.Journaliser("Avertissement : " + texte(message), string.Empty, LogType.Warning);
		}

		public static void LogError(object message) {
			Application.Journaliser("Erreur : " + texte(message), string.Empty, LogType.Error);
		}

		public static void LogException(Exception exception) {
			Application.Journaliser("Exception : " + exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
			Console.WriteLine(exception.StackTrace);
		}

		private static string texte(object message) {
			return message == null ? "Null" : message.ToString();
		}
	}

	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2
	}

	// Les touches et boutons de la souris viennent de l'hôte (Hote.EnfoncerTouche, Hote.EnfoncerBouton…).
	public static class Input {

		private static HashSet<KeyCode> tenues = new HashSet<KeyCode>();
		private static HashSet<KeyCode> enfonceesImage = new HashSet<KeyCode>();
		private static HashSet<KeyCode> relacheesImage = new HashSet<KeyCode>();

		internal static void Enfoncer(KeyCode touche) {
			if (tenues.Add(touche)) {
				enfonceesImage.Add(touche);
			}
		}

		internal static void Relacher(KeyCode touche) {
			if (tenues.Remove(touche)) {
				relacheesImage.Add(touche);
			}
		}

		internal static void ViderImage() {
			enfonceesImage.Clear();
			relacheesImage.Clear();
		}

		public static bool GetKey(KeyCode key) { return tenues.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return enfonceesImage.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return relacheesImage.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static Vector3 mousePosition {
			get { return Hote.PositionSouris; }
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform {
			get { return collider != null ? collider.transform : null; }
		}
	}

	public static class Physics {

		public const int DefaultRaycastLayers = ~4;	// Tout sauf la couche « Ignore Raycast ».

		// Le collider que l'hôte désigne sous le pointeur, s'il est activé, sur un objet actif et dans le masque.
		internal static Collider ColliderTouche(int layerMask) {
			Collider c = Hote.ColliderSousPointeur;
			if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || ((1 << c.gameObject.layer) & layerMask) == 0) {
				return null;
			}
			return c;
		}

		/// <summary>
		/// Direction and maxDistance are ignored here: the hit is the host's collider, and its
		/// point is that collider's position, whereas Unity intersects the ray with the scene's
		/// colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = new RaycastHit();
			Collider c = ColliderTouche(layerMask);
			if (c == null) {
				return false;
			}
			hitInfo.collider = c;
			hitInfo.point = c.transform.position;
			hitInfo.distance = Vector3.Distance(ray.origin, hitInfo.point);
			return true;
		}
	}

	public struct LayerMask {
		public int value;

		/// <summary>
		/// A fixed table here, whereas Unity reads layer names from the project's settings.
		/// </summary>
		private static readonly Dictionary<string, int> couches = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "Palissades", 8 }, { "Frontons", 9 }
		};

		public static int NameToLayer(string layerName) {
			int couche;
			return couches.TryGetValue(layerName, out couche) ? couche : -1;
		}

		public static implicit operator int(LayerMask masque) {
			return masque.value;
		}

		public static implicit operator LayerMask(int valeur) {
			return new LayerMask { value = valeur };
		}
	}
}
