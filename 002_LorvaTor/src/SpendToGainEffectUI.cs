/*
 * Renders a spend-to-gain effect by passing its spending effects and its resulting effects to two
 * CardEffectControllers.
 */
using UnityEngine;

public class SpendToGainEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private CardEffectController m_SpendEffectController;
    [SerializeField]
    private CardEffectController m_GainEffectController;

    #region Public Methods

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        var specialEffect = aCardEffect as SpendToGainEffect;
        if (specialEffect == null)
        {
            return;
        }

        // A controller whose GameObject is inactive is skipped, so a prefab can hide either side
        // by deactivating it.
        if(m_SpendEffectController.gameObject.activeSelf)
        { 
            m_SpendEffectController.ConfigureEffects(specialEffect.SpendingEffects);
        }
        if (m_GainEffectController.gameObject.activeSelf)
        {
            m_GainEffectController.ConfigureEffects(specialEffect.ResultingEffects);
        }
    }

    #endregion

}
