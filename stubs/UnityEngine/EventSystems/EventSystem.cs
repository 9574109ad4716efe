// Part of the stand-in of the game engine's UI kit: UnityEngine.EventSystems (no real pointer raycasting).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of the UI kit's components.
	/// </summary>
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}

		public bool IsDestroyed()
		{
			return this == null;
		}
	}

	/// <summary>
	/// The UI's event system: keeps the selected object; the last enabled one is current.
	/// </summary>
	public class EventSystem : UIBehaviour
	{
		#region Fields
		private GameObject m_CurrentSelected;
		public int pixelDragThreshold = 10;
		public bool sendNavigationEvents = true;
		#endregion

		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		public bool alreadySelecting
		{
			get { return false; }
		}

		protected virtual void OnEnable()
		{
			current = this;
		}

		/// <summary>
		/// Disabling the current system leaves current null here, even while another system is
		/// still enabled; Unity keeps a list of enabled systems and falls back to the next one.
		/// </summary>
		protected virtual void OnDisable()
		{
			if (current == this)
			{
				current = null;
			}
		}

		/// <summary>
		/// Both overloads only store the object, whereas Unity also sends deselect and select
		/// events to the old and new objects.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			m_CurrentSelected = selected;
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			m_CurrentSelected = selected;
		}

		/// <summary>
		/// No pointer is ever over the UI: the host calls targets directly.
		/// </summary>
		public bool IsPointerOverGameObject()
		{
			return false;
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}

		/// <summary>
		/// Only empties the list, whereas Unity fills it from every active raycaster and sorts it.
		/// </summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
		}
	}

	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;
		private bool m_Used;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		public GameObject selectedObject { get; set; }
		public bool used { get { return m_Used; } }
		public void Use() { m_Used = true; }
		public void Reset() { m_Used = false; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2,
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 scrollDelta { get; set; }
		public int pointerId { get; set; }
		public int clickCount { get; set; }
		public float clickTime { get; set; }
		public bool dragging { get; set; }
		public bool eligibleForClick { get; set; }
		public bool useDragThreshold { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public float distance;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector2 screenPosition;

		public bool isValid
		{
			get { return gameObject != null; }
		}
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		public virtual void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
		}
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}
