using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LorvaTor.InputModule
{
	/// <summary>
	/// Turns the engine's touches (or the mouse's left button, when no finger is down) into one
	/// InputData per finger and reports each touch's start, every frame it lasts, and its end,
	/// with the world objects under it.
	/// </summary>
	public class InputManager : MonoSingleton<InputManager>
	{
		#region Attributes

		/// <summary>The most fingers followed at once; touches holds one entry each.</summary>
		private const int MAX_TOUCHES = 10;

		/// <summary>Each frame a touch lasts after its start.</summary>
		public Action<InputData> OnTouchTrigger;
		/// <summary>The frame a touch starts.</summary>
		public Action<InputData> OnTouchDownTrigger;
		/// <summary>The frame a touch ends.</summary>
		public Action<InputData> OnTouchUpTrigger;

		[Tooltip("A touch moved farther than this from its start, in pixels, counts as dragged.")]
		public float MaxMagnitudeDragDelta = 10f;
		[Tooltip("Pixels per inch the EventSystem drag threshold is written for.")]
		public int EventSystemBasePixelPerInch = 160;
		[Tooltip("A touch held this long, in seconds, without dragging counts as held.")]
		[SerializeField]
		private float m_HoldDuration = 0.5f;

		/// <summary>The state of each finger, by finger id (the mouse is finger 0).</summary>
		public readonly InputData[] touches = new InputData[MAX_TOUCHES];

		#endregion

		#region Properties

		/// <summary>The screen's pixels per inch.</summary>
		public float dpi
		{
			get { return Screen.dpi; }
		}

		#endregion

		#region Unity Methods

		protected override void Awake()
		{
			base.Awake();
			for (int i = 0; i < MAX_TOUCHES; i++)
			{
				touches[i] = new InputData { TouchID = i };
			}
		}

		private void Update()
		{
			if (Input.touchCount > 0)
			{
				foreach (Touch touch in Input.touches)
				{
					if (touch.fingerId >= 0 && touch.fingerId < MAX_TOUCHES)
					{
						HandleTouch(touch.fingerId, touch.phase, touch.position, touch);
					}
				}
			}
			else if (Input.GetMouseButtonDown(0))
			{
				HandleTouch(0, TouchPhase.Began, Input.mousePosition, new Touch());
			}
			else if (Input.GetMouseButtonUp(0))
			{
				HandleTouch(0, TouchPhase.Ended, Input.mousePosition, new Touch());
			}
			else if (Input.GetMouseButton(0))
			{
				HandleTouch(0, TouchPhase.Moved, Input.mousePosition, new Touch());
			}
		}

		#endregion

		#region Public Methods

		/// <summary>True when the finger (-1: the mouse) is over a UI element.</summary>
		public bool IsOverUI(int aTouchID)
		{
			return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(aTouchID);
		}

		#endregion

		#region Private Methods

		/// <summary>Updates the finger's InputData for this frame and raises the matching event.</summary>
		private void HandleTouch(int aTouchID, TouchPhase aPhase, Vector2 aPosition, Touch aTouch)
		{
			InputData data = touches[aTouchID];
			bool isOverUI = IsOverUI(aTouchID);
			if (aPhase == TouchPhase.Began)
			{
				data.Reset();
				data.StartPosition = aPosition;
				data.CurrentPosition = aPosition;
				data.DeltaPosition = Vector2.zero;
				data.HasStartedOverUI = isOverUI;
			}
			else
			{
				data.DeltaPosition = aPosition - data.CurrentPosition;
				data.CurrentPosition = aPosition;
				data.TouchDuration += Time.deltaTime;
				if (data.DistanceFromStart().magnitude > MaxMagnitudeDragDelta)
				{
					data.HasBeenDragged = true;
				}
				if (data.HasBeenDragged)
				{
					data.TouchDragDuration += Time.deltaTime;
				}
				else
				{
					data.TouchHoldDuration += Time.deltaTime;
					data.HasBeenHeld = data.TouchHoldDuration >= m_HoldDuration;
				}
			}
			data.Touch = aTouch;
			data.IsOverUI = isOverUI;
			data.TouchedGameObjects.Clear();
			Camera camera = Camera.main;
			RaycastHit hit;
			if (camera != null && Physics.Raycast(camera.ScreenPointToRay(aPosition), out hit) && hit.transform != null)
			{
				data.TouchedGameObjects.Add(hit.transform.gameObject);
			}

			Action<InputData> trigger = aPhase == TouchPhase.Began ? OnTouchDownTrigger
				: aPhase == TouchPhase.Ended || aPhase == TouchPhase.Canceled ? OnTouchUpTrigger
				: OnTouchTrigger;
			if (trigger != null)
			{
				trigger(data);
			}
		}

		#endregion
	}
}
