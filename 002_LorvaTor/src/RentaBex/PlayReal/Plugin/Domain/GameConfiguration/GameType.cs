namespace RentaBex.PlayReal.Plugin.Domain.GameConfiguration
{
    /// <summary>
    /// Defines the game type.
    /// </summary>
    public enum GameType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,
        /// <summary>
        /// A single player game where the player is playing against an AI.
        /// </summary>
        Solo,
        /// <summary>
        /// A multiple local players game where all the players are playing in the same device.
        /// </summary>
        Local,
        /// <summary>
        /// A game between two online players playing in real time across internet.
        /// </summary>
        OnlineQuickplay,
        /// <summary>
        /// A game between two online players across internet.
        /// Play can be realtime or postponed.
        /// </summary>
        Online
    };
}
