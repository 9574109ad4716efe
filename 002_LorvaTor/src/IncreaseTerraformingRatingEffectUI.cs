/*
 * Shows a terraforming rating increase by spawning the rating prefab under this object and giving
 * its CardTerraratingUI component the effect's value.
 */
using UnityEngine;

public class IncreaseTerraformingRatingEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private GameObject m_TerraRatingPrefab;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        IncreaseTerraformingRatingEffect increaseTREffect = aCardEffect as IncreaseTerraformingRatingEffect;
        if (increaseTREffect == null)
        {
            return;
        }

        GameObject curTR = Instantiate(m_TerraRatingPrefab, transform);
        CardTerraratingUI trCard = curTR.GetComponent<CardTerraratingUI>();
        trCard.SetAmount(increaseTREffect.Value);
    }
}
