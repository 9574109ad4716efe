/*
 * Satisfied when the player clicks a button of the chosen tutorial button type. Initialize scans
 * the buttons under every active screen except the debug, tutorial and game option screens. It
 * keeps the buttons that the current step allows and attaches a click handler to those matching
 * m_ButtonType, and Cease detaches that handler from the same buttons.
 */
using System.Collections.Generic;
using System.Linq;
using LorvaTor.ScreenModule;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LorvaTor;


namespace LorvaTor.TutorialModule
{
	public class ButtonClickDependency : TutorialDependency
	{
		[SerializeField]
		private ETutorialButtonType m_ButtonType = default;
		[SerializeField] 
		private bool m_RemoveListeners = default;

		List<Button> buttonsListenedTo;
		protected override void Initialize()
		{
			TM_TutorialStep TMStep = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
			List<BaseScreen> activeScreens = ScreenManager.Instance.GetActiveScreens();
			buttonsListenedTo = new List<Button>();
			for (var j = 0; j < activeScreens.Count; j++)
			{
				switch (activeScreens[j].ScreenEnumValue)
				{
					case EScreen.DebugScreen:
					case EScreen.TutorialScreen:
					case EScreen.GameOptionScreen:
						continue;
				}

				List<Button> buttons = activeScreens[j].transform.GetComponentsInChildren<Button>(true).ToList();

				foreach (Button button in buttons)
				{
					List<TutorialButton> tutoButtonComponents = button.GetComponents<TutorialButton>().ToList();
					if (tutoButtonComponents.Count <= 0)
					{
						continue;
					}

					// A button passes if any of its TutorialButton components has the step's
					// allowed type, or failing that if any of them is AlwaysKeep; a button with
					// one component of another type and AlwaysKeep false is skipped.
					if (!tutoButtonComponents.Exists(x => x.ButtonType == TMStep.AllowedButton))
					{
						if (!tutoButtonComponents.Exists(x => x.AlwaysKeep))
						{
							continue;
						}
					}
					TutorialButton tutoBtnComp = button.GetComponent<TutorialButton>();
					if (tutoBtnComp != null && tutoBtnComp.ButtonType == m_ButtonType)
					{
						if (m_RemoveListeners)
						{
							button.onClick.RemoveAllListeners();
							for (int i = 0; i < button.onClick.GetPersistentEventCount(); i++)
							{
								button.onClick.SetPersistentListenerState(i, UnityEventCallState.Off);
							}	
						}

						button.onClick.AddListener(OnButtonClick);
						
						// The recorded buttons let Cease remove the handler only from buttons it
						// was added to.
						buttonsListenedTo.Add(button);
					}
					
				}
			}
		}

		public override void Cease()
		{
			foreach (Button buttonListenedTo in buttonsListenedTo)
			{
				if (buttonListenedTo != null)
				{
					buttonListenedTo.onClick.RemoveListener(OnButtonClick);
				}
			}
		}
	
		private void OnButtonClick()
		{
			IsSatisfied = true;
		}
	}
}
