/*
 * Asset of starting and per-generation setup numbers; the initializers are defaults for new
 * assets, and values saved in the asset replace them.
 */
using UnityEngine;

public class TM_InitializationDataSet : ScriptableObject
{
    public int CardPurchaseCost = 3;
    public int AmountOfStartingCards = 10;
    public int AmountOfCardsPerGeneration = 4;
    public int StartingTerraformingRating = 20;
    public int StartingResourceProduction = 1;
    public int SellPatentCost = 1;
}
