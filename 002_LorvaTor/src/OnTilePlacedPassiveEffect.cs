/*
 * Rewards a player when a tile of the configured kind is placed, either by the owner or, if the
 * target is Everyone, by anyone, and optionally only on Mars. A tile matches if its type is any
 * type GridTileTypeHelper derives from the configured type. The gained effects become player
 * actions at activation, and the custom value estimates how many more such tiles can still appear.
 */
using System.Collections.Generic;
using LorvaTor;

public class OnTilePlacedPassiveEffect : PlayerPassiveEffect
{
    private OnTilePlacedEffect m_EffectData;
    private int m_CardID;

    public OnTilePlacedPassiveEffect(int aPlayerID, int aCardID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        m_EffectData = aEffectData as OnTilePlacedEffect;
        m_CardID = aCardID;
    }

    protected override void ActivatePassiveEffect()
    {
        // At AI level 2 or higher, and only for a specific tile type, the tile placement bonus for
        // that type is also raised.
        if ((int)MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).AIAgent.AILevel >= 2 && m_EffectData.TileType != EGridTileType.Normal)
        {
            m_PlayerBoardData.PlayerDynamicValues.IncrementTilePlacementBonusByTileType(m_EffectData.TileType, m_EffectData.TilePlacedBonusModifier.BonusValue);
        }

        PlayerActionCreationArgs lPlayerActionCreationArgs = new PlayerActionCreationArgs()
        {
            PlayerID = PlayerID,
            CardID = m_CardID
        };

        //create player actions normally.
        for (int i = 0; i < m_EffectData.GainedEffects.Count; i++)
        {
            TM_CardEffect lNextGainedCardEffect = m_EffectData.GainedEffects[i];
            PlayerAction lNextPlayerAction = lNextGainedCardEffect.CreatePlayerAction(lPlayerActionCreationArgs);
            AddPlayerAction(lNextPlayerAction);
        }
    }

    private void OnTilePlacedHandler(TM_GridSlotTileData aTileSlotData)
    {
        if (PlayerID != aTileSlotData.PlacedTile.OwnerID && !m_EffectData.Target.Equals(ECardTarget.Everyone))
            return;

        if (m_EffectData.MarsOnly && !aTileSlotData.IsOnMars())
            return;

        // A placed tile whose type is not in the derived list is ignored; each match adds one
        // trigger.
        List<EGridTileType> lDerivedTileTypes = GridTileTypeHelper.GetDerivedTileTypes(m_EffectData.TileType);
        if (!lDerivedTileTypes.Contains(aTileSlotData.PlacedTile.TileType))
            return;

        TriggerEffect();
    }

    protected override float GetPassiveEffectCustomValue()
    {
        float lCustomValue = 0f;

        switch(m_EffectData.TileType)
        {
            case EGridTileType.Ocean:
            case EGridTileType.Flooding:
                // Ocean and flooding tiles are valued by the ocean steps left; for example, a
                // maximum of 9 and a current value of 3 gives 6.
                lCustomValue = MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.MaxValue - MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.Value;
                break;
            case EGridTileType.City:
            case EGridTileType.Greenery:
            case EGridTileType.Capital:
                // City, greenery and capital tiles use GenLeftMultiplier; any other tile type
                // stays at 0 and so scores 0.
                lCustomValue = m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
                break;
        }

        for (int lIndex = 0; lIndex < m_EffectData.GainedEffects.Count; lIndex++)
        {
            TM_CardEffect lNextGainedEffect = m_EffectData.GainedEffects[lIndex];
            switch (lNextGainedEffect.EffectType)
            {
                case ECardEffect.IncreaseResource:
                    IncreaseResourceEffect lNextIncreaseEffect = lNextGainedEffect as IncreaseResourceEffect;
                    // Each IncreaseResource gain multiplies rather than adds: 6 remaining oceans
                    // with a gain of 2 at weight 1 give 12, and a second gain multiplies again.
                    lCustomValue *= lNextIncreaseEffect.Value * m_PlayerBoardData.PlayerDynamicValues.GetResourceValueByType(lNextIncreaseEffect.ResourceType, lNextIncreaseEffect.IsResourceProduction);
                    break;
            }
        }

        return lCustomValue;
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
