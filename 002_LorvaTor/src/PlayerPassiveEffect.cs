/*
 * Base class of every passive effect that belongs to one player. The expected order is to
 * construct the effect and call Initialize once, which sets data and subscribes to events. It is
 * then added to the player's PlayerPassiveEffectBank, which calls OnPassiveEffectAddedToBank so
 * the subclass builds its actions and registers them in the player's action bank. Event handlers
 * then raise TriggerCount, and the triggered actions are read back, repeated once per trigger,
 * until ResetTrigger.
 */
using System.Collections.Generic;
using LorvaTor;
using static PlayerActionBank;

public abstract class PlayerPassiveEffect : System.IDisposable
{
    public int TriggerCount { get; private set; }
    public bool HasBeenTriggered
    {
        get
        {
            // Triggers count only while the effect is in its player's bank.
            if (!HasBeenAddedToPassiveBank)
                return false;

            return TriggerCount > 0;
        }
    }
    public int PlayerID { get; protected set; }

    protected List<PlayerAction> _CreatedPlayerActions { get; private set; }

    protected TM_PlayerBoardData m_PlayerBoardData
    {
        // Looked up on each access, so it always reflects the current game data for PlayerID.
        get { return MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(PlayerID); }
    }

    /// <summary>
    /// Indicates whether a passive effect has been added to a player's
    /// passive bank or not.
    /// </summary>
    private bool HasBeenAddedToPassiveBank
    {
        get { return m_PlayerBoardData.PassiveEffectBank.HasPassiveEffect(this); }
    }

    private bool m_IsInitialized;
    private bool m_IsDisposing;

    public PlayerPassiveEffect(int aPlayerID)
    {
        PlayerID = aPlayerID;
        _CreatedPlayerActions = new List<PlayerAction>();
    }

    public void Initialize()
    {
        if (m_IsInitialized)
            return;

        InitializeData();
        AttachListeners();
        m_IsInitialized = true;
    }

    public void OnPassiveEffectAddedToBank()
    {
        // Clearing first keeps a repeated add from doubling the local action list.
        _CreatedPlayerActions.Clear();
        ActivatePassiveEffect();
    }

    public virtual List<PlayerAction> GetActivatedPlayerActions()
    {
        return _CreatedPlayerActions;
    }

    public virtual List<PlayerAction> GetActivatedPlayerActionsForMultipleTriggers()
    {
        // Repeats the same action instances: 2 actions with TriggerCount 3 give a list of 6
        // references.
        List<PlayerAction> lActivatedPlayerActionsForMultipleTriggers = new List<PlayerAction>(_CreatedPlayerActions.Count * TriggerCount);

        List<PlayerAction> lActivatedPlayerActions = GetActivatedPlayerActions();
        for (int i = 0; i < TriggerCount; i++)
        {
            lActivatedPlayerActionsForMultipleTriggers.AddRange(lActivatedPlayerActions);
        }

        return lActivatedPlayerActionsForMultipleTriggers;
    }

    protected virtual void ActivatePassiveEffect()
    {

    }

    public void AddPlayerAction(PlayerAction aPlayerAction)
    {
        _CreatedPlayerActions.Add(aPlayerAction);
        // Each action is also registered under PassiveEffectActions in the player's action bank.
        m_PlayerBoardData.PlayerActionBank.AddAction(aPlayerAction, EPlayerActionCategory.PassiveEffectActions);
    }

    public float GetPassiveEffectPointsValue()
    {
        float lCustomValue = 0f;

        foreach (PlayerAction aPlayerAction in _CreatedPlayerActions)
        {
            lCustomValue += aPlayerAction.GetAICost();
        }

        // The point value is the summed AI cost of the created actions plus the subclass's own
        // estimate.
        lCustomValue += GetPassiveEffectCustomValue();

        return lCustomValue;
    }

    protected abstract float GetPassiveEffectCustomValue();

    protected abstract void InitializeData();

    protected abstract void AttachListeners();

    public abstract void DetachListeners();

    public void TriggerEffect(int aTriggerCount = 1)
    {
        // Zero or negative counts are ignored.
        if (aTriggerCount <= 0)
            return;

        TriggerCount += aTriggerCount;
    }

    public void ResetTrigger()
    {
        TriggerCount = 0;
    }


    private void Dispose(bool aIsDisposing)
    {
        // Runs only once: listeners are detached and the action list is dropped.
        if (m_IsDisposing)
            return;

        if (aIsDisposing)
        {
            DetachListeners();
        }

        _CreatedPlayerActions = null;

        m_IsDisposing = true;
    }

    void System.IDisposable.Dispose()
    {
        Dispose(true);
    }
}
