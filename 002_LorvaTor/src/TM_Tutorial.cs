/*
 * A Tutorial subclass that holds a tutorial's setup, save and game settings, together with a typed
 * view of its current step.
 */
using UnityEngine;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;

public class TM_Tutorial : Tutorial
{
	#region Serialized Tutorial Variables
	[HideInInspector]
	public TutorialSetup Setup;
	[HideInInspector]
	public TextAsset Save;
	[HideInInspector]
	public TM_CustomSetupData CustomSetupData;
	[HideInInspector]
	public int HumanPlayerId = 1;
	/// <summary>
	/// The default of 30 * 60 evaluates to 1800.
	/// </summary>
	[HideInInspector]
	public int GameTime = 30 * 60;
	[HideInInspector]
	public string TitleLocalization = string.Empty;
	[HideInInspector]
	public LocalGameSave TutorialGameSetup = new LocalGameSave();
	#endregion

	public TM_TutorialStep CurrentTMStep
	{
		get
		{
			if (CurrentStep == null)
			{
				return null;
			}

			// Also returns null when the current step is not a TM_TutorialStep.
			return CurrentStep as TM_TutorialStep;
		}
	}
}
