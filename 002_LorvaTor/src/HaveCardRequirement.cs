/*
 * Passes when the current local player's UsedCards contains at least one ID from CardIdList. An
 * empty list never passes, and CanFulfillRequirement always reports true.
 */
using System;
using System.Collections.Generic;
using LorvaTor;

[Serializable]
public class HaveCardRequirement : TM_CardRequirement
{
    public List<int> CardIdList = new List<int>();

    public override bool IsValid()
    {
        TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId);

        foreach (var cardId in CardIdList) {
            // Returns on the first match, so the order of CardIdList does not change the result.
            if (playerBoardData.UsedCards.IndexOf(cardId) != -1) {
                return true;
            }
        }

        return false;
    }

    public override bool CanFulfillRequirement()
    {
        return true;
    }
}
