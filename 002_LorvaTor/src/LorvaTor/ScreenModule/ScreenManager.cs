/*
 * Creates screen instances from a ScreenMap under one parent object per layer, and tracks every
 * live instance three ways: by screen type, in global show order, and in a focus stack. ShowScreen
 * and the HideScreen overloads keep these collections in step. Hiding can push a history entry
 * that ShowLastScreen later pops to re-create the screen with its earlier init info. Focus changes
 * are queued as coroutines that apply two frame ends later, and the pending fields let a focus and
 * an unfocus queued in the same frame see each other. Initialize needs ScreenMap assigned first,
 * because it shows the transition screen that ChangeScreen relies on and enables Escape handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvaTor.ScreenModule
{
	public class ScreenManager : MonoSingleton<ScreenManager>
	{
		/// <summary>The screen map data</summary>
		public ScreenMap ScreenMap;

		/// <summary>
		/// Distance along local Z between successive layer parents: CreateLayerHierarchy puts the
		/// first at 1000, the second at 2000, and so on.
		/// </summary>
		private const float Z_LAYER_OFFSET = 1000;

		/// <summary>Event when a screen is shown, passes Screen opened and optional navigation data</summary>
		public event Action<EScreen, string> OnScreenShown;
		/// <summary>Event when a screen is hidden, passes screen closed</summary>
		public event Action<EScreen> OnScreenHidden;
		/// <summary>Flag to know if the module is initialized</summary>
		private bool m_IsInitialized;

		/// <summary>
		/// Set when an unfocus is queued but not yet applied, so FocusScreen can re-focus a screen
		/// that is on top but about to be removed.
		/// </summary>
		private BaseScreen m_PendingUnfocusScreen;
		/// <summary>
		/// Set by FocusScreen while the screen is not yet in m_FocusedScreen, so an UnfocusScreen
		/// call in the same frame still targets it.
		/// </summary>
		private BaseScreen m_PendingFocusScreen;

		#region Public properties

		/// <summary>Reference to the transition screen</summary>
		public TransitionScreen Transition
		{
			get;
			private set;
		}

		#endregion

		/// <summary>The parent for each screen layer</summary>
		private readonly List<Transform> m_LayerParent = new List<Transform>();
		/// <summary>A dictionary of opened screen. UI screen are layed in separated canvases</summary>
		private readonly Dictionary<EScreen, List<BaseScreen>> m_ScreenShown = new Dictionary<EScreen, List<BaseScreen>>();
		/// <summary>A dictionary of the last screen child in every layer</summary>
		private readonly Dictionary<EScreenLayer, int> m_OrderInLayer = new Dictionary<EScreenLayer, int>();

		/// <summary>
		/// Every live instance in the order it was shown; it drives back-button order and per-layer
		/// counts.
		/// </summary>
		private readonly List<BaseScreen> m_ShowedScreensOrder = new List<BaseScreen>();
		/// <summary>A stack containing all the screen that were opened then destroyed. Used for navigation.</summary>
		private Stack<ScreenHistoryData> m_ScreenHistory = new Stack<ScreenHistoryData>();
		/// <summary>
		/// Focus stack whose last element is the focused screen and receives OnFocus. Entries are
		/// added only inside UpdateFocus, but HideScreen removes them immediately.
		/// </summary>
		private List<BaseScreen> m_FocusedScreen = new List<BaseScreen>();

		#region Unity Methods

		/// <summary>Awake</summary>
        protected override void Awake()
        {
	        base.Awake();
			// Layer parents must exist before any ShowScreen call, because ShowScreen parents each
			// instance by its layer index.
			CreateLayerHierarchy();
        }

        private void OnDestroy()
        {
			m_IsInitialized = false;
			base.OnDestroy();
        }

        /// <summary>Launch all the initial screen</summary>
        public void Initialize()
		{
			// Shown first so that Transition is set before any ChangeScreen uses it; the flag then
			// lets Update handle Escape.
			Transition = ShowScreen(EScreen.TransitionScreen) as TransitionScreen;
			m_IsInitialized = true;
		}

		/// <summary>Update</summary>
		public void Update()
		{
			if(!m_IsInitialized)
			{
				return;
			}

			if (Input.GetKeyDown(KeyCode.Escape))
            {
				OnBackButtonPressed();
            }
		}
		private void OnBackButtonPressed()
        {
			// Walks layers from the highest enum value down, and within each layer from the newest
			// shown screen to the oldest, so the topmost visible screen gets the back press first.
			List<EScreenLayer> layerToTestOrder = Enum.GetValues(typeof(EScreenLayer)).Cast<EScreenLayer>().ToList();
			layerToTestOrder.Reverse();
			for (int i = 0; i < layerToTestOrder.Count; i++)
			{
				List<BaseScreen> layerScreenOrder = GetShowedScreensByLayer(layerToTestOrder[i]);
				layerScreenOrder.Reverse();
				for (int j = 0; j < layerScreenOrder.Count; j++)
				{
					if (!layerScreenOrder[j].gameObject.activeSelf)
					{
						continue;
					}
					// The debug screen is never offered the back press.
					if(layerScreenOrder[j].ScreenEnumValue == EScreen.DebugScreen)
                    {
						continue;
                    }

					// A screen that blocks back navigation, or reports the press as handled, ends
					// the search; a screen returning false lets older screens and lower layers try
					// next.
					if (layerScreenOrder[j].PreventBackButtonTransition
						|| layerScreenOrder[j].OnBackButtonClick())
					{
						return;
					}
				}
			}
        }
		/// <summary>
		/// Builds a fresh list on each call, so reversing it in OnBackButtonPressed leaves
		/// m_ShowedScreensOrder untouched.
		/// </summary>
		private List<BaseScreen> GetShowedScreensByLayer(EScreenLayer aLayer)
		{
			List<BaseScreen> results = new List<BaseScreen>();
			foreach(BaseScreen screen in m_ShowedScreensOrder)
			{
				if(ScreenMap.GetScreenElement(screen.ScreenEnumValue).ScreenLayer == aLayer)
				{
					results.Add(screen);
				}
			}
			return results;
		}
		#endregion

		#region Layer Hierarchy methods

		/// <summary>Create the layer structure</summary>
		private void CreateLayerHierarchy()
		{
			float zPosition = Z_LAYER_OFFSET;

			// Creates one parent per layer in enum order and skips EScreenLayer.Count. ShowScreen
			// indexes m_LayerParent by the layer's numeric value, so that value must equal the
			// layer's position in this list.
			foreach(EScreenLayer layer in Enum.GetValues(typeof(EScreenLayer)))
			{
				if(layer == EScreenLayer.Count)
				{
					continue;
				}

				GameObject layerParent = new GameObject
				{
					name = layer.ToString()
				};
				Transform layerParentTransform = layerParent.transform;
				layerParentTransform.SetParent(transform);
				layerParentTransform.localPosition = new Vector3(0,0,zPosition);
				layerParentTransform.localRotation = Quaternion.identity;
				layerParentTransform.localScale = Vector3.one;
				zPosition += Z_LAYER_OFFSET;

				m_LayerParent.Add(layerParentTransform);
				m_OrderInLayer.Add(layer, 0);
			}
		}

		#endregion

		#region Show methods

		/// <summary>
		/// Creates a new instance on every call, even when one of this type is already shown. Extra
		/// instances are appended to the per-type list, while GetScreen and the enum overload of
		/// HideScreen default to the first one.
		/// </summary>
		public BaseScreen ShowScreen(EScreen aScreen, string aNavAction = "", object aInitInfo = default(object))
		{
			if (ScreenMap == null)
			{
                Debug.LogError("The ScreenMap is null. Can't show screen " + aScreen);
                return null;
			}
			ScreenElement screenElement = ScreenMap.GetScreenElement(aScreen);

			GameObject obj;
			if(screenElement.HasMobileVersion)
			{
				obj = Instantiate(screenElement.MobileScreenObj);
			}
			else
			{
				obj = Instantiate(screenElement.ScreenObj);
			}
				
			BaseScreen screenScript = obj.GetComponent<BaseScreen>();
			if (screenScript == null)
			{
				Debug.LogError("The screen " + aScreen + " has not BaseScreen component. All Screen scripts should inherit BaseScreen.");
				return screenScript;
			}
			// Records the type on the instance; layer lookups and the back-button debug check read
			// this value later.
			screenScript.ScreenEnumValue = aScreen;

			screenScript.transform.SetParent(m_LayerParent[(int) screenElement.ScreenLayer]);
			screenScript.transform.localPosition = Vector3.zero;
			screenScript.transform.localRotation = Quaternion.identity;
			screenScript.transform.localScale = Vector3.one;
            screenScript.InitInfo(aInitInfo);
			Camera currentCamera = screenScript.GetComponentInChildren<Camera>();
			if(currentCamera != null)
			{
				// Depth is the layer index plus 0.01 for each screen already in that layer,
				// counted before this one is registered. For example, layer 2 with three screens
				// already shown gives depth 2.03, so newer screens in a layer render above older
				// ones.
				currentCamera.depth = (int) screenElement.ScreenLayer +
				                      GetScreensInLayerCount(screenElement.ScreenLayer) * 0.01f;
			}
			if(!m_ScreenShown.ContainsKey(aScreen))
			{
				m_ScreenShown.Add(aScreen, new List<BaseScreen>());
			}

			m_ShowedScreensOrder.Add(screenScript);

			//Show the screen
			m_ScreenShown[aScreen].Add(screenScript);

            if (OnScreenShown != null)
            {
				OnScreenShown(aScreen, aNavAction);
            }

			// Auto-focus is queued, not applied, so IsFocusedScreen stays false for this screen
			// until two frame ends have passed.
			if (screenScript.CanBeFocused && screenScript.AutoFocus)
            {
				StartCoroutine(UpdateFocus(-1, screenScript));
            }

			return screenScript;
		}

		/// <summary>
		/// The entry is popped before ShowScreen runs, so it is consumed whatever the show returns.
		/// </summary>
		public BaseScreen ShowLastScreen()
		{
			if(m_ScreenHistory.Count == 0)
			{
				Debug.LogError("ShowLastScreen() Called with no screen in history");
				return null;
			}

			ScreenHistoryData data = m_ScreenHistory.Pop();
			EScreen screen = data.Screen;
			object initInfo = data.InitInfo;

			//Check in the history if we need to have a custom init info
			return ShowScreen(screen, string.Empty, initInfo);
		}

		public bool IsLastShowedScreenFromStack(EScreen aScreen)
		{
			if(m_ScreenHistory.Count == 0)
			{
				return false;
			}

			return m_ScreenHistory.Peek().Screen == aScreen;
		}

		/// <summary>
		/// Removes the newest history entry and returns its screen; on an empty history it logs an
		/// error and returns EScreen.Count.
		/// </summary>
		public EScreen GetLastShowedScreenFromStack()
        {
			if(m_ScreenHistory.Count == 0)
			{
				Debug.LogError("GetLastShowedScreenFromStack() Called with no screen in history");
				return EScreen.Count;
			}

			return m_ScreenHistory.Pop().Screen;
		}
		#endregion
		#region Hide methods

		/// <summary>
		/// Only the first shown instance of the type is tested. The type must have been shown at
		/// least once, because the dictionary indexer throws for a missing key.
		/// </summary>
		public bool IsFocusedScreen(EScreen aScreen)
        {
			List<BaseScreen> screenList = m_ScreenShown[aScreen];
            if (screenList.Count == 0)
            {
				return false;
            }
			return IsFocusedScreen(screenList[0]);
        }
		/// <summary>
		/// True only for the top of the focus stack; a queued focus change counts only after
		/// UpdateFocus applies it.
		/// </summary>
		public bool IsFocusedScreen(BaseScreen aScreen)
		{
			if(m_FocusedScreen.Count == 0)
			{
				return false;
			}

			return aScreen == m_FocusedScreen[m_FocusedScreen.Count - 1];
		}

		/// <summary>Get the count of screen shown in a layer</summary>
		/// <param name="aLayer">The screen layer</param>
		/// <returns>Returns the screen count</returns>
		public int GetScreensInLayerCount(EScreenLayer aLayer)
		{
			int count = 0;

			// A linear pass with one ScreenMap lookup per shown screen; popups deactivated by
			// ChangeScreenCoroutine are still counted.
			foreach (BaseScreen screen in m_ShowedScreensOrder)
			{
                if (ScreenMap.GetScreenElement(screen.ScreenEnumValue).ScreenLayer == aLayer)
                {
                    count++;
                }
			}

			return count;
		}

        /// <summary>
        /// With no exception list, only the first instance of each type is hidden. With a list,
        /// every instance of each type not in it is hidden, walking backwards because each hide
        /// removes from that list. Only list contents change, never dictionary keys, so enumerating
        /// m_ScreenShown stays valid. No history is added.
        /// </summary>
        public void HideAllScreens(List<EScreen> aScreenExceptions = null)
        {
			if(aScreenExceptions == null)
            {
				foreach (KeyValuePair<EScreen, List<BaseScreen>> screenValuePair in m_ScreenShown)
				{
					HideScreenIfShowed(screenValuePair.Key, false);
				}
			}
			else
            {
				foreach (KeyValuePair<EScreen, List<BaseScreen>> screenValuePair in m_ScreenShown)
				{
					if (aScreenExceptions.Contains(screenValuePair.Key))
					{
						continue;
					}
					for (int i = screenValuePair.Value.Count - 1; i >= 0; i--)
					{
						HideScreenIfShowed(screenValuePair.Key, false, screenValuePair.Value[i]);
					}
				}
			}
        }

		/// <summary>
		/// Defaults to the first instance of the type. The type must have been shown at least once;
		/// HideScreenIfShowed checks this first.
		/// </summary>
		public void HideScreen(EScreen aScreen, bool aAddToHistory = false, BaseScreen aScreenScript = null)
		{
			List<BaseScreen> screenList = m_ScreenShown[aScreen];
			if (screenList.Count == 0)
			{
				Debug.LogWarning("Trying to Hide a screen not shown");
				return;
			}

			BaseScreen currScreenScript = aScreenScript == null ? screenList[0] : aScreenScript;
            // A screen that refuses destruction returns before the event, focus, history and
            // bookkeeping steps, so it stays registered as shown.
            if (currScreenScript.PreventScreenDestruction)
            {
                return;
            }


			// Listeners run while the instance is still registered and alive.
			if(OnScreenHidden != null)
            {
				OnScreenHidden(aScreen);
            }

			if (currScreenScript.CanBeFocused)
			{
				int indexToRemove = m_FocusedScreen.FindIndex(x => x == currScreenScript);
				// If the hidden screen is the top of a stack of two or more, the next screen is
				// re-focused later by an UpdateFocus that adds nothing, while the entry itself is
				// removed now. For example, hiding B in [A,B] leaves [A] at once, and A gets
				// OnFocus two frame ends later.
				if (m_FocusedScreen.Count >= 2 && indexToRemove == m_FocusedScreen.Count - 1)
				{
					StartCoroutine(UpdateFocus(-1, null));
				}
				if (indexToRemove >= 0)
				{
					m_FocusedScreen.RemoveAt(indexToRemove);
				}
			}
			// Stores the instance's init info so that ShowLastScreen can re-create it in the same
			// state.
			if (aAddToHistory)
			{
				ScreenHistoryData screenHistoryData = new ScreenHistoryData();
				screenHistoryData.Screen = aScreen;
				screenHistoryData.InitInfo = currScreenScript.InitInfoObj;
				m_ScreenHistory.Push(screenHistoryData);
			}

			// Unity destroys the object at the end of the frame, but the bookkeeping below drops
			// it immediately, so lookups later in the same frame no longer find it.
			Destroy(currScreenScript.gameObject);
			m_ScreenShown[aScreen].Remove(currScreenScript);
			m_ShowedScreensOrder.Remove(currScreenScript);
		}
		/// <summary>
		/// Finds the type whose list holds this instance and hides that exact instance; if no list
		/// contains it, a warning is logged.
		/// </summary>
		public void HideScreen(BaseScreen aScreenScript, bool aAddToHistory = false)
		{
			foreach (KeyValuePair<EScreen, List<BaseScreen>> screenValuePair in m_ScreenShown)
			{
				if(!screenValuePair.Value.Contains(aScreenScript))
				{
					continue;
				}

				HideScreen(screenValuePair.Key, aAddToHistory, aScreenScript);
				return;
			}
			Debug.LogWarning("Trying to Hide a screen not shown");
		}
        /// <summary>
        /// Does nothing when no instance of the type is shown.
        /// </summary>
        public void HideScreenIfShowed(EScreen aScreen, bool aAddToHistory = false, BaseScreen aScreenScript = null)
        {
            if (IsScreenShown(aScreen))
            {
                HideScreen(aScreen, aAddToHistory, aScreenScript);
            }
        }
        public void HideScreenIfShowed(BaseScreen aScreenScript, bool aAddToHistory)
        {
            foreach (KeyValuePair<EScreen, List<BaseScreen>> screenValuePair in m_ScreenShown)
            {
                if (!screenValuePair.Value.Contains(aScreenScript))
                {
                    continue;
                }

                HideScreenIfShowed(screenValuePair.Key, aAddToHistory, aScreenScript);
                return;
            }
        }
        #endregion

        #region Utils
        /// <summary>
        /// The screen to hide must be shown: otherwise GetScreen returns null and the coroutine
        /// fails when it reads that screen's camera.
        /// </summary>
        public void ChangeScreen(EScreen aScreenToShow, EScreen aScreenToHide, EScreenTransition aTransition = EScreenTransition.DefaultTransition, bool aAddToHistory = true, Action aOnTransitionDone = null, object aInitInfo = default(object))
        {
			ChangeScreen(aScreenToShow, GetScreen(aScreenToHide), aTransition, aAddToHistory, aOnTransitionDone, aInitInfo);
        }
        public void ChangeScreen(EScreen aScreenToShow, BaseScreen aScreenToHide, EScreenTransition aTransition = EScreenTransition.DefaultTransition, bool aAddToHistory = true, Action aOnTransitionDone = null, object aInitInfo = default(object))
        {
			StartCoroutine(ChangeScreenCoroutine(aScreenToShow, aScreenToHide, aTransition, aAddToHistory, aOnTransitionDone, aInitInfo));
		}
		/// <summary>
		/// The steps run in this order. The outgoing screen's camera is captured into the
		/// transition sprite, one frame passes, and the sprite is activated. The new screen is then
		/// shown or reactivated, the old one is removed, and only after that does the animation
		/// start and later call aOnTransitionDone.
		/// </summary>
		IEnumerator ChangeScreenCoroutine(EScreen aScreenToShow, BaseScreen aScreenToHide, EScreenTransition aTransition, bool aAddToHistory, Action aOnTransitionDone = null, object aInitInfo = default(object))
		{
			Transition.RenderScreenToSprite(aScreenToHide.GetComponentInChildren<Camera>());
			yield return null;
			if (Transition.ScreenSprite) { Transition.ScreenSprite.gameObject.SetActive(true); }

			if (IsScreenShown(aScreenToShow))
			{
				// An already shown target is only reactivated, so aInitInfo is ignored in that
				// case.
				GetScreen(aScreenToShow).gameObject.SetActive(true);
			}
			else
			{
				ShowScreen(aScreenToShow, string.Empty, aInitInfo);
			}

            ScreenElement screenToHideInfo = ScreenMap.GetScreenElement(aScreenToHide.ScreenEnumValue);
			// Popup-layer screens are deactivated, not destroyed, and are pushed to history
			// without init info whatever aAddToHistory says; they stay in the shown lists.
			if (screenToHideInfo.ScreenLayer ==  EScreenLayer.Popup)
			{
				aScreenToHide.gameObject.SetActive(false);
				m_ScreenHistory.Push(new ScreenHistoryData { Screen = aScreenToHide.ScreenEnumValue });
			}
			else
			{
				HideScreen(aScreenToHide, aAddToHistory);
			}
			// TransitionScreen hides the snapshot sprite as soon as it starts waiting for the
			// animation's end state.
			Transition.TriggerTransition(aTransition, aCallback: ()=>
			{
				aOnTransitionDone?.Invoke();
			});
		}

		/// <summary>Get if a screen is currently shown</summary>
		/// <param name="aScreen">The screen type</param>
		/// <returns>Returns true if the screen is shown, returns false if not</returns>
		public bool IsScreenShown(EScreen aScreen)
		{
			// Types that were shown and then fully hidden keep an empty list, so both the key and
			// the count are checked.
			if(m_ScreenShown.ContainsKey(aScreen))
			{
				List<BaseScreen> screenList = m_ScreenShown[aScreen];
				return screenList.Count != 0;
			}
			return false;
		}

		/// <summary>Get a certain screen if it is shown </summary>
		/// <param name="aScreen">The screen to get</param>
		/// <returns>Returns the screen instance if shown, else returns null</returns>
		public BaseScreen GetScreen(EScreen aScreen)
		{
			if (!m_ScreenShown.ContainsKey(aScreen))
			{
				return null;
			}

			List<BaseScreen> screenList = m_ScreenShown[aScreen];
            if (screenList.Count == 0)
            {
				return null;
			}
			return screenList[0];
		}

		/// <summary>
		/// Returns a new list of every registered instance of every type, deactivated popups
		/// included.
		/// </summary>
		public List<BaseScreen> GetActiveScreens()
        {
			List<BaseScreen> activeScreens = new List<BaseScreen>();
			foreach (EScreen s in m_ScreenShown.Keys)
            {
				activeScreens = activeScreens.Concat(m_ScreenShown[s]).ToList();
            }
			return activeScreens;
        }

		public void FocusScreen(BaseScreen aScreen)
        {
            if (aScreen == null || !aScreen.CanBeFocused)
            {
				return;
            }
			// A screen already on top is left alone unless an unfocus for it is queued. In that
			// case, the UpdateFocus started here runs after the unfocus and puts the screen back
			// on top.
			if(m_FocusedScreen.Count > 0 &&
				m_FocusedScreen[m_FocusedScreen.Count - 1] == aScreen &&
				aScreen != m_PendingUnfocusScreen)
			{
				return;
			}

            m_PendingFocusScreen = aScreen;
            StartCoroutine(UpdateFocus(-1, aScreen));
        }
		public void FocusScreen(EScreen aScreen)
        {
			BaseScreen screen = GetScreen(aScreen);
			FocusScreen(screen);
		}

		public void UnfocusScreen(BaseScreen aScreen)
        {
            if (aScreen == null)
            {
				return;
            }
			bool isPendingForFocus = m_PendingFocusScreen == aScreen;

			// Acts only when the screen is on top of the stack or has a focus queued. The target
			// index is the current top, or one past it while the focus is pending, which is where
			// that earlier queued add will place the screen.
			if((m_FocusedScreen.Count > 0 && m_FocusedScreen[m_FocusedScreen.Count - 1] == aScreen) ||
				isPendingForFocus)
            {
				m_PendingUnfocusScreen = aScreen;

				int indexToRemove = m_FocusedScreen.Count - 1;
                if (isPendingForFocus)
                {
					indexToRemove++;
				}
				// The screen is also passed as the one to add, so UpdateFocus first moves it to
				// the end and then removes that slot. For example, unfocusing B in [A,B] uses
				// index 1: B is moved to the end, still giving [A,B], then removed, leaving [A],
				// and A receives OnFocus.
				StartCoroutine(UpdateFocus(indexToRemove, aScreen));
			}
        }
		public void UnfocusScreen(EScreen aScreen)
		{
			BaseScreen screen = GetScreen(aScreen);
			UnfocusScreen(screen);
		}


		public bool HasScreenInHistory(EScreen aScreen)
        {
			return m_ScreenHistory.Any(screenHistory => screenHistory.Screen == aScreen);
        }
		/// <summary>
		/// Pops entries until aScreen is on top, then pops that entry too, so the target itself is
		/// removed. For example, the history C, B, A (top first) rewound to B leaves only A. If
		/// aScreen is absent, the history is emptied and the final pop logs an error.
		/// </summary>
		public void RewindHistoryTo(EScreen aScreen)
        {
			while (!IsLastShowedScreenFromStack(aScreen)
					&& m_ScreenHistory.Any())
            {
				GetLastShowedScreenFromStack();
			}
			GetLastShowedScreenFromStack();
		}


        #endregion

        /// <summary>
        /// Waits for two frame ends and then applies the change. aAddScreen is moved to the end, or
        /// appended there. The slot at aRemoveIndex is removed when in range, and the new top
        /// receives OnFocus. A value of -1 means nothing to remove, and a null aAddScreen means
        /// nothing to add.
        /// </summary>
        IEnumerator UpdateFocus(int aRemoveIndex, BaseScreen aAddScreen)
        {
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();

			if (aAddScreen != null)
            {
				int index = m_FocusedScreen.IndexOf(aAddScreen);
				if (index >= 0)
                {
					m_FocusedScreen.RemoveAt(index);
				}
				m_FocusedScreen.Add(aAddScreen);
            }
			if(aRemoveIndex != -1 && aRemoveIndex < m_FocusedScreen.Count)
			{
				m_FocusedScreen.RemoveAt(aRemoveIndex);
			}

			if (m_FocusedScreen.Count >= 1)
			{
				m_FocusedScreen[m_FocusedScreen.Count - 1].OnFocus();
			}

			// Every finished UpdateFocus clears both markers, including runs started for other
			// screens.
			m_PendingUnfocusScreen = null;
			m_PendingFocusScreen = null;
        }
    }
}
