/*
 * Shows the lobby of the game being joined, with one slot per player, kept current from server
 * connection events. Awake subscribes to join, leave and game start events, then builds the lobby
 * if a game configuration exists, or hides the screen if the game is already started. Joins fill a
 * slot, leaves empty one, and OnDestroy unsubscribes. The back button leaves the game and hides
 * the screen.
 */
using com.zenmerix;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.LoggerModule;
using LorvaTor.ScreenModule;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

public class LobbyScreen : BaseScreen
{
    public int OnInviteGameDetailsReceived { get; private set; }

    public TextMeshProUGUI Txt_Title;
    public RectTransform PlayerLobbyContainer;

    public LobbyPlayerUI LobbyPlayerPrefab;

    [SerializeField]
    private CanvasGroup CanvasGroup;

    private List<LobbyPlayerUI> m_PlayerSlots;

    private void Awake()
    {
        base.Awake();

        // Subscribing before the configuration check lets a later game start event build the lobby
        // through OnGameStarted when no configuration exists yet.
        TM_NordadexManager.Instance.ServerConnection.PlayerJoinedEvent += OnPlayerJoined;
        TM_NordadexManager.Instance.ServerConnection.PlayerLeavedEvent += PlayerLeavedEvent;
        TM_NordadexManager.Instance.ServerConnection.GameStartEvent += OnGameStarted;

        if (TM_NordadexManager.Instance.ServerConnection.GameInfo.GameConfiguration != null)
        {
            if (TM_NordadexManager.Instance.ServerConnection.IsInGameStarted)
            {
                MonoSingleton<ScreenManager>.Instance.HideScreen(this);
                return;
            }
            SetupLobby();
        }
    }

    private void OnDestroy()
    {
        Logger.Log("Lobby Screen Destroyed", ELogType.Debug);

        // Unsubscribing stops the connection from holding handlers of this destroyed screen; it is
        // skipped when the NordadexManager singleton is not instantiated.
        if (MonoSingleton<NordadexManager>.IsInstantiated)
        {
            TM_NordadexManager.Instance.ServerConnection.PlayerJoinedEvent -= OnPlayerJoined;
            TM_NordadexManager.Instance.ServerConnection.PlayerLeavedEvent -= PlayerLeavedEvent;
            TM_NordadexManager.Instance.ServerConnection.GameStartEvent -= OnGameStarted;
        }

        base.OnDestroy();
    }

    private void SetupLobby()
    {
        Txt_Title.text = TM_NordadexManager.Instance.ServerConnection.GameInfo.GameConfiguration.name;

        // Each call starts a new slot list, so joins and leaves look only at the slots of the
        // latest setup.
        m_PlayerSlots = new List<LobbyPlayerUI>();

        //Create all the Player UI Slots
        for (int i = 1; i <= TM_NordadexManager.Instance.ServerConnection.GameInfo.GetPlayerCount(); ++i)
        {
            // Local ids start at 1, so slot order follows local id.
            m_PlayerSlots.Add(CreatePlayerSlot(TM_NordadexManager.Instance.ServerConnection.GameInfo.GetPlayerWithLocalId(i)));
        }
    }

    private LobbyPlayerUI CreatePlayerSlot(TM_Player aPlayer)
    {
        LobbyPlayerUI lui = Instantiate(LobbyPlayerPrefab, PlayerLobbyContainer);
        lui.SetPlayer(aPlayer);
        return lui;
    }

    private LobbyPlayerUI GetPlayerSlot(int aPlayerId)
    {
        for (int i = 0; m_PlayerSlots != null && i < m_PlayerSlots.Count; ++i)
        {
            // Returns the first slot in list order that is empty or holds the player with this id,
            // so an earlier empty slot wins over a later match; null before setup or when none
            // fits.
            if (m_PlayerSlots[i].GetPlayer() == null || (m_PlayerSlots[i].GetPlayer().DowPlayer != null && m_PlayerSlots[i].GetPlayer().DowPlayer.id == aPlayerId))
            {
                return m_PlayerSlots[i];
            }
        }
        return null;
    }

    private void OnPlayerJoined(com.zenmerix.Player aDowPlayer)
    {
        Logger.Log("Player Joined Lobby : " + aDowPlayer.name, ELogType.Online);
        LobbyPlayerUI lui = GetPlayerSlot(aDowPlayer.id);
        // The as cast gives null for a player that is not a TM_Player, and SetPlayer then shows
        // the slot as waiting.
        TM_Player tmPlayer = TM_NordadexManager.Instance.ServerConnection.GameInfo.GetPlayerWithWwwId(aDowPlayer.w_w_w_id) as TM_Player;
        if (lui != null)
        {
            lui.SetPlayer(tmPlayer);
        }
    }

    private void PlayerLeavedEvent(com.zenmerix.Player aDowPlayer)
    {
        for (int i = 0; m_PlayerSlots != null && i < m_PlayerSlots.Count; ++i)
        {
            // Empties only the first slot whose player's DowPlayer equals the leaving one; a leave
            // with no such slot is logged as an error.
            if (m_PlayerSlots[i].GetPlayer() != null && m_PlayerSlots[i].GetPlayer().DowPlayer == aDowPlayer)
            {
                //Empty the slot the player was in
                m_PlayerSlots[i].SetPlayer(null);
                return;
            }
        }
        Debug.LogError("The player " + aDowPlayer.name + " was not part of the current lobby players.");
    }

    private void OnGameStarted(GameConfigurationData aConfig)
    {
        Logger.Log("Lobby screen received game started event, with first player being: " + aConfig.FirstPlayer, default(Color));

        // A started game hides the lobby instead of building it.
        if (TM_NordadexManager.Instance.ServerConnection.IsInGameStarted)
        {
            MonoSingleton<ScreenManager>.Instance.HideScreen(this);
            return;
        }

        SetupLobby();
    }

    public override bool OnBackButtonClick()
    {
        // Leaves the game on the server before hiding the screen, and returns true.
        MonoSingleton<NordadexManager>.Instance.ServerConnection.LeaveGame(true);
        MonoSingleton<ScreenManager>.Instance.HideScreen(this);
        return true;
    }
}
