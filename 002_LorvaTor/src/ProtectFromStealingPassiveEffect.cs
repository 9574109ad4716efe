/*
 * Protects a card, or a list of resources, from being stolen by recording them in the player's
 * passive values during InitializeData. It has no listeners, creates no actions and scores 0.
 */
using System.Collections.Generic;
using LorvaTor;

public class ProtectFromStealingPassiveEffect : PlayerPassiveEffect
{
    private TM_PassiveValues m_PassiveValues;

    private ProtectFromStealingEffect m_EffectData;
    private int m_CardID;

    public ProtectFromStealingPassiveEffect(int aPlayerID, int aCardID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        m_EffectData = aEffectData as ProtectFromStealingEffect;
        m_CardID = aCardID;
    }

    private void AddProtectedResources(List<TM_ResourceData> aProtectedResources)
    {
        for (int i = 0; i < aProtectedResources.Count; i++)
        {
            m_PassiveValues.ProtectedResources.Add(aProtectedResources[i]);
        }
    }

    protected override float GetPassiveEffectCustomValue()
    {
        return 0f;
    }

    protected override void InitializeData()
    {
        // Cached here because AddProtectedResources reads it.
        m_PassiveValues = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(PlayerID).PassiveValues;
        // With ProtectOnCard set, this card is protected as a whole; otherwise each listed
        // resource is added to ProtectedResources.
        if (m_EffectData.ProtectOnCard)
        {
            m_PassiveValues.ProtectedCards.Add(m_CardID);
        }
        else
        {
            AddProtectedResources(m_EffectData.Resources);
        }
    }

    protected override void AttachListeners()
    {

    }

    public override void DetachListeners()
    {
    }
}
