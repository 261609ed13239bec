// Stand-in (remplaçant) de UnityEngine pour exécuter les scripts hors de Unity : UnityEngine.EventSystems,
// le système d'événements de l'UI. Le pointeur est sur l'UI quand l'hôte le dit (Hote.PointeurSurUI) ;
// l'hôte appelle lui-même les interfaces de glisser-déposer avec un PointerEventData.
namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour {
	}

	public class EventSystem : UIBehaviour {

		private static EventSystem courant;
		private GameObject selection;

		// Celui de la scène (le dernier activé), sinon un système par défaut hors de la scène.
		public static EventSystem current {
			get {
				if (courant == null) {
					courant = new EventSystem();
				}
				return courant;
			}
			set { courant = value; }
		}

		void OnEnable() {
			courant = this;
		}

		public bool IsPointerOverGameObject() {
			return Hote.PointeurSurUI;
		}

		public bool IsPointerOverGameObject(int pointerId) {
			return Hote.PointeurSurUI;
		}

		public GameObject currentSelectedGameObject {
			get { return selection; }
		}

		public void SetSelectedGameObject(GameObject selected) {
			selection = selected;
		}
	}

	public class BaseEventData {

		private bool utilise;

		public BaseEventData(EventSystem eventSystem) {
		}

		public bool used {
			get { return utilise; }
		}

		public void Use() {
			utilise = true;
		}
	}

	public class PointerEventData : BaseEventData {

		public enum InputButton {
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public Vector2 position;
		public Vector2 delta;
		public Vector2 pressPosition;
		public InputButton button = InputButton.Left;
		public GameObject pointerEnter;
		public GameObject pointerPress;
		public GameObject pointerDrag;
		public bool dragging;
		public int clickCount;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
		}
	}

	public interface IEventSystemHandler {
	}

	public interface IPointerEnterHandler : IEventSystemHandler {
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler : IEventSystemHandler {
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IPointerDownHandler : IEventSystemHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler {
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler {
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler {
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IDropHandler : IEventSystemHandler {
		void OnDrop(PointerEventData eventData);
	}
}
