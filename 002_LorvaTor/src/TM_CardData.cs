/*
 * Asset describing one card: cost, era, requirements, effects, actions, tags and art. Its
 * zero-padded card number keys every localized text lookup. Its requirement checks ask each
 * requirement in list order and stop at the first one that fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class TM_CardData : ScriptableObject
{
    public int CardId;

    public ECardEra                   Era;
    public int                        Cost;
    public List<TM_CardRequirement>   Requirements = new List<TM_CardRequirement>();

    public bool                CanHoldResource;
    public bool                ContainRulesExceptions;
    public EResourceType       HeldResource;

    public IncreaseVictoryPointEffect       VictoryPointEffect;

    public        List<TM_CardEffect> PassiveEffects   = new List<TM_CardEffect>();
    public        List<TM_CardEffect> ImmediateEffects = new List<TM_CardEffect>();
    public        List<TM_CardAction> Actions          = new List<TM_CardAction>();
    public        ECardColor          Color;

    public        List<ETagType> Tags = new List<ETagType>();

    public Sprite Image;

    public string GetCardNumber()
    {
        // Pads to three digits: 7 becomes "007", 42 becomes "042", and 123 or more is left
        // unpadded.
        return CardId < 100 ? CardId < 10 ? "00" + CardId : "0" + CardId : CardId.ToString();
    }

    public string GetLocalizedName(bool aWithNumber = true)
    {
        // With the number included, the text reads as "042: " followed by the text found under the
        // key Card/cardname_042.
        return (aWithNumber ? GetCardNumber() + ": " : string.Empty) + LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Card/cardname_" + GetCardNumber());
    }

    public string GetLocalizedDescription()
    {
        return LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Card/carddescription_" + GetCardNumber());
    }

    public string GetLocalizedAction()
    {
        return LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Card/cardaction_" + GetCardNumber());
    }

    public string GetLocalizedEffect()
    {
        return LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Card/cardeffect_" + GetCardNumber());
    }

    public string GetLocalizedVictoryPointDescription()
    {
        return LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Card/cardvpdescription_" + GetCardNumber());
    }

    /// <summary>
    /// True only if every requirement's IsValid passes; a card with no requirements passes.
    /// </summary>
    public bool HasRequirement()
    {
        foreach (var requirement in Requirements) {
            if (!requirement.IsValid()) {
                return false;
            }
        }

        return true;
    }
    
    /// <summary>
    /// Same walk over CanFulfillRequirement, returning false at the first requirement reported as
    /// unreachable. An empty list gives true.
    /// </summary>
    public bool CanFulfillRequirements()
    {

        foreach (var requirement in Requirements) {
            if (!requirement.CanFulfillRequirement()) {
                return false;
            }
        }
        return true;
    }

    public override string ToString()
    {
        return GetLocalizedName(true);
    }

    /// <summary>
    /// Only empties the four lists; the requirement, effect and action objects they referenced are
    /// not destroyed here.
    /// </summary>
    public void DeleteAssets()
    {
        Requirements.Clear();
        PassiveEffects.Clear();
        ImmediateEffects.Clear();
        Actions.Clear();
    }
}
