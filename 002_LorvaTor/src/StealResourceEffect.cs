/*
 * Card effect that builds a StealResourcePlayerAction for the acting player from its configured
 * resource type, production flag, amount and keep flag, plus the Target it inherits.
 */
using System;
using LorvaTor;

[Serializable]
public class StealResourceEffect : TM_CardEffect
{
    public EResourceType ResourceType;
    public bool          IsResourceProduction;
    public int           Value;
    public bool          KeepResource;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        var stealResourcePlayerAction = new StealResourcePlayerAction(aArgs.PlayerID, ResourceType,
                                                                      IsResourceProduction, Value,
                                                                      KeepResource, Target);
        return stealResourcePlayerAction;
    }

    public override string GetPlayerActionName()
    {
        // The name is taken from the action class, so it matches the type that CreatePlayerAction
        // builds.
        return typeof(StealResourcePlayerAction).Name;
    }
}
