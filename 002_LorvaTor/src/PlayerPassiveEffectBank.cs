using System;
using System.Collections.Generic;

/// <summary>
/// Holds all the passive effect that are inherently activated by 
/// the cards on the player's side of the board.
/// </summary>
public class PlayerPassiveEffectBank : BaseData
{
    private int m_PlayerID;
    public List<PlayerPassiveEffect> PassiveEffects = new List<PlayerPassiveEffect>();

    public PlayerPassiveEffectBank(int aPlayerID)
    {
        m_PlayerID = aPlayerID;

        PassiveEffects = new List<PlayerPassiveEffect>();
    }

    /// <summary>
    /// Adds a new passive effect and indicates to it that it has
    /// been added to the bank. 
    /// </summary>
    /// <param name="aPassiveEffect"></param>
    public void AddPassiveEffect(PlayerPassiveEffect aPassiveEffect)
    {
        // The effect is added before it is notified, so HasPassiveEffect is already true during
        // activation.
        PassiveEffects.Add(aPassiveEffect);
        aPassiveEffect.OnPassiveEffectAddedToBank();
    }

    public bool HasPassiveEffect(PlayerPassiveEffect aPassiveEffect)
    {
        return PassiveEffects.Contains(aPassiveEffect);
    }

    public void ForEachTriggeredEffects(Action<PlayerPassiveEffect> aAction)
    {
        // Iterates a snapshot, so the action may modify PassiveEffects safely.
        List<PlayerPassiveEffect> lTriggeredPassiveEffects = PassiveEffects.FindAll(effect => effect.HasBeenTriggered);
        for (int i = 0; i < lTriggeredPassiveEffects.Count; i++)
        {
            PlayerPassiveEffect lNextTriggeredPassiveEffect = lTriggeredPassiveEffects[i];
            aAction.Invoke(lNextTriggeredPassiveEffect);
        }
    }

    public void DetachPassiveEffectsListeners()
    {
        for (int i = 0; i < PassiveEffects.Count; i++)
        {
            PassiveEffects[i].DetachListeners();
        }
    }

    /// <summary>
    /// Shallow copy: the new list shares the same effect instances, so trigger counts are shared
    /// with the copy.
    /// </summary>
    protected override BaseData Copy()
    {
        return new PlayerPassiveEffectBank(m_PlayerID)
        {
            PassiveEffects = new List<PlayerPassiveEffect>(PassiveEffects)
        };
    }
}
