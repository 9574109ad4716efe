/*
 * Sets every tutorial scrollbar of the configured type found under the active screens to
 * ScrollValue, then is satisfied at once.
 */
using LorvaTor;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using System.Linq;
using UnityEngine;

public class ScrollbarDependency : TutorialDependency
{
	public float ScrollValue;
	public ETutorialScrollbarType ScrollbarType;

	protected override void Initialize()
	{
		TM_TutorialStep vCurrentStep = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;

		var vActiveScreens = MonoSingleton<ScreenManager>.Instance.GetActiveScreens();
		for (int i = 0; i < vActiveScreens.Count; i++)
		{
			// The true argument includes inactive children, so scrollbars on disabled objects are
			// set as well.
			var vScrollbarList = vActiveScreens[i].transform.GetComponentsInChildren<TutorialScrollbar>(true).ToList();

			foreach (TutorialScrollbar vScrollbar in vScrollbarList)
			{
				// Every matching scrollbar on every active screen receives the same value.
				if (vScrollbar != null && vScrollbar.ScrollbarType == ScrollbarType)
				{
					vScrollbar.Scrollbar.value = ScrollValue;
				}
			}
		}

		IsSatisfied = true;
	}

	public override void Cease()
	{
	}
}
