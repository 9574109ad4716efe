/*
 * Lists every visible achievement as a panel and shows the details of the selected one. Start
 * creates one panel per configuration entry that AchievementManager does not hide, stores it by ID
 * and selects the first. Each selection, from Start or from a click, goes through the panel's
 * button into OnPanelSelected. That method clears the old highlight, records the new ID and fills
 * the detail area through SetData.
 */
using System.Collections.Generic;
using LorvaTor.AchievementModule;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class AchievementScreen : LorvaTor.ScreenModule.BaseScreen
{
	[Header("Achievements")]
	[SerializeField] private AchievementPanel AchievementPanel = default;
	[SerializeField] private Transform AchievementPanelContainer = default;

	[SerializeField] private Image AchievementBigIcon = default;
	[SerializeField] private TextMeshProUGUI AchievementTitle = default;
	[SerializeField] private TextMeshProUGUI AchievementDescription = default;
	[SerializeField] private TextMeshProUGUI AchievementTextProgress = default;
	[SerializeField] private TextMeshProUGUI AchievementTextTotal = default;
	[SerializeField] private Color AchievementCompleted = default;
	[SerializeField] private Color AchievementNotCompleted = default;

	private EAchievementList m_CurrentPanelID;
	/// <summary>
	/// Holds only the panels that were created, so hidden achievements have no key here. Add throws
	/// if two configuration entries share an ID.
	/// </summary>
	private Dictionary<EAchievementList, AchievementPanel> m_PanelDictionary = new Dictionary<EAchievementList, AchievementPanel>();

	private void Start()
	{
		bool aSelected = false;
		
		for (int i = 0; i < ApplicationManager.Instance.Configuration.AchievementProgression.Count; i++)
		{
			AchievementProgression progressionInfo = ApplicationManager.Instance.Configuration.AchievementProgression[i];

			if (AchievementManager.Instance.IsAchievementHidden(progressionInfo.AchievementID))
			{
				continue;
			}

			AchievementPanel panel = Instantiate(AchievementPanel, AchievementPanelContainer);
			panel.Initialize(progressionInfo, OnPanelSelected);

			m_PanelDictionary.Add(progressionInfo.AchievementID, panel);

			if(!aSelected)
			{
				// Runs the panel's click listeners, which call OnPanelSelected and fill the
				// details before the loop continues.
				panel.Select();
				aSelected = true;
			}
		}
	}

	private void SetData(EAchievementList aAchievementType) 
	{
		AchievementBigIcon.sprite = AchievementManager.Instance.GetAchievementIcon(aAchievementType);
		AchievementTitle.text = AchievementManager.Instance.GetAchievementTitle(aAchievementType);
		AchievementDescription.text = AchievementManager.Instance.GetAchievementDescription(aAchievementType);
		AchievementTextProgress.text = AchievementManager.Instance.GetProgressAchievement(aAchievementType).ToString();
		// Progress and total sit in two text fields that read together as, for example, "3 / 10".
		AchievementTextTotal.text = " / " + AchievementManager.Instance.GetNumberOfStepsAchievement(aAchievementType).ToString();

		// Indexes the configuration list by the enum value, so the entry at position
		// (int)aAchievementType must be that same achievement.
		if (ApplicationManager.Instance.Configuration.AchievementProgression[(int)aAchievementType].AchievementActivated)
		{
			AchievementTextProgress.color = AchievementCompleted;
		}
		else
		{
			AchievementTextProgress.color = AchievementNotCompleted;
		}
	}

	public void OnPanelSelected(AchievementPanel aPanel)
	{
		// The first pick starts from the default enum value; if that achievement was hidden it has
		// no panel, and there is no previous highlight to clear.
		if (m_CurrentPanelID != aPanel.AchievementID)
		{
			if (m_PanelDictionary.TryGetValue(m_CurrentPanelID, out AchievementPanel aPreviousPanel))
			{
				aPreviousPanel.OnPanelSelected(aPanel);
			}
			m_CurrentPanelID = aPanel.AchievementID;
		}

		// Runs even when the same panel is picked again, which refreshes its details.
		SetData(m_CurrentPanelID);
	}
}
