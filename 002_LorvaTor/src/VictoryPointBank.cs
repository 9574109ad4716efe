/*
 * Tracks one player's victory points from two sources: a directly set count and per-card victory
 * point effects. Effects are keyed by card id and split by card colour. Red-card effects are
 * counted only when a total is calculated as the current player. Changing the direct count fires
 * OnVictoryPointsChanged with both card-effect totals, but neither total includes the direct count
 * itself.
 */
using System;
using System.Collections.Generic;

public class VictoryPointBank : BaseData
{
    public event Action<int, int> OnVictoryPointsChanged;
    private int m_PlayerID;
    public int VictoryPointsGained;

    public Dictionary<int, IncreaseVictoryPointEffect> VictoryPointEffects { get; private set; }

    public Dictionary<int, IncreaseVictoryPointEffect> RedVictoryPointEffects { get; private set; }

    public VictoryPointBank(int aPlayerID)
    {
        m_PlayerID = aPlayerID;
        VictoryPointEffects = new Dictionary<int, IncreaseVictoryPointEffect>();
        RedVictoryPointEffects = new Dictionary<int, IncreaseVictoryPointEffect>();
    }

    /// <summary>
    /// The dictionaries are new, but they hold the same effect objects, and the copy keeps the
    /// original's event subscribers.
    /// </summary>
    protected override BaseData Copy()
    {
        return new VictoryPointBank(m_PlayerID)
        {
            OnVictoryPointsChanged = OnVictoryPointsChanged,
            VictoryPointsGained = VictoryPointsGained,
            VictoryPointEffects = new Dictionary<int, IncreaseVictoryPointEffect>(VictoryPointEffects),
            RedVictoryPointEffects = new Dictionary<int, IncreaseVictoryPointEffect>(RedVictoryPointEffects)
        };
    }

    public void AddVictoryPointEffect(IncreaseVictoryPointEffect aVictoryPoint, int aCardID)
    {
        // Keyed by card id, so adding an effect for the same card again replaces the earlier one.
        if (GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardID).Color != ECardColor.Red)
        {
            VictoryPointEffects[aCardID] = aVictoryPoint;
        }
        else
        {
            RedVictoryPointEffects[aCardID] = aVictoryPoint;
        }

        // Dynamic value handling is triggered only when the player's AIAgent level, as an int, is
        // 2 or more.
        if ((int)GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(m_PlayerID).AIAgent.AILevel >= 2)
        {
            aVictoryPoint.HandleDynamicValueModifier(m_PlayerID);
        }
    }

    public void SetVictoryPoints(int aTRNewValue)
    {
        // An unchanged value returns early, so the event fires only on a real change.
        if (VictoryPointsGained == aTRNewValue)
        {
            return;
        }

        VictoryPointsGained = aTRNewValue;
        if (OnVictoryPointsChanged != null)
        {
            // The first argument includes red-card effects and the second does not; both come only
            // from card effects.
            OnVictoryPointsChanged(CalculateVictoryPoints(true), CalculateVictoryPoints());
        }
    }

    public void IncreaseVictoryPoints(int aIncreaseAmount)
    {
        // A negative amount lowers the total.
        SetVictoryPoints(VictoryPointsGained + aIncreaseAmount);
    }

    public int CalculateVictoryPoints(bool aIsCalculAsCurrentPlayer = false)
    {
        int calculatedPoints = 0;
        foreach (var victoryPointEffect in VictoryPointEffects)
        {
            calculatedPoints += VictoryPointCalculator.CalculateVictoryPoints(m_PlayerID, victoryPointEffect.Key,
                                                                              victoryPointEffect.Value);
        }

        if (aIsCalculAsCurrentPlayer)
        {
            foreach (var victoryPointEffect in RedVictoryPointEffects)
            {
                calculatedPoints += VictoryPointCalculator.CalculateVictoryPoints(m_PlayerID, victoryPointEffect.Key,
                                                                                  victoryPointEffect.Value);
            }
        }

        return calculatedPoints;
    }
}
