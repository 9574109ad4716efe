/*
 * Passes when the current local player's tag bank holds at least Value tags of TagType, so Value 2
 * passes with 2 or 3 tags. CanFulfillRequirement always reports true.
 */
using System;
using LorvaTor;

[Serializable]
public class TagRequirement : TM_CardRequirement
{
    public ETagType TagType;

    public override bool IsValid()
    {
        TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId);
        if (playerBoardData.TagBank.GetTagQuantity(TagType) < Value) {
            return false;
        }

        return true;
    }

    public override bool CanFulfillRequirement()
    {
        return true;
    }
}
