/*
 * A tutorial dependency that becomes satisfied once a GameActionEvent of the configured player has
 * been handled. Initialize subscribes to the static handled-event notification and Cease removes
 * that subscription, so the dependency listens only between the two calls.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using System;

namespace LorvaTor.TutorialModule
{
    //============================================================
    // PUBLIC API
    //============================================================
    //------------------------------------------------------------
    [Serializable]
    public class WaitForActionToFinishDependency : TutorialDependency
    {
        //============================================================
        // EXPOSED MEMBERS
        //============================================================
        //------------------------------------------------------------
        public int PlayerLocalID;
        
        //============================================================
        // INTERNAL MECANISM
        //============================================================
        //------------------------------------------------------------
        protected override void Initialize()
        {
            // The event is static, so the handler stays attached to this instance until Cease
            // runs.
            HandleEventState<GameActionEvent>.GameStateEventHandled += OnGameStateEventHandled;
        }
        //------------------------------------------------------------
        public override void Cease()
        {
            HandleEventState<GameActionEvent>.GameStateEventHandled -= OnGameStateEventHandled;
        }
        //------------------------------------------------------------
        private void OnGameStateEventHandled(GameActionEvent aHandledEvent)
        {
            // Events of other players are ignored. Nothing here sets IsSatisfied back to false, so
            // once reached it stays satisfied.
            if(aHandledEvent.PlayerLocalID == PlayerLocalID)
            {
                IsSatisfied = true;
            }
        }
    }
}
