/*
 * Serializable record of a multiplayer game setup: first player, serialized game-info bytes,
 * rematch and invitation flags, player order, save version and a random Priority. Both
 * constructors return early when the NordadexManager singleton does not exist, leaving every field
 * at its default, so GameInfoData stays null and Priority stays 0. The parameterless constructor
 * takes its game-info bytes from the server connection's current game info. The full constructor
 * takes them from the given GameInfo and also copies the other settings. TM_GameInfo later reads
 * GameInfoData back to restore seed, variant and state machine.
 */
using System;
using System.Collections.Generic;
using com.zenmerix.async;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

namespace LorvaTor.EltaVio
{
    /// <summary>
    /// Class used to store any information about a multiplayer game
    /// Used to set up a multiplayer game
    /// </summary>
    [Serializable]
    public class GameConfigurationData
    {
        #region PUBLIC FIELDS

        /// <summary>
        /// Player who will start the game
        /// </summary>
        public int FirstPlayer;
        
        /// <summary>
        /// Byte data of the game info
        /// </summary>
        public byte[] GameInfoData;
        
        /// <summary>
        /// Is this game match from a rematch request
        /// </summary>
        public bool IsRematch;

        /// <summary>
        /// Does the game has bot swap
        /// </summary>
        public bool hasBotSwawp;
        
        /// <summary>
        /// Priority defining the game to be set up
        /// </summary>
        public int Priority;

        /// <summary>
        /// Holds player local IDs in turn order; the full constructor replaces this list with the
        /// caller's own list object, so later edits to either are shared.
        /// </summary>
        public List<int> PlayerOrder = new List<int>();

        /// <summary>
        /// Target to know if game configuration data is from an invitation game
        /// </summary>
        public bool IsInvitationGame = false;

        /// <summary>
        /// The version of the game save
        /// </summary>
        public int GameSaveVersion;
        
        #endregion
        
        public GameConfigurationData()
        {
            if (!MonoSingleton<NordadexManager>.IsInstantiated)
            {
                Debug.LogError("GameConfigurationData should not be created outside play mode");
                return;
            }
            Logger.Log("GameConfigurationData without params", ELogType.Online);
            // Unity's integer Range excludes its upper bound, so Priority falls between 1 and
            // 99999.
            Priority = UnityEngine.Random.Range(1, 100000);
            GameInfoData = MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo.GetGameInfoByteData();
        }

        public GameConfigurationData(GameConfiguration aGameConfiguration, GameInfo aGameInfo, bool aIsRematch, bool aIsInvitationGame, List<int> aPlayerOrder)
        {
            if (!MonoSingleton<NordadexManager>.IsInstantiated)
            {
                Debug.LogError("GameConfigurationData should not be created outside play mode");
                return;
            }
            Logger.Log("GameConfigurationData with params", ELogType.Online);
            FirstPlayer = aGameConfiguration.first_player;
            GameInfoData = aGameInfo.GetGameInfoByteData();
            IsRematch = aIsRematch;
            IsInvitationGame = aIsInvitationGame;
            // Reseeds Unity's global generator from the tick count truncated to int before drawing
            // Priority, which also resets the sequence for every later Unity random call.
            UnityEngine.Random.InitState((int) DateTime.Now.Ticks);
            Priority = UnityEngine.Random.Range(1, 100000);
            PlayerOrder = aPlayerOrder;
            // Records the save format in use when the game is configured.
            GameSaveVersion = MonoSingleton<SaveGameManager>.Instance.GameSaveVersioning.CurrentSaveVersion;
        }
    }
}
