/*
 * Serializable settings for one game variant: starting production level, starting terraforming
 * rating, and the card and corporation decks it uses.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;


[Serializable]
public class GameVariantDataInfo {
    public EGameVariant VariantType;

    /// <summary>
    /// Unity does not save this with the asset, and it has no initializer, so it stays null until
    /// code assigns it.
    /// </summary>
    [NonSerialized]
    public List<int> CardsToAvoidInDeck;

    public int         InitialProductionLevel;
    public int         StartingTerraformingRating;

    [SerializeField] bool ShowInfoInDataSet;
    public List<ECardDeckId> CardDecksUsed = new List<ECardDeckId>();
    public List<ECorporationDeckId> CorporationDecksUsed = new List<ECorporationDeckId>();

    public GameVariantDataInfo (EGameVariant aVariantType) {
        VariantType = aVariantType;
    }
}
