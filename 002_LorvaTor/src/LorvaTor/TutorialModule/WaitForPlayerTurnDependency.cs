/*
 * A tutorial dependency that is satisfied when input is requested for a GameActionEvent while the
 * configured player is the game's current player. It listens between Initialize and Cease, which
 * add and remove the handler on the static InputRequested notification.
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
    public class WaitForPlayerTurnDependency : TutorialDependency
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
            RequestInputState<GameActionEvent>.InputRequested += OnPlayersTurn;
        }

        public void OnPlayersTurn(InputRequestedArgs aArgs)
        {
            // The player is read from the game info, not from the request arguments, so any input
            // request counts as long as the current player matches. A request for another player
            // leaves IsSatisfied unchanged.
            if(MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId == PlayerLocalID)
            {
                IsSatisfied = true;
            }
        }

        //------------------------------------------------------------
        public override void Cease()
        {
            RequestInputState<GameActionEvent>.InputRequested -= OnPlayersTurn;
        }
    }

}
