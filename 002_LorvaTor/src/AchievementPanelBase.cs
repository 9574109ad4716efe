/*
 * Adds a row of completion indicators to an action panel, refreshed each time the panel is shown.
 * The first N indicators are turned on, where N comes from BitMaskHelper applied to the purchased
 * amount; with N = 2, indicators 0 and 1 light.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

public abstract class AchievementPanelBase : ActionPanelBase
{
	[Header("Sub Header")] [SerializeField] private List<GameObject> AchievementCompletionIndicators;
	
	public override void ShowPanel(bool aValue)
	{
		base.ShowPanel(aValue);
		if (aValue)
		{
			UpdateAchievementCompletionIndicators();
		}
	}

	private void UpdateAchievementCompletionIndicators()
	{
		int achievements = BitMaskHelper.GetBinaryValueAmount(GetPurchasedAmount());
		for (int i = 0; i < AchievementCompletionIndicators.Count; i++)
		{
			AchievementCompletionIndicators[i].SetActive(i < achievements);
		}
	}
	
	protected abstract int GetPurchasedAmount();
}
