/*
 * Shows an on-tile-placed effect: the tile type in the tile widget, the gained effects through the
 * nested controller, and a red border when the target is anything other than Self.
 */
using UnityEngine;

public class OnTilePlacedEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private CardEffectController m_CardEffectController;

    [SerializeField]
    private CardTileUI m_CardTile;

    [SerializeField]
    private GameObject m_RedBorder;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        OnTilePlacedEffect onTilePlacedEffect = aCardEffect as OnTilePlacedEffect;
        if (onTilePlacedEffect == null)
        {
            return;
        }

        m_RedBorder.SetActive(!(onTilePlacedEffect.Target == ECardTarget.Self));
        m_CardTile.SetTile(onTilePlacedEffect.TileType);
        m_CardEffectController.ConfigureEffects(onTilePlacedEffect.GainedEffects);
    }
}
