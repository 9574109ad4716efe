/*
 * Writes a global parameter modifier as text, taken either from a requirement-change effect or
 * from a raw value such as the one the temporary discount widget passes.
 */
using UnityEngine;
using TMPro;

public class GlobalParameterValueEffectReqUI : BaseEffectReqUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtAmount;

    public override void ConfigureEffectRequirementUI(ChangeRequirementEffect aChangeRequirementEffect)
    {
        m_TxtAmount.text = aChangeRequirementEffect.ValueModifier.ToString();
    }

    public void ConfigureValueModifier(int aValueModifier)
    {
        m_TxtAmount.text = aValueModifier.ToString();
    }
}
