/*
 * Extends IGameplayLogic for distant games. T is the game state and U is the message type passed
 * to MessageReceived. The remaining members are hooks for game over, status reports, presence,
 * aborts, and players quitting or joining.
 */
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Plugin.Domain.Players;
using RentaBex.PlayReal.Plugin.Domain.Message;

namespace RentaBex.PlayReal.Plugin.Logic.Gameplay
{
    public interface IDistantGameplayLogic<T, U> : IGameplayLogic<T> where T: GameStateBase where U : IMessage
    {
        DistantGameplayComponent<T, U> DistantGameplayComponent { get; set; }

        void SetGameOver();

        void MessageReceived(U message);

        void RefreshGameStatus(com.zenmerix.async.StatusReport statusReport);

        void PlayerPresenceUpdated();

        void GameAborted(com.zenmerix.async.GameAbortedRequest gameAbortedRequest);

        /// <summary>
        /// Local and other-player quits are separate hooks, each taking the seat and its timeout
        /// status.
        /// </summary>
        void LocalPlayerQuitGame(IPlayerSeat playerSeat, com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus playerStatus);

        void OtherPlayerQuitGame(IPlayerSeat playerSeat, com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus status);

        void PlayerJoinGame(DistantPlayerSeat distantPlayerSeat);
    }
}
