/*
 * Fills the hover tooltip for an action element. The action type picks which Inspector list to
 * search, the matching entry's localization IDs give the title and description, and that
 * category's colours tint every background image and shadow. Each call then passes the same action
 * and element type to the player leaderboard, which shows or hides itself accordingly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using LorvaTor.Localization;

/// <summary>
/// Localization keys for a tooltip's title and description; subclasses add the enum used to find
/// the entry.
/// </summary>
public abstract class TooltipInfo
{
    public string TitleLocId;
    public string DescriptionLocId;
}

[Serializable]
public class StandardProjectTooltipInfo : TooltipInfo
{
    public EStandardProject StandardProjectType;
}

[Serializable]
public class MilestoneTooltipInfo : TooltipInfo
{
    public EMilestoneType MilestoneType;
}

[Serializable]
public class AwardTooltipInfo : TooltipInfo
{
    public EAwardType AwardType;
}

public class TooltipPanel : TogglePanel
{
    [Header("Text and Image Fields")]
    [SerializeField]
    private TextMeshProUGUI TitleText;
    [SerializeField]
    private TextMeshProUGUI DescriptionText;

    [SerializeField]
    private List<Image> BackgroundAndDecorationImages;
    [SerializeField]
    private List<Shadow> BackgroundAndDecorationDropShadows;

    /// <summary>
    /// Each list is searched by its enum field; every category has its own background and shadow
    /// colour pair below.
    /// </summary>
    [Header("StandardProject, Milestone and Award Tooltip Data")]
    [SerializeField]
    private List<StandardProjectTooltipInfo> m_StandardProjectTooltipInfo;
    [SerializeField]
    private List<MilestoneTooltipInfo> m_MilestoneTooltipInfo;
    [SerializeField]
    private List<AwardTooltipInfo> m_AwardTooltipInfo;

    [Header("Standard Project Tooltip Colors")]
    [SerializeField]
    private Color m_StandardProjectBackgroundColor;
    [SerializeField]
    private Color m_StandardProjectShadowColor;

    [Header("Milestone Tooltip Colors")]
    [SerializeField]
    private Color m_MilestoneBackgroundColor;
    [SerializeField]
    private Color m_MilestoneShadowColor;

    [Header("Award Tooltip Colors")]
    [SerializeField]
    private Color m_AwardBackgroundColor;
    [SerializeField]
    private Color m_AwardShadowColor;

    [Header("Player Leaderboard")]
    [SerializeField]
    private PlayerLeaderboardTabs m_PlayerLeaderboardTabs;

    /// <summary>
    /// The int element type is cast to the enum for the action type, e.g. StandardProject with 2
    /// looks up (EStandardProject)2. Unknown action types leave the text as it was, but the
    /// leaderboard is still updated and hides itself.
    /// </summary>
    public void SetTooltipInfo(EActionType aActionType, int aElementType)
    {
        switch (aActionType)
        {
            case EActionType.StandardProject:
                SetStandardProjectTooltipInfo((EStandardProject)aElementType);
                break;
            case EActionType.Milestone:
                SetMilestoneTooltipInfo((EMilestoneType)aElementType);
                break;
            case EActionType.Award:
                SetAwardTooltipInfo((EAwardType)aElementType);
                break;
            default:
                break;
        }

        m_PlayerLeaderboardTabs.SetLeaderboardInfo(aActionType, aElementType);
    }

    public void SetStandardProjectTooltipInfo(EStandardProject aStandardProject)
    {
        // Find returns the first entry of this type, or null if none, and SetInfo reads its IDs
        // directly, so every project that can be hovered needs an entry; the same holds for
        // milestones and awards.
        StandardProjectTooltipInfo tooltip = m_StandardProjectTooltipInfo.Find(x => x.StandardProjectType == aStandardProject);
        SetInfo(tooltip, m_StandardProjectBackgroundColor, m_StandardProjectShadowColor);
    }

    public void SetMilestoneTooltipInfo(EMilestoneType aMilestoneType)
    {
        MilestoneTooltipInfo tooltip = m_MilestoneTooltipInfo.Find(x => x.MilestoneType == aMilestoneType);
        SetInfo(tooltip, m_MilestoneBackgroundColor, m_MilestoneShadowColor);
    }

    public void SetAwardTooltipInfo(EAwardType aAwardType)
    {
        AwardTooltipInfo tooltip = m_AwardTooltipInfo.Find(x => x.AwardType == aAwardType);
        SetInfo(tooltip, m_AwardBackgroundColor, m_AwardShadowColor);
    }

    /// <summary>
    /// One colour goes to all listed images and one to all drop shadows, so the whole tooltip takes
    /// on the category's look.
    /// </summary>
    private void SetInfo(TooltipInfo aTooltipInfo, Color aBackgroundColor, Color aShadowColor)
    {
        TitleText.text = LocalizationInterface.GetLocalizedText(aTooltipInfo.TitleLocId);
        DescriptionText.text = LocalizationInterface.GetLocalizedText(aTooltipInfo.DescriptionLocId);

        foreach (var image in BackgroundAndDecorationImages)
        {
            image.color = aBackgroundColor;
        }

        foreach (var dropShadow in BackgroundAndDecorationDropShadows)
        {
            dropShadow.effectColor = aShadowColor;
        }
    }
}
