/*
 * Builds a custom starting setup for a debug game and then asks the server to create that game.
 * Commands build up state in two static fields. s_CustomSetupData holds the global parameters and
 * one TM_CustomPlayer per added player with their card IDs. aiAgentsIndexes holds the 1-based
 * positions of players meant to be AI. Commands that need the setup call AssertHavingCustomData
 * first, so the setup is created on demand and lasts until Reset Game Data replaces it. StartGame
 * turns the players into a LocalGameSave, registers OnServerGameStarted and requests the game;
 * when the server reports the start, that handler unsubscribes itself and loads the game scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using LorvaTor.EltaVio;

public static class DebugInitGameCheats
{
    #region Custom game creation
    #region Variables
    /// <summary>
    /// Null until the first command runs. It is shared by every method here, so whatever the
    /// commands have added before StartGame is what the setup carries.
    /// </summary>
    private static TM_CustomSetupData s_CustomSetupData;
    /// <summary>
    /// Stores 1-based player positions matching the PlayerLocalID values StartGame assigns, not
    /// 0-based list indexes.
    /// </summary>
    private static List<int> aiAgentsIndexes = new List<int>();
    #endregion Variables

    [Debug(EDebugCategory.InitGame, "Reset Game Data")]
    public static void NewGameDataSet()
    {
        // Creates a fresh ScriptableObject each time, so earlier players and cards are dropped;
        // the starting values below are written explicitly after creation.
        s_CustomSetupData = UnityEngine.ScriptableObject.CreateInstance<TM_CustomSetupData>();
        s_CustomSetupData.Ocean = 0;
        s_CustomSetupData.Oxygen = 0;
        s_CustomSetupData.Temperature = -30;
        s_CustomSetupData.Generation = 1;
        // Cleared together with the setup so that AI flags from an earlier setup cannot attach to
        // new players at the same positions.
        aiAgentsIndexes.Clear();
    }

    [Debug(EDebugCategory.InitGame, "Add Player")]
    public static void AddPlayer([DebugDropdown("GetCorporationList")] ECorporationType aCorporationType, int aTerraformingRating = 20, int aMegaCredits = 47, bool aIsAI = false)
    {
        AssertHavingCustomData();
        TM_CustomPlayer player = new TM_CustomPlayer();
        // The color is the player's 0-based index, read before the player is added: the first
        // player gets color value 0, the second gets 1.
        player.Color = (EPlayerColor)GetPlayersCount();
        player.Corporation = aCorporationType;
        player.TerraformingRating = aTerraformingRating;
        player.NumMegaCredits = aMegaCredits;
        s_CustomSetupData.CustomPlayers.Add(player);
        if (aIsAI)
        {
            // Count is read after the Add, so it equals the new player's 1-based position; with
            // two players already present, a new AI player records 3.
            aiAgentsIndexes.Add(s_CustomSetupData.CustomPlayers.Count);
        }
    }

    [Debug(EDebugCategory.InitGame, "Add Card")]
    public static void AddCard(int aPlayerID, int aCardId)
    {
        AssertHavingCustomData();
        // Returns without change for an ID outside 1..player count, or for a card that any player,
        // this one included, already holds or has played.
        if (IsPlayerIDInvalid(aPlayerID) || IsCardUnavailable(aCardId)) return;

        TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardId);
        // A card ID unknown to the data set yields null and is skipped; the Contains check keeps
        // the same card from being listed twice for this player.
        if (cardData != null && !s_CustomSetupData.CustomPlayers[aPlayerID - 1].CardIDs.Contains(aCardId))
        {
            // aPlayerID is 1-based, hence the -1 when indexing CustomPlayers.
            s_CustomSetupData.CustomPlayers[aPlayerID - 1].CardIDs.Add(aCardId);
        }
    }

    [Debug(EDebugCategory.InitGame, "Add All Tile Cards")]
    public static void AddTileCards(int aPlayerID)
    {
        // Selects cards with an AddTileAction either directly among their actions or one level
        // down, inside the ResultingActions of the three compound action types tested below;
        // deeper nesting is not inspected.
        IEnumerable<TM_CardData> tileCards =
            MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.Cards
                .Where(cardData =>
                    cardData.Actions
                        .Any(x =>
                        {
                            if (x is AddTileAction) return true;
                            if (x is ConvertCardResourceAction) return (x as ConvertCardResourceAction).ResultingActions.OfType<AddTileAction>().Any();
                            if (x is SpendToGainAction) return (x as SpendToGainAction).ResultingActions.OfType<AddTileAction>().Any();
                            if (x is SpendForResourceAction) return (x as SpendForResourceAction).ResultingActions.OfType<AddTileAction>().Any();
                            return false;
                        })
                );

        foreach (TM_CardData cardData in tileCards)
        {
            // Each card goes through AddCard, so cards another player already has are skipped, and
            // an invalid player ID makes every call return without effect.
            AddCard(aPlayerID, cardData.CardId);
        }
    }
    [Debug(EDebugCategory.InitGame, "Add All Cards With Tag")]
    public static void AddTagCards(int aPlayerID, [DebugDropdown("GetTagTypeList")]ETagType aTagType)
    {
        // Matches cards whose Tags contain the chosen tag; the filter is evaluated lazily while
        // the loop below runs.
        IEnumerable<TM_CardData> tileCards =

            MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.Cards
                .Where(cardData =>
                        cardData.Tags.Contains(aTagType)
                );

        foreach (TM_CardData cardData in tileCards)
        {
            AddCard(aPlayerID, cardData.CardId);
        }
    }


    [Debug(EDebugCategory.InitGame, "Start Game")]
    public static void StartGame()
    {
        AssertHavingCustomData();

        ServerConnectionHandler serverConnection = MonoSingleton<NordadexManager>.Instance.ServerConnection;
        // The handler is attached before the request so it is in place when the server raises
        // GameStartEvent. It removes itself on its first call, so each StartGame adds one
        // subscription and a single start consumes it.
        serverConnection.GameStartEvent += OnServerGameStarted;

        serverConnection.GameInfo.Reset();

        // Turn order is simply the order in which players were added: three players give 1, 2, 3.
        List<int> startingPlayerOrder = new List<int>();
        for (int i = 0; i < s_CustomSetupData.CustomPlayers.Count; ++i)
        {
            startingPlayerOrder.Add(i + 1);
        }

        LocalGameSave localGameSave = new LocalGameSave();
        int playerPosition = 1;
        foreach (TM_CustomPlayer customPlayer in s_CustomSetupData.CustomPlayers)
        {
            LocalGameSavePlayerInfo newPlayer = new LocalGameSavePlayerInfo() { PlayerLocalID = playerPosition };
            // playerPosition counts from 1, the same numbering AddPlayer stored in
            // aiAgentsIndexes, so each AI flag lands on the matching player.
            newPlayer.AgentType = aiAgentsIndexes.Contains(playerPosition) ? EAgentType.AI : EAgentType.Human;
            localGameSave.Players.Add(newPlayer);
            playerPosition++;
        }
        localGameSave.GameVariant = EGameVariant.Cheat1;
        localGameSave.StartingPlayerOrder = startingPlayerOrder;

        serverConnection.GameInfo = new TM_GameInfo(localGameSave);
        serverConnection.CreateGame("DebugGame", startingPlayerOrder, true /* asymetrique */, 1 /* asymflags */, 1 /* mode matchmaking */, false /* autostart */, 1800 /* "PlayerTurnTimeLimit" */, string.Empty /* "GameVariant" */, null /* "GameInfo" */, false /* "IsChallenge" */, false /* "IsZHero" */);
    }

    private static Player CreatePlayer(com.zenmerix.Player aDowPlayer, int aPlayerPos, EAgentType aAgentType, EPlayerPresence aPresence, string aName = "")
    {
        // aPlayerPos is 1-based, so position 1 takes the ColorBank entry at index 0.
        EPlayerColor colorType = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorTypeAt(aPlayerPos - 1);

        TM_Player player = AddPlayer(new TM_Player(aDowPlayer, aPresence, colorType, aName), aPlayerPos, aAgentType) as TM_Player;
        return player;
    }

    private static Player AddPlayer(Player aPlayer, int aPlayerPos, EAgentType aAgentType)
    {
        // Only Human and AI get an agent here; any other agent type leaves aPlayer.Agent as it
        // was.
        switch (aAgentType)
        {
            case EAgentType.Human:
                aPlayer.Agent = new TM_HumanAgent(aPlayer);
                break;

            case EAgentType.AI:
                aPlayer.Agent = new TM_AIAgent(aPlayer);
                break;
        }
        return aPlayer;
    }

    public static void StartCheatGame()
    {
        //Set the card sorting method to None to get the Initial draw moment in game
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.CardSortingMethod = ESortingMethod.None;
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.PlayedCardSortingMethod = ESortingMethod.None;
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.CardSortingModifier = 0;
        MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.PlayedCardSortingModifier = 0;

        // Marks the running game as custom and hands it the setup built by the commands above, as
        // that setup stands at this moment.
        MonoSingleton<GameManager>.Instance.Game.GameInfo.IsCustomGame = true;
        MonoSingleton<GameManager>.Instance.Game.GameInfo.CustomSetupData = s_CustomSetupData;
    }

    private static void OnServerGameStarted(GameConfigurationData aGameConfig)
    {
        MonoSingleton<NordadexManager>.Instance.ServerConnection.GameStartEvent -= OnServerGameStarted;

        // Because the handler unsubscribes first, a later start event does not load the scene
        // again through this handler.
        MonoSingleton<GameManager>.Instance.LoadGamescene(null);
    }

    #region GetDropdownData
    private static int GetPlayersCount()
    {
        // This count is also the upper bound for valid 1-based player IDs.
        return s_CustomSetupData.CustomPlayers.Count;
    }

    private static System.Collections.IEnumerable GetCorporationList()
    {
        return (ECorporationType[])Enum.GetValues(typeof(ECorporationType));
    }

    private static System.Collections.IEnumerable GetTagTypeList()
    {
        // Offers the same enum list as GetTags in the gameplay cheats, here feeding the tag
        // dropdown of AddTagCards.
        return (ETagType[])Enum.GetValues(typeof(ETagType));
    }

    #endregion GetDropdownData

    #region Utils
    private static void AssertHavingCustomData()
    {
        // Creates the setup on demand, so any command can be the first one run without a prior
        // Reset Game Data.
        if (s_CustomSetupData == null)
        {
            NewGameDataSet();
        }
    }

    private static bool IsPlayerIDInvalid(int aPlayerID)
    {
        // With three players only 1, 2 and 3 pass; 0 and 4 are rejected.
        return aPlayerID < 1 || aPlayerID > GetPlayersCount();
    }

    private static bool IsCardUnavailable(int aCardID)
    {
        // Check if another player already have it in his deck.
        return s_CustomSetupData.CustomPlayers.Any(x => x.CardIDs.Contains(aCardID) || x.PlayedCardIDs.Contains(aCardID));
    }
    #endregion Utils
    #endregion Custom game creation
}
