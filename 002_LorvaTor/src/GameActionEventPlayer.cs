/*
 * Plays a tree of game action events one at a time through a priority queue. PlayAll resets the
 * queue, seeds it with the root event, raises PlayingEventStarted and starts the loop. Each step
 * dequeues an event, finds its PlayerAction, gets input from the human or the AI when needed, and
 * calls Play. Play queues the event's sub-actions, runs the action, then gathers and queues any
 * passive effects it triggered before stepping again. When the queue is empty, Stop raises
 * PlayingEventStopped and calls the PlayAll callback once.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.LoggerModule;

public class GameActionEventPlayer
{
    /// <summary>
    /// Replaced on every PlayAll, so events left over from an earlier run are dropped.
    /// </summary>
    private ActionEventPriorityQueue<GameActionEvent> m_ActionQueue = new ActionEventPriorityQueue<GameActionEvent>();
    /// <summary>
    /// Non-null only between PlayAll and Stop, which is what IsPlaying reports; the skip check in
    /// HandleNextActionEventInQueue reads its ProxyPlayerLocalID.
    /// </summary>
    private GameActionEvent m_RootEvent;
    /// <summary>
    /// Cleared by Stop before it is invoked, so it runs at most once per PlayAll.
    /// </summary>
    private Action m_OnActionHandledCallback;
    private TM_Game m_Game;

    public static event EventHandler<PlayingEventArgs> PlayingEventStarted;

    public static event Action PlayingEventStopped;

    public bool IsPlaying
    {
        get { return null != m_RootEvent; }
    }

    public GameActionEventPlayer(TM_Game aGame)
    {
        m_Game = aGame;
    }

    public void PlayAll(GameActionEvent aRootEvent, Action aCallback)
    {
        m_RootEvent = aRootEvent;
        m_OnActionHandledCallback = aCallback;
        // The root goes in through AddElementToQueue, while sub-actions and passives are later
        // inserted with AddElementToBeginningOfQueue.
        m_ActionQueue = new ActionEventPriorityQueue<GameActionEvent>();
        m_ActionQueue.AddElementToQueue(aRootEvent, null);
        // Listeners are told before the first event is handled, so they see the start before any
        // action plays.
        if (null != PlayingEventStarted)
        {
            var aEventArg = new PlayingEventArgs()
            {
                RootEvent = aRootEvent
            };
            PlayingEventStarted(this, aEventArg);
        }
        HandleNextActionEventInQueue();
    }

    /// <summary>
    /// Sub-actions are queued before the action runs. The passives it triggers are queued after it
    /// completes, also at the beginning, so they play ahead of those sub-actions.
    /// </summary>
    public void Play(GameActionEvent aCurrentEvent, PlayerAction aPlayerAction)
    {
        this.AddSubActionsToQueue(aCurrentEvent);
        // Captured before PlayAction runs, so it shows the event as it arrived. When it is true,
        // the triggered effects are only reset, and the copies already stored in
        // PassiveEffectsTriggered are queued again by EnqueueTriggeredPassives.
        bool wasPassivesAlreadyHandled = aCurrentEvent.ActionHasBeenHandled || aCurrentEvent.PassiveEffectsTriggered.Count > 0;
        aPlayerAction.PlayAction(aCurrentEvent, delegate ()
        {
            this.HandleAllPlayersTriggeredPassives(aCurrentEvent, wasPassivesAlreadyHandled);
            this.EnqueueTriggeredPassives(aCurrentEvent);

            this.HandleNextActionEventInQueue();
        });
    }

    /// <summary>
    /// Clears the root first so IsPlaying is false inside the handlers. The callback is copied and
    /// cleared before it runs, so a callback that calls PlayAll keeps the new callback it sets.
    /// </summary>
    public void Stop()
    {
        m_RootEvent = null;
        if (null != PlayingEventStopped)
        {
            PlayingEventStopped();
        }
        if (null != m_OnActionHandledCallback)
        {
            var lastCallback = m_OnActionHandledCallback;
            m_OnActionHandledCallback = null;
            lastCallback();
        }
    }

    /// <summary>
    /// Each skipped event leads to a call to this same method, so a run of skipped events becomes
    /// nested calls. Every other path hands control to Play, either directly or from the input
    /// callback.
    /// </summary>
    private void HandleNextActionEventInQueue()
    {
        if (m_ActionQueue.IsQueueEmpty())
        {
            this.Stop();
        }
        else
        {
            GameActionEvent currentEvent = m_ActionQueue.GetNextQueueElement();

            // proxyplayer is the actual player that created the event , playerLocalID is the player that created the action
            if (
            !m_Game.GameFlow.IsReloadingGame &&
            currentEvent.ActionHasBeenHandled &&
            (m_Game.GameInfo.GetMyPlayerLocalId() == m_RootEvent.ProxyPlayerLocalID)
            )
            {
                // this event has already been handled
                this.HandleNextActionEventInQueue();
                return;
            }

            // With no matching action, the event is dropped and the loop moves on.
            PlayerAction actionToHandle = PlayerAction.GetPlayerActionByPathID(currentEvent.GameActionID, currentEvent.PlayerLocalID);
            if (null == actionToHandle)
            {
                this.HandleNextActionEventInQueue();
                return;
            }

            Logger.Log("Playing action " + (EActionType)currentEvent.ActionType + " which has ID: " + actionToHandle.ActionID, ELogType.OnlineDebug);
            if (actionToHandle.RequireInputToCompleteAction(currentEvent))
            {
                // Binds the event to the action and its children before input is gathered.
                actionToHandle.RecursiveForceSetActionEvent(currentEvent);
                var playingAgent = m_Game.GameInfo.GetPlayerWithLocalId(currentEvent.PlayerLocalID).PlayingAgent;
                TM_AIAgent agentAI = playingAgent as TM_AIAgent;
                // An AI agent chooses its values now and plays at once. A human is asked for
                // input, and play resumes only when AskUserForInput calls back.
                if (null != agentAI)
                {
                    actionToHandle.EvaluateAIValueSpecific();
                    this.Play(currentEvent, actionToHandle);
                }
                else
                {
                    actionToHandle.AskUserForInput(delegate ()
                    {
                        this.Play(currentEvent, actionToHandle);
                    });
                }
            }
            else
            {
                this.Play(currentEvent, actionToHandle);
            }
        }
    }

    /// <summary>
    /// Walks the list backwards while inserting at the beginning, so the sub-actions keep their
    /// list order ahead of the queue. For example, [A,B,C] is inserted as C, B, A, which leaves A
    /// first.
    /// </summary>
    private void AddSubActionsToQueue(GameActionEvent aGameActionEvent)
    {
        var actionList = aGameActionEvent.SubActionEvents;
        for (int i = actionList.Count - 1; i >= 0; i--)
        {
            GameActionEvent subActionEvent = actionList[i];
            // Null entries are logged and skipped instead of being queued.
            if (null == subActionEvent)
            {
                UnityEngine.Debug.LogWarning("An action is null in the GameEventAction");
            }
            else
            {
                m_ActionQueue.AddElementToBeginningOfQueue(subActionEvent);
            }
        }
    }

    /// <summary>
    /// Both branches reset each triggered effect, so an effect does not count as triggered again on
    /// a later event. Players are visited in GenerationPlayerOrder, and that order sets the order
    /// of the recorded passives.
    /// </summary>
    private void HandleAllPlayersTriggeredPassives(GameActionEvent aCurrentEvent, bool aWasPassivesAlreadyHandled)
    {
        Action<PlayerPassiveEffect> loopAction = null;

        if (aWasPassivesAlreadyHandled)
        {
            loopAction = delegate (PlayerPassiveEffect effect)
            {
                effect.ResetTrigger();
            };
        }
        else
        {
            loopAction = delegate (PlayerPassiveEffect effect)
            {
                HandleTriggeredPassives(aCurrentEvent, effect);
                effect.ResetTrigger();
            };
        }

        foreach (var player in m_Game.GameInfo.GenerationPlayerOrder)
        {
            var passivesBank = m_Game.GameData.GetPlayerBoardData(player).PassiveEffectBank;
            passivesBank.ForEachTriggeredEffects(loopAction);
        }
    }

    /// <summary>
    /// Goes through the activated actions backwards, and EnqueueTriggeredPassives then re-reverses
    /// them when inserting at the beginning. For example, [P,Q] is stored as [Q,P] and inserted Q
    /// then P, so P plays first.
    /// </summary>
    private void HandleTriggeredPassives(GameActionEvent currentEvent, PlayerPassiveEffect triggeredEffect)
    {
        var playerActions = triggeredEffect.GetActivatedPlayerActionsForMultipleTriggers();
        for (int i = playerActions.Count - 1; i >= 0; --i)
        {
            PlayerAction playerAction = playerActions[i];
            var actionEvent = playerAction.GetActionEvent();

            // Only AI agents evaluate here. A human's choice is gathered later, when the copied
            // event comes off the queue.
            if (playerAction.RequireInputToCompleteAction(actionEvent))
            {
                var playingAgent = m_Game.GameInfo.GetPlayerWithLocalId(playerAction.PlayerID).PlayingAgent;
                if (playingAgent is TM_AIAgent)
                {
                    playerAction.EvaluateAIValue();
                }
            }

            // A copy is stored so the queued event is separate from the action's own event object.
            GameActionEvent copiedAction = actionEvent.CreateCopy() as GameActionEvent;
            currentEvent.PassiveEffectsTriggered.Add(copiedAction);
        }
    }

    /// <summary>
    /// Inserting forwards at the beginning puts the last stored passive at the front. This also
    /// queues copies stored by an earlier pass over the same event.
    /// </summary>
    private void EnqueueTriggeredPassives(GameActionEvent aCurrentEvent)
    {
        var passivesToPlay = aCurrentEvent.PassiveEffectsTriggered;
        for (int i = 0; i < passivesToPlay.Count; i++)
        {
            var playerAction = passivesToPlay[i];
            m_ActionQueue.AddElementToBeginningOfQueue(playerAction);
        }
    }
}
