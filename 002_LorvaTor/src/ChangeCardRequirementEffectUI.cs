/*
 * Displays a requirement-change effect by looking up a prefab for the requirement being changed,
 * spawning it under this object and letting its BaseEffectReqUI component render the effect.
 * Nothing is shown when no prefab is found.
 */
using UnityEngine;

public class ChangeCardRequirementEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private CardRequirementEffectUIDataSet m_CardRequirementEffectUIDataSet;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        ChangeRequirementEffect changeReqEffect = aCardEffect as ChangeRequirementEffect;
        if (changeReqEffect == null)
        {
            return;
        }

        GameObject curReqPrefab = m_CardRequirementEffectUIDataSet.GetCardRequirementPrefabByRequirement(changeReqEffect.RequirementToChange);
        if (curReqPrefab != null)
        {
            GameObject curReq = Instantiate(curReqPrefab, transform);
            BaseEffectReqUI curReqComp = curReq.GetComponent<BaseEffectReqUI>();
            curReqComp.ConfigureEffectRequirementUI(changeReqEffect);
        }
    }
}
