/*
 * Works out from a card's data which parts of the acting player's HUD the card would change, so
 * the base DispatchHighlights can light them up. The constructor walks the immediate effects, then
 * the actions, then adds the passive effect count and the victory point amount. All findings go
 * into the shared counters and dictionaries, with amounts of the same type summed. Some amounts
 * depend on the current game, such as tiles on the board or tags the player holds. These are
 * computed for m_PlayerID at construction and are not refreshed afterwards.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

public class CardHighlightController : BaseCardHighlightController
{
    #region Internal Var
    private int m_PlayerID;
    #endregion
    
    public CardHighlightController(int aPlayerID, TM_CardData aCardData) : base(aPlayerID, aCardData)
    {
        // This is stored before the searches run, because the tile, tag and victory point
        // calculations read it.
        m_PlayerID = aPlayerID;

        SearchEffects(aCardData.ImmediateEffects);
        
        SearchActions(aCardData.Actions);
        
        // Only the count matters here; the passive effects themselves are not inspected.
        m_NumPassiveEffects += aCardData.PassiveEffects.Count;

        if (aCardData.VictoryPointEffect != null)
        {
            HandleVPEffect(aCardData.CardId, aCardData.VictoryPointEffect);
        }
    }
    
    private void HandleVPEffect(int aCardID, IncreaseVictoryPointEffect aVPEffect)
    {
        // These VP types yield 1 here. That is enough to make m_NumVP non-zero and trigger the
        // highlight without computing an amount.
        if (aVPEffect.VPEffect == ECardVPEffect.MustHaveAtLeastXResourcesOnCard || 
            aVPEffect.VPEffect == ECardVPEffect.ByCardResource)
        {
            m_NumVP++;
            return;
        }

        // Other VP types add the computed value. A result of 0 leaves m_NumVP unchanged, so there
        // is no VP highlight unless something else set it.
        m_NumVP += VictoryPointCalculator.CalculateVictoryPoints(m_PlayerID, aCardID, aVPEffect);
    }

    private void SearchActions(List<TM_CardAction> aCardActions)
    {
        for (int i = 0; i < aCardActions.Count; i++)
        {
            // Blue actions are only counted. Their contents are not searched, so their resources
            // are not highlighted one by one.
            if(aCardActions[i].IsBluePlayerAction)
            {
                m_NumBlueActions++;
            }
            else
            {
                switch (aCardActions[i].ActionType)
                {
                    case ECardAction.IncreaseResource:
                        IncreaseResourceAction resourceAction = aCardActions[i] as IncreaseResourceAction;
                        AddResourceToDictionary(resourceAction.ResourceType,resourceAction.IsResourceProduction, resourceAction.Value);
                        break;
                    case ECardAction.IncreaseGlobalParameter:
                        IncreaseGlobalParameterAction globalParamAction = aCardActions[i] as IncreaseGlobalParameterAction;
                        AddGlobalParamToDictionary(globalParamAction.GlobalResourceType, globalParamAction.Value);
                        break;
                    case ECardAction.IncreaseTerraforming:
                        IncreaseTerraformingRatingAction terraformingAction = aCardActions[i] as IncreaseTerraformingRatingAction;
                        m_NumTerraformingRating += terraformingAction.Value;
                        break;
                    case ECardAction.AddTile:
                        AddTileAction tileAction = aCardActions[i] as AddTileAction;
                        // A mining area marks both titanium and steel production with +1; other
                        // tile types add nothing.
                        if(tileAction.TileType == EGridTileType.MiningArea)
                        {
                            AddResourceToDictionary(EResourceType.Titanium, true, 1);
                            AddResourceToDictionary(EResourceType.Steel, true, 1);
                        }
                        break;
                    case ECardAction.GainForTilesInPlay:
                        GainForTilesInPlayAction tilesInPlayAction = aCardActions[i] as GainForTilesInPlayAction;
                        // The amount comes from counting the matching tiles on the board for this
                        // player at construction time.
                        AddResourceToDictionary(tilesInPlayAction.ResourceTypeToGain, tilesInPlayAction.IsProductionResource, PlayerActionQuantityCalculator.CalculateQuantityByTilesOnBoard(tilesInPlayAction.Target, tilesInPlayAction.GridTileType, m_PlayerID, tilesInPlayAction.IsMarsOnly));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The search is recursive: nested choice and spend-to-gain lists follow the same rules, and
    /// their amounts are summed into the same dictionaries. So every alternative of a choice is
    /// highlighted. Effect types not listed are ignored.
    /// </summary>
    private void SearchEffects(List<TM_CardEffect> aCardEffects)
    {
        for (int i = 0; i < aCardEffects.Count; i++)
        {
            switch (aCardEffects[i].EffectType)
            {
                case ECardEffect.IncreaseResource:
                    IncreaseResourceEffect resourceEffect = aCardEffects[i] as IncreaseResourceEffect;
                    AddResourceToDictionary(resourceEffect.ResourceType, resourceEffect.IsResourceProduction, resourceEffect.Value);
                    //to highlight the resources (PlayerTray)
                    break;
                case ECardEffect.IncreaseTerraformingRating:
                    IncreaseTerraformingRatingEffect terraformingEffect = aCardEffects[i] as IncreaseTerraformingRatingEffect;
                    m_NumTerraformingRating += terraformingEffect.Value;
                    //to highlight the tf (CurrentPlayerTab)
                    break;
                case ECardEffect.AddCardToResource:
                    AddResourceToCardEffect cardResourceEffect = aCardEffects[i] as AddResourceToCardEffect;
                    m_NumCardResources += cardResourceEffect.Value;
                    //to highlight the resources (PlayerTray)
                    break;
                case ECardEffect.ActionChoice:
                    ActionChoiceEffect choiceEffect = aCardEffects[i] as ActionChoiceEffect;
                    SearchEffects(choiceEffect.ChoiceEffects);
                    break;
                case ECardEffect.NitrogenRichAsteroid:
                    AddResourceToDictionary(EResourceType.Plant, true, 1);
                    break;
                case ECardEffect.SpendToGain:
                    SpendToGainEffect spendToGainEffect = aCardEffects[i] as SpendToGainEffect;
                    SearchEffects(spendToGainEffect.SpendingEffects);
                    SearchEffects(spendToGainEffect.ResultingEffects);
                    break;
                case ECardEffect.ConvertResource:
                    ConvertResourceEffect convertEffect = aCardEffects[i] as ConvertResourceEffect;
                    // Both sides go into production. If they are the same type, the -1 and +1 sum
                    // to 0, but the entry stays, so the production highlight still fires.
                    AddResourceToDictionary(convertEffect.ResourceToConvert, true, -1);
                    AddResourceToDictionary(convertEffect.ResourceToReceive, true, 1);
                    break;
                case ECardEffect.GainOnTag:
                    GainOnTagEffect gainOnTagEffect = aCardEffects[i] as GainOnTagEffect;
                    for (int j = 0; j < gainOnTagEffect.GainedEffects.Count; j++)
                    {
                        switch (gainOnTagEffect.GainedEffects[j].EffectType)
                        {
                            case ECardEffect.IncreaseResource:
                                IncreaseResourceEffect gainedResourceEffect = gainOnTagEffect.GainedEffects[j] as IncreaseResourceEffect;
                                // With tag counting, the amount is the number of matching tags
                                // rather than the effect's own value. For example, 3 matching tags
                                // add 3 whatever Value is.
                                if(gainOnTagEffect.CalculateWithTags == true)
                                {
                                    AddResourceToDictionary(gainedResourceEffect.ResourceType, gainedResourceEffect.IsResourceProduction, PlayerActionQuantityCalculator.CalculateQuantityByPlayerTags(gainOnTagEffect.Target, gainOnTagEffect.RequiredTags, m_PlayerID));
                                }
                                else
                                {
                                    AddResourceToDictionary(gainedResourceEffect.ResourceType, gainedResourceEffect.IsResourceProduction, gainedResourceEffect.Value);
                                }
                                break;
                            case ECardEffect.IncreaseTerraformingRating:
                                IncreaseTerraformingRatingEffect gainedTerraformingEffect = gainOnTagEffect.GainedEffects[j] as IncreaseTerraformingRatingEffect;
                                // The TR gain scales with the tag count: 3 matching tags and Value
                                // 2 add 6.
                                m_NumTerraformingRating += PlayerActionQuantityCalculator.CalculateQuantityByPlayerTags(gainOnTagEffect.RequiredTags, new List<int> { m_PlayerID }) * gainedTerraformingEffect.Value;
                                break;
                        }
                    }
                    break;
                

            }
        }
    }
}
