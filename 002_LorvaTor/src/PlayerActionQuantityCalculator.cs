/*
 * Counts board tiles, card resources and player tags for card effects whose amount depends on the
 * game state. Each public method turns a card target (self, opponents or everyone) into a list of
 * local player IDs through GetPlayerIDsByCardTarget, then sums the matching data from the shared
 * GameManager game data. The methods change no game state and can be called in any order.
 */
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PlayerActionQuantityCalculator
{
    /// <summary>
    /// Counts placed tiles of every type GetDerivedTileTypes returns for aGridTileType, optionally
    /// only on Mars slots. The owner filter is skipped for Everyone, so that case counts every
    /// matching placed tile whether owned or not.
    /// </summary>
    public static int CalculateQuantityByTilesOnBoard(ECardTarget aCardTarget, EGridTileType aGridTileType, int aCurrentPlayerID, bool isMarsOnly = false)
    {
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
        List<EGridTileType> tileTypes = GridTileTypeHelper.GetDerivedTileTypes(aGridTileType);
        IEnumerable<TM_GridSlotTileData> placedTiles = boardData.GetPlacedTiles(tileTypes);

        if (isMarsOnly)
        {
            placedTiles = BoardDataUtils.GetMarsSlots(placedTiles);
        }

        // Any other target narrows the tiles to those owned by the resolved players; a target with
        // no matching case yields an empty ID list and so a count of zero.
        if (aCardTarget != ECardTarget.Everyone)
        {
            List<int> playerIDs = GetPlayerIDsByCardTarget(aCardTarget, aCurrentPlayerID);
            placedTiles = BoardDataUtils.GetOwnedPlacedTiles(placedTiles, playerIDs);
        }
        int quantity = placedTiles.Count();
        return quantity;
    }

    public static int CalculateQuantityByCardResource(ECardTarget aCardTarget, int aCardID, EResourceType aResourceType, int aCurrentPlayerID)
    {
        // A real card ID reads that card's stored count from the current player's
        // ResourcesOnCards; aCardTarget and aResourceType are not used on this branch.
        if(aCardID != -1)
        {
            TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aCurrentPlayerID);
            if (playerBoardData.ResourcesOnCards.ContainsKey(aCardID))
            {
                return playerBoardData.ResourcesOnCards[aCardID].Item2;
            }
            else
            {
                TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardID);
                // A card with no entry logs an error and counts as zero instead of throwing on the
                // dictionary lookup.
                Debug.LogError($"ResourcesOnCards key not found for card: {cardData.GetLocalizedName(true)}");
                return 0;
            }
        }
        // A card ID of -1 sums the given resource type over every card of every targeted player.
        return CalculateQuantityByCardResource(GetPlayerIDsByCardTarget(aCardTarget, aCurrentPlayerID), aResourceType);
    }

    public static int CalculateQuantityByPlayerTag(ECardTarget aCardTarget, ETagType aTag, int aCurrentPlayerID)
    {
        return CalculateQuantityByPlayerTag(aTag, GetPlayerIDsByCardTarget(aCardTarget, aCurrentPlayerID));
    }

    public static int CalculateQuantityByPlayerTags(ECardTarget aCardTarget, ETagType aTags, int aCurrentPlayerID)
    {
        return CalculateQuantityByPlayerTags(aTags, GetPlayerIDsByCardTarget(aCardTarget, aCurrentPlayerID));
    }

    /// <summary>
    /// Walks the players in the game data rather than the ID list, so IDs with no board data add
    /// nothing and a duplicated ID is counted once.
    /// </summary>
    public static int CalculateQuantityByPlayerTag(ETagType aTag, List<int> aPlayerIDs)
    {
        int quantity = 0;
        foreach (KeyValuePair<int, TM_PlayerBoardData> pair in GameManager.Instance.Game.GameData.PlayerBoardData)
        {
            if (aPlayerIDs.Contains(pair.Key))
            {
                quantity += pair.Value.TagBank.GetTagQuantity(aTag);
            }
        }
        return quantity;
    }

    /// <summary>
    /// Sums, for each listed player, the quantity of every single ETagType value for which
    /// HasOffsetFlag reports true on aTags, so a combined flag value counts several tags at once.
    /// </summary>
    public static int CalculateQuantityByPlayerTags(ETagType aTags, List<int> aPlayerIDs)
    {
        int quantity = 0;
        var values = System.Enum.GetValues(typeof(ETagType));
        foreach (KeyValuePair<int, TM_PlayerBoardData> pair in GameManager.Instance.Game.GameData.PlayerBoardData)
        {
            if (aPlayerIDs.Contains(pair.Key))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    var tag = (ETagType)values.GetValue(i);
                    if (aTags.HasOffsetFlag(tag))
                    {
                        quantity += pair.Value.TagBank.GetTagQuantity(tag);
                    }
                }
            }
        }
        return quantity;
    }

    /// <summary>
    /// Adds the second tuple item of every card entry whose first item equals aResourceType, across
    /// all given players.
    /// </summary>
    private static int CalculateQuantityByCardResource(List<int> aPlayerIDs, EResourceType aResourceType)
    {
        int quantity = 0;

        for (int i = 0; i < aPlayerIDs.Count; i++)
        {
            TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerIDs[i]);
            foreach (KeyValuePair<int, Eppy.Tuple<EResourceType, int>> pair in playerBoardData.ResourcesOnCards)
            {
                if (pair.Value.Item1 == aResourceType)
                {
                    quantity += pair.Value.Item2;
                }
            }
        }
        return quantity;
    }

    /// <summary>
    /// Maps a card target to local player IDs: Self gives only the current player, Opponents every
    /// other player, Everyone all players. Any other target leaves the list empty.
    /// </summary>
    private static List<int> GetPlayerIDsByCardTarget(ECardTarget aCardTarget, int aCurrentPlayerID)
    {
        List<int> playerIDs = new List<int>();
        switch (aCardTarget)
        {
            case ECardTarget.Self:
                playerIDs.Add(aCurrentPlayerID);
                break;
            case ECardTarget.Opponents:
                playerIDs = GameManager.Instance.Game.GameInfo.GetPlayersLocalIDs().Where((p) => p != aCurrentPlayerID).ToList();
                break;
            case ECardTarget.Everyone:
                playerIDs = GameManager.Instance.Game.GameInfo.GetPlayersLocalIDs();
                break;
        }
        return playerIDs;
    }
}
