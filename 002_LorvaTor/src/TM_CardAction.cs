/*
 * ScriptableObject base for card actions; subclasses override both methods, and the defaults log
 * an error and return null or an empty name.
 */
using UnityEngine;

public abstract class TM_CardAction : ScriptableObject, IPlayerActionCreator
{
    public ECardAction ActionType;
    public bool IsBluePlayerAction;
    /// <summary>
    /// Shared amount that many subclasses pass as their count or quantity.
    /// </summary>
    public int Value;
    public bool CanBeRemoved = true;

    public virtual PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        Debug.LogErrorFormat("{0} hasn't overloaded CreatePlayerAction", GetType().Name);
        return null;
    }

    public virtual string GetPlayerActionName()
    {
        Debug.LogErrorFormat("{0} hasn't overridden GetPlayerActionName", GetType().Name);
        return string.Empty;
    }

}
