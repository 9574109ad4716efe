/*
 * Card effect whose passive form is a ViralEnhancersPassiveEffect built from the player id, the
 * card id and this asset.
 */
using System;

[Serializable]
public class ViralEnhancersEffect : TM_CardEffect
{
    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        var viralEnhancersEffect = new ViralEnhancersPassiveEffect(aArgs.PlayerID, aArgs.CardID, this);

        return viralEnhancersEffect;
    }
}
