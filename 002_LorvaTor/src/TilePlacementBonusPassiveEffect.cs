/*
 * Rewards the owner when they place a tile on a slot that offers one of the effect's placement
 * bonuses. The IncreaseResource gains become passive actions at activation, and at higher AI
 * levels the effect's bonus values also raise the player's bonus weights. Each qualifying
 * placement adds one trigger.
 */
using System.Collections.Generic;
using LorvaTor;

public class TilePlacementBonusPassiveEffect : PlayerPassiveEffect
{
    private TilePlacementBonusEffect m_EffectData;

    public TilePlacementBonusPassiveEffect(int aPlayerID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        m_EffectData = aEffectData as TilePlacementBonusEffect;
    }

    protected override void ActivatePassiveEffect()
    {
        // At AI level 2 or higher, each TP_Bonuses value is added to the weight of its bonus type.
        if ((int)MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).AIAgent.AILevel >= 2)
        {
            foreach (TilePlacementBonusEffect.TilePlacementBonusValue lBonus in m_EffectData.TP_Bonuses)
            {
                m_PlayerBoardData.PlayerDynamicValues.IncrementBonusValue(lBonus.BonusType, lBonus.Value);
            }
        }

        PlayerActionCreationArgs lPlayerActionCreationArgs = new PlayerActionCreationArgs()
        {
            PlayerID = PlayerID
        };

        //create player actions normally.
        for (int i = 0; i < m_EffectData.GainedEffects.Count; i++)
        {
            TM_CardEffect lNextGainedCardEffect = m_EffectData.GainedEffects[i];
            switch(lNextGainedCardEffect.EffectType)
            {
                case ECardEffect.IncreaseResource:
                    PlayerAction lNextPlayerAction = lNextGainedCardEffect.CreatePlayerAction(lPlayerActionCreationArgs);
                    AddPlayerAction(lNextPlayerAction);
                    break;
            }
        }
    }

    private void OnTilePlacedHandler(TM_GridSlotTileData aTileSlotData)
    {
        // Placements by other players and ReservedForPlayer tiles never trigger the effect.
        if (PlayerID != aTileSlotData.PlacedTile.OwnerID || aTileSlotData.PlacedTile.TileType == EGridTileType.ReservedForPlayer)
            return;

        List<EBonusType> lPlacementBonuses = aTileSlotData.PlacementBonuses;

        for (int lPlacementBonusIndex = 0; lPlacementBonusIndex < m_EffectData.PlacementBonuses.Count; lPlacementBonusIndex++)
        {
            EBonusType lRequiredPlacementBonus = m_EffectData.PlacementBonuses[lPlacementBonusIndex];
            // The break limits it to one trigger per placement, even when several required bonuses
            // are on the slot.
            if (lPlacementBonuses.Contains(lRequiredPlacementBonus))
            {
                TriggerEffect();
                break;
            }
        }
    }

    protected override float GetPassiveEffectCustomValue()
    {
        return 0f;
    }

    protected override void InitializeData()
    {

    }

    protected override void AttachListeners()
    {
        TM_GridSlotTileData.TilePlaced += OnTilePlacedHandler;
    }

    public override void DetachListeners()
    {
        TM_GridSlotTileData.TilePlaced -= OnTilePlacedHandler;
    }
}
