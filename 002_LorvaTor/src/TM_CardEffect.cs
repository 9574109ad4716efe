/*
 * Base asset for every card effect. Subclasses override only the factory methods they need.
 * Calling a base version of a creator logs an error and returns null. Calling the base name method
 * logs a warning and returns an empty string.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

public abstract class TM_CardEffect : ScriptableObject, IPlayerActionCreator, IPlayerPassiveEffectCreator
{
    public ECardEffect EffectType;
    public                  ECardTarget Target;
    public bool IgnoreEffectInCount;

    [SerializeField]
    public               List<int> RequiredCardIds = new List<int>();

    /// <summary>
    /// Defaults to true and is hidden from the Inspector, so only code changes it.
    /// </summary>
    [HideInInspector]
    public bool CanBeRemoved = true;

    public virtual PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        Debug.LogErrorFormat("{0} hasn't overridden CreatePlayerAction", GetType().Name);
        return null;
    }

    public virtual string GetPlayerActionName()
    {
        Debug.LogWarningFormat("{0} hasn't overridden GetPlayerActionName", GetType().Name);
        return string.Empty;
    }

    public virtual PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        Debug.LogErrorFormat("{0} hasn't overridden CreatePassiveEffect", GetType().Name);
        return null;
    }
}
