/*
 * Adds a fixed quantity of a resource or its production, with the amounts applied by
 * BaseIncreaseResourcePlayerAction. The quantity is set at construction and can be replaced later
 * through SetQuantity. The player-selection subclass always reports that it can be played.
 */
using DG.Tweening;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using LorvaTor.Audio;

public class IncreaseResourcePlayerAction : BaseIncreaseResourcePlayerAction
{
    private int m_Quantity;

    public override int Quantity
    {
        get { return m_Quantity; }
    }

    public IncreaseResourcePlayerAction(int aPlayerID, EResourceType aResourceType, bool aIsProdResource, int aQuantity) : base(aPlayerID, aResourceType, aIsProdResource)
    {
        m_Quantity = aQuantity;
    }

    /// <summary>
    /// Changes the amount that later reads of Quantity return.
    /// </summary>
    public void SetQuantity(int aNewValue)
    {
        m_Quantity = aNewValue;
    }
}

public class IncreaseResourcePlayerSelectionPlayerAction : IncreaseResourcePlayerAction
{
    public IncreaseResourcePlayerSelectionPlayerAction(int aPlayerID, EResourceType aResourceType, bool aIsProdResource, int aQuantity) : base(aPlayerID, aResourceType, aIsProdResource, aQuantity)
    {
    }

    /// <summary>
    /// Always playable, whatever the base class would decide.
    /// </summary>
    protected override bool EvaluateCanPlayActionSpecific()
    {
        return true;
    }
}
