/*
 * Effect counterpart of IncreaseResourceAction with its own Value field: it always creates an
 * IncreaseResourcePlayerAction from the resource type, production flag and amount.
 */
using System;
using UnityEngine;

[Serializable]
public class IncreaseResourceEffect : TM_CardEffect
{
    public EResourceType ResourceType;
    public bool IsResourceProduction;
    public int Value;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        IncreaseResourcePlayerAction newPA = new IncreaseResourcePlayerAction(aArgs.PlayerID, ResourceType, IsResourceProduction, Value);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(IncreaseResourcePlayerAction).Name;
    }
}
