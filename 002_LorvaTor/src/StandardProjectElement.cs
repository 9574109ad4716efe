/*
 * Standard project row. It supplies the project type, takes its cost from the local player's board
 * data and adds per-project availability rules on top of the base checks. While hovered it
 * highlights the global parameter the project affects on the HUD.
 */
using UnityEngine;

public class StandardProjectElement : ActionElementBase
{
    [Header("Element Type")]
    [SerializeField]
    private EStandardProject StandardProjectType;

    protected override EActionType GetActionType()
    {
        return EActionType.StandardProject;
    }

    protected override int GetElementType()
    {
        return (int)StandardProjectType;
    }

    /// <summary>
    /// SellPatents needs a card in hand; Asteroid and Aquifer need temperature or ocean level below
    /// its maximum. Greenery needs a free greenery slot for the current player, PowerPlant and City
    /// add no rule, and unlisted types are disabled.
    /// </summary>
    protected override bool IsEnabledSpecific()
    {
        TM_Player player = GameManager.Instance.Game.GameInfo.CurrentPlayer;
        TM_GameData gameData = GameManager.Instance.Game.GameData;
        TM_PlayerBoardData playerData = gameData.GetPlayerBoardData(player.LocalID);
        TM_GameBoardData gameBoard = gameData.BoardData;

        switch (StandardProjectType)
        {
            case EStandardProject.SellPatents:
                return playerData.HandCards.Count > 0;
            case EStandardProject.Asteroid:
                return gameData.TemperatureLevel.Value != gameData.TemperatureLevel.MaxValue;
            case EStandardProject.Aquifer:
                return gameData.OceanLevel.Value != gameData.OceanLevel.MaxValue;
            case EStandardProject.Greenery:
                return gameBoard.GetAvailableGreenerySlots(player.LocalID).Count > 0;
            case EStandardProject.PowerPlant:
            case EStandardProject.City:
                return true;
            default:
                string error = string.Format("Unable to handle an unimplemented Standard Project: {0}", StandardProjectType);
                return false;
            }
    }

    protected override int GetCost()
    {
        TM_Player player = GameManager.Instance.Game.GameInfo.GetMyPlayer();
        TM_PlayerBoardData data = GameManager.Instance.Game.GameData.GetPlayerBoardData(player.LocalID);

        return data.GetStandardProjectCost(StandardProjectType);
    }

    protected override void OnSelectionChanged(bool aIsSelelected)
    {
        // Asteroid shows the temperature gauge and Greenery the oxygen gauge while hovered, and
        // clears them on exit; other projects change nothing on the HUD.
        base.OnSelectionChanged(aIsSelelected);

        switch (StandardProjectType)
        {
            case EStandardProject.Asteroid:
                GameManager.Instance.Game.HUD.ShowAffectedGlobalParams(EGlobalParameter.TemperatureLevel, aIsSelelected);
                break;
            case EStandardProject.Greenery:
                GameManager.Instance.Game.HUD.ShowAffectedGlobalParams(EGlobalParameter.OxygenLevel, aIsSelelected);
                break;
        }
    }
}
