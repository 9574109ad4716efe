using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Plugin.Domain.Players;
using RentaBex.PlayReal.Plugin.Logic.Engine;

namespace RentaBex.PlayReal.Plugin.Logic.Gameplay
{
    /// <summary>
    /// Base of IDistantGameplayLogic, which adds the network callbacks on top; T is the game state
    /// type.
    /// </summary>
    public interface IGameplayLogic<T> where T: GameStateBase
    {
        T GameState { get; set; }

        IGameEngine GameEngine { get; set; }

        IPlayerSeat CurrentPlayer { get; set; }

        List<IPlayerSeat> PlayersSeats { get; set; }

        /// <summary>
        /// canPlayAI stays false unless the caller passes true explicitly.
        /// </summary>
        void UpdateNextPlayer(List<int> nextPlayers, bool canPlayAI = false);

        /// <summary>
        /// Triggered when the game is over or the game has been aborted
        /// </summary>
        /// <param name="saveGameLocally">True if the game being played is an online game. For local game, the game outcome isn't saved</param>
        void SetGameOutcome(bool saveGameLocally);

        /// <summary>
        /// Determines whether this instance is game over or game outcome.
        /// </summary>
        /// <returns><c>true</c> if this instance is game over or game outcome; otherwise, <c>false</c>.</returns>
        bool IsGameOverOrGameOutcome();
    }
}
