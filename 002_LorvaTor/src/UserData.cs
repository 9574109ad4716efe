/*
 * Serializable per-user statistics and card sorting preferences, saved as part of
 * BaseConfiguration.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UserData
{
    public bool IsTutorialComplete;

    public float TotalTimeInApp;

    public float TotalTimeInGame;

    public List<EGridTileType> UsedTileTypes = new List<EGridTileType>();

    public ESortingMethod CardSortingMethod;

    public ESortingMethod PlayedCardSortingMethod;

    public int CardSortingModifier;

    public int PlayedCardSortingModifier;

    public UserData()
    {
    }
}
