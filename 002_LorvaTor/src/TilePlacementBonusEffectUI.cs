/*
 * Renders a tile placement bonus effect as a row of bonus resource icons separated by slash
 * prefabs, followed by its gained effects through the CardEffectController.
 */
using UnityEngine;

public class TilePlacementBonusEffectUI : BaseCardEffectUI 
{
    [SerializeField]
    private Transform m_PlacementBonusContainer;
    [SerializeField]
    private BaseResourceUI m_ResourcePrefab;
    [SerializeField]
    private GameObject m_PrefabSlash;
    [SerializeField]
    private CardEffectController m_CardEffectController;

    #region Public Methods

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        var specialEffect = aCardEffect as TilePlacementBonusEffect;
        if (specialEffect == null)
        {
            return;
        }

        for (int i = 0; i < specialEffect.PlacementBonuses.Count; i++)
        {
            var instantiatedResourceObject = Instantiate(m_ResourcePrefab, m_PlacementBonusContainer);
            // Only Steel and Titanium set a resource; any other bonus type still gets an icon,
            // left as the prefab shows it.
            switch (specialEffect.PlacementBonuses[i])
            {
                case EBonusType.Steel:
                    instantiatedResourceObject.SetResource(EResourceType.Steel);
                    break;
                case EBonusType.Titanium:
                    instantiatedResourceObject.SetResource(EResourceType.Titanium);
                    break;
            }
            // A slash follows every icon except the last, so three bonuses give icon / icon /
            // icon.
            if (i < specialEffect.PlacementBonuses.Count - 1)
            {
                Instantiate(m_PrefabSlash, m_PlacementBonusContainer);
            }
        }
        m_CardEffectController.ConfigureEffects(specialEffect.GainedEffects);
    }

    #endregion
}
