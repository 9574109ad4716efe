/*
 * Compares the current local player's production of ResourceType with Value. It passes when
 * production is strictly above Value with MustBeHigher, or strictly below without it. Equality
 * passes only when CanBeEqual is set.
 */
using System;
using LorvaTor;

[Serializable]
public class ResourceProductionRequirement : TM_CardRequirement
{
    public EResourceType ResourceType;

    public override bool IsValid()
    {
        int localPlayerId = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
        TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(localPlayerId);

        int resourceProd = playerBoardData.ResourceBank[ResourceType].ProductionQuantity;

        // With Value 2 and MustBeHigher set, production 3 passes, 2 passes only with CanBeEqual,
        // and 1 fails.
        if ((MustBeHigher && resourceProd > Value)
            || (!MustBeHigher && resourceProd < Value)
            || (CanBeEqual && resourceProd == Value)) {
            return true;
        }

        return false;
    }

    public override bool CanFulfillRequirement()
    {
        return true;
    }
}
