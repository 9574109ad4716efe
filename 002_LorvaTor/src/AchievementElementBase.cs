/*
 * Drives one achievement entry in an action panel. It picks the entry's cost, decides whether the
 * entry can be bought, and switches to a completed look showing the buyer's colour and corporation
 * icon. Subclasses supply the data through the abstract getters. UpdateElement runs the base
 * refresh first and then the completion check, which stores its result in m_IsCompleted so that
 * OnSelectionChanged can hide the highlight while the entry is selected.
 */
using System.Collections.Generic;
using Eppy;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class AchievementElementBase : ActionElementBase
{
	[Header("Completed Panel")] [SerializeField] private GameObject CompletedPanel = default;
	[SerializeField] private Image PlayerUsageIndicatorImage = default;
	[SerializeField] private Image CorporationImage = default;

	[Header("Completed Highlight")] [SerializeField] private GameObject CompletedHighlight = default;
	[Header("Completed")] [SerializeField] private GameObject CompletedBackground = default;
	
	/// <summary>
	/// Starts false, so the completed panel, highlight and background keep their scene state until
	/// a refresh first finds a buyer and flips this flag.
	/// </summary>
	private bool m_IsCompleted;

	#region AbstractGetter

	protected abstract IEnumerable<Tuple<int, int>> GetAchievements();
	protected abstract int GetPurchasedAmount();
	protected abstract List<int> GetCostList();
	protected abstract int GetPurchasedAchievement();

	protected abstract bool HasAvailableAchievements();

	#endregion

	/// <summary>
	/// Returns Item2 of the first non-null pair whose Item1 equals this element's type, or -1 when
	/// none matches; -1 means the entry has not been bought.
	/// </summary>
	private int GetBuyerLocalID()
	{
		IEnumerable<Tuple<int, int>> achievementList = GetAchievements();

		int localID = -1;

		foreach (Tuple<int, int> achievement in achievementList)
		{
			if (achievement != null && achievement.Item1 == GetElementType())
			{
				localID = achievement.Item2;
				break;
			}
		}

		return localID;
	}

	protected override void OnSelectionChanged(bool IsSelected)
	{
		CompletedHighlight.SetActive(m_IsCompleted && !IsSelected);
	}

	protected override int GetCost()
	{
		List<int> costList = GetCostList();
		int purchasedAmount = GetPurchasedAmount();
		int binaryValueAmount = BitMaskHelper.GetBinaryValueAmount(purchasedAmount);
		// Clamps the index to the last cost. For example, with three costs and a computed value of
		// 5, the index becomes 2.
		binaryValueAmount = Mathf.Min(binaryValueAmount, costList.Count - 1);
		return costList[binaryValueAmount];
	}

	protected override bool IsEnabledSpecific()
	{
		int purchasedProject = GetPurchasedAchievement();
		int standardProject = GetElementType();
		EActionType type = GetActionType();
		
		// The entry can be bought only while achievements remain, this element's flag is absent
		// from the purchased mask, and AchievementHandler reports its requirement met.
		return HasAvailableAchievements() && !BitMaskHelper.HasFlags(purchasedProject, standardProject) && AchievementHandler.HasRequirement(type, standardProject);
	}


	public override void UpdateElement()
	{
		base.UpdateElement();
		UpdatePlayerUsagePanel();
	}

	private void UpdatePlayerUsagePanel()
	{
		int localID = GetBuyerLocalID();
		bool wasComplete = m_IsCompleted;
		m_IsCompleted = localID > -1;

		if (wasComplete != m_IsCompleted)
		{
			CompletedPanel.SetActive(m_IsCompleted);
			CompletedHighlight.SetActive(m_IsCompleted);
			CompletedBackground.SetActive(m_IsCompleted);
		}

		if (m_IsCompleted)
		{
			// Inside this branch both arguments are false, so the use and unavailable buttons are
			// hidden once the entry is completed.
			UseButton.gameObject.SetActive(!m_IsCompleted);
			UnavailableButton.gameObject.SetActive(!m_IsCompleted);
			

			TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(localID);

			PlayerColorDefinition playerColorDefinition = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerBoardData.PlayerColor);
			PlayerUsageIndicatorImage.color = playerColorDefinition.MainColor;

			TM_CorporationDataInfo corporationDataInfo = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(playerBoardData.Corporation);

			CorporationImage.sprite = corporationDataInfo.PlayerTabIcon;
		}
	}
}
