/*
 * Condition that is true once the game's generation level reaches a generation number set in the
 * inspector. Begin caches the game data and End drops it. Each check compares the live generation
 * level with the threshold.
 */
using System;

using UnityEngine;

using LorvaTor.StateMachine;

/// <summary>
/// Is true when the last generation of the solo mode is reached.
/// </summary>
public class SoloLastTurnCondition : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    [SerializeField, Tooltip("The generation number after which the solo mode ends.")]
    private int m_LastGenerationNumber;

    /// <summary>
    /// Cached in Begin and nulled in End; IsSatisfied reads it.
    /// </summary>
    private TM_GameData m_GameData = null;

    //============================================================
    // Properties
    //============================================================
    public int LastGenerationNumber
    {
        get { return m_LastGenerationNumber; }
        // The setter is private and nothing here calls it, so the value comes only from the
        // serialized field.
        private set { m_LastGenerationNumber = value; }
    }

    //============================================================
    // Private API
    //============================================================
    public SoloLastTurnCondition()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game game = aServiceProvider.GetCurrentGame();

        m_GameData = game.GameData;
    }

    //------------------------------------------------------------

    public override void End()
    {
        m_GameData = null;
    }

    //------------------------------------------------------------

    public override bool IsSatisfied()
    {
        // Example: with LastGenerationNumber 14, generation 13 gives false and 14 or later gives
        // true, so overshooting the threshold still satisfies the check.
        return m_GameData.GenerationLevel >= LastGenerationNumber;
    }
}
