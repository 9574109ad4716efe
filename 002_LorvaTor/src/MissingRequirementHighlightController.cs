/*
 * Collects what keeps a card from being played, so the base DispatchHighlights can mark the
 * missing items on the HUD. The constructor first checks the player's stored action for this card
 * for failing child actions. It then checks the card's unmet requirements, and finally whether the
 * card is affordable. Only the resource dictionaries, the global parameters and the tag count are
 * filled, so only those highlights fire. The overrides send the same data to the HUD's
 * missing-item calls.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

public class MissingRequirementHighlightController : BaseCardHighlightController
{
    public MissingRequirementHighlightController(int aPlayerID, TM_CardData aCardData, bool aCanAffordCard) : base(aPlayerID, aCardData)
    {
        // The action bank's result is used without a null check, so the card must have a
        // registered player action for this player.
        var action = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID).PlayerActionBank.GetCardPlayerAction(aCardData.CardId);
        SearchFailedActions(action);

        SearchFailedRequirements(aCardData.Requirements);

        if (aCanAffordCard == false)
        {
            // -1 MegaCredit is only a marker: the non-empty dictionary is what triggers the
            // highlight.
            AddResourceToDictionary(EResourceType.MegaCredit, false, -1);
        }
    }

    /// <summary>
    /// This is set when a failed tile requirement is for a non-ocean tile, which has no global
    /// parameter to mark.
    /// </summary>
    public bool CardTopTabComponent { get; protected set; } = false;
    
    private void SearchFailedRequirements(List<TM_CardRequirement> aRequirements)
    {
        for (int i = 0; i < aRequirements.Count; i++)
        {
            if (!aRequirements[i].IsValid())
            {
                switch (aRequirements[i].RequirementType)
                {
                    case ECardRequirement.GlobalParameterValue:
                        GlobalParameterRequirement globalParamRequirement = aRequirements[i] as GlobalParameterRequirement;
                        // Adds 1 per failed requirement as a marker; the override below ignores
                        // the amount.
                        AddGlobalParamToDictionary(globalParamRequirement.GlobalParameter, 1);
                        break;
                    case ECardRequirement.TilePlacedQuantity:
                        AmountTilePlacedRequirement tileRequirement = aRequirements[i] as AmountTilePlacedRequirement;
                        if(tileRequirement.TileType == EGridTileType.Ocean)
                        {
                            AddGlobalParamToDictionary(EGlobalParameter.OceanLevel, 1);
                        }
                        else
                        {
                            CardTopTabComponent = true;
                        }
                        break;
                    case ECardRequirement.Tags:
                        TagRequirement tagRequirement = aRequirements[i] as TagRequirement;
                        m_NumTags += tagRequirement.Value;
                        break;
                    case ECardRequirement.ResourceProductionRequirement:
                        ResourceProductionRequirement productionRequirement = aRequirements[i] as ResourceProductionRequirement;
                        AddResourceToDictionary(productionRequirement.ResourceType, true, productionRequirement.Value);
                        break;
                }
            }
        }
    }

    private void SearchFailedActions(PlayerAction aPlayerAction)
    {
        for (int i = 0; i < aPlayerAction.ChildActions.Count; i++)
        {
            // A child is reported only when it fails and its parent is mandatory. The recursion
            // visits every child regardless, so failing children of mandatory actions are found at
            // any depth.
            if(!aPlayerAction.ChildActions[i].CanPlayAction() && aPlayerAction.IsMandatory)
            {
                HandleFailedAction(aPlayerAction.ChildActions[i]);
            }
            SearchFailedActions(aPlayerAction.ChildActions[i]);
        }
    }

    private void HandleFailedAction(PlayerAction aPlayerAction)
    {
        if(aPlayerAction is IncreaseResourcePlayerAction)
        {
            IncreaseResourcePlayerAction resourceAction = aPlayerAction as IncreaseResourcePlayerAction;
            AddResourceToDictionary(resourceAction.ResourceType, resourceAction.IsProdResource, resourceAction.Quantity);
        }
        else
        {
            // Any other action type only logs and adds nothing to highlight.
            Debug.Log("[CardHighlightController-HandleFailedAction] Action not handled: " + aPlayerAction.GetActionNameInfo());
        }
    }

    #region Overrides
    protected override void HighlightTags(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightMissingTags(aHighlight);
    }
    
    protected override void HighlightGlobalParameters(bool aHighlight)
    {
        foreach (KeyValuePair<EGlobalParameter, int> globalParameter in m_GlobalParameters)
        {
            // Unlike the base version, no amounts are passed; only which parameters failed
            // matters.
            GameManager.Instance.Game.HUD.ShowMissingGlobalParams(globalParameter.Key, aHighlight);
        }
    }

    protected override void HighlightResources(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightMissingRequiredResources(aHighlight, false, m_Resources);
    }

    protected override void HighlightProductionResources(bool aHighlight)
    {
        GameManager.Instance.Game.HUD.PlayerTray.HighlightMissingRequiredResources(aHighlight, true, m_ProductionResources);
    }
    #endregion
}
