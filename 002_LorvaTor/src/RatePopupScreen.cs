/*
 * Each rating popup button passes the choice to the matching RatingPopup handler and then hides
 * this screen through ScreenManager.
 */
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;


public class RatePopupScreen: BaseScreen
{
	public void OnRateNowTriggered()
	{
		RatingPopup.OnRateNow();
		MonoSingleton<ScreenManager>.Instance.HideScreen(this, false);
	}

	public void OnAskMeLaterTriggered()
	{
		RatingPopup.OnLater();
		MonoSingleton<ScreenManager>.Instance.HideScreen(this, false);

	}

	public void OnNoThanksTriggered()
	{
		RatingPopup.OnNoThanks();
		MonoSingleton<ScreenManager>.Instance.HideScreen(this, false);
	}
}
