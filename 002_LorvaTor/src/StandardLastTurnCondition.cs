/*
 * Condition that is true only when temperature, ocean and oxygen levels have all reached their
 * maximum. Begin caches the game data and End drops it.
 */
using System;

using LorvaTor.StateMachine;

/// <summary>
/// Is true when all of the game maximum states are reached.
/// </summary>
public class StandardLastTurnCondition : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    private TM_GameData m_GameData = null;

    //============================================================
    // Private API
    //============================================================
    public StandardLastTurnCondition()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game game = aServiceProvider.GetCurrentGame();

        // The whole game data is kept so that all three levels are read live on each check.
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
        // All three levels must be at their maximum; two out of three gives false.
        return m_GameData.TemperatureLevel.HasReachedMaxValue()
            && m_GameData.OceanLevel.HasReachedMaxValue()
            && m_GameData.OxygenLevel.HasReachedMaxValue();
    }
}
