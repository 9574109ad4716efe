/*
 * Card action that raises a global parameter: CreatePlayerAction creates an
 * IncreaseGlobalParameterPlayerAction for the player with the chosen parameter and the inherited
 * Value as the amount, and GetPlayerActionName reports that type.
 */
using System;
using UnityEngine;

[Serializable]
public class IncreaseGlobalParameterAction : TM_CardAction
{
    /// <summary>
    /// Chooses which global parameter the created player action raises.
    /// </summary>
    public EGlobalParameter GlobalResourceType;

    TM_PlayerBoardData m_BoardData;
    private bool IncreaseGlobalParameter(TM_GlobalParameterData parameter)
    {
        bool result = (parameter.GetNumberOfIncreases() + Value) > parameter.GetMaxNumberOfIncreases();

        if (result == false)
        {
            parameter.IncreaseValue(Value);
            m_BoardData.IncreaseTerraformingRating(Value);
            return true;
        }

        int amout = parameter.GetMaxNumberOfIncreases() - parameter.GetNumberOfIncreases();
        parameter.IncreaseValue(amout);
        m_BoardData.IncreaseTerraformingRating(amout);
        return false;
    }


    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        IncreaseGlobalParameterPlayerAction newPA = new IncreaseGlobalParameterPlayerAction(aArgs.PlayerID, GlobalResourceType, Value);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(IncreaseGlobalParameterPlayerAction).Name;
    }

}
