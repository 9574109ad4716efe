/*
 * Drives the game setup screen for online and offline matches: InitInfo reads a GameCreationData
 * and fills player slots from a server game, a status report, a local save or the connected player
 * alone. The shared GameInfo on the server connection is reset at start, briefly loaded to read
 * rules and draft details, and reset again on info screens. Clicks add human, AI or open online
 * slots and invite friends, while CreateGame shuffles seat numbers and sends the request to the
 * server. Server events then fill or vacate slots, start the chat lobby, join private games once
 * every invitee accepts, and load the game scene on start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.LoggerModule;
using LorvaTor.ScreenModule;
using LorvaTor.TerraformingMars;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Player = com.zenmerix.Player;
using Logger = LorvaTor.LoggerModule.Logger;

public class GameCreationScreen : BaseScreen
{
    [Header("References")]
    [SerializeField]
    private TextMeshProUGUI TxtTitle;
    [SerializeField]
    private RectTransform PlayerListContainer;
    [SerializeField]
    private RectTransform PanelContainer;
    [SerializeField]
    private RectTransform FriendListContainer;
    [SerializeField]
    private Button CreateButton;
    [SerializeField]
    private Transform ChatContainer;
    [SerializeField]
    private ChangeToMainMenuOnDisconnect changeToMainMenuOnDisconnect;

    [Header("Prefabs")]
    [SerializeField]
    private GamePlayerUI GamePlayerPrefab;

    [SerializeField]
    private AddFriendItem FriendPlayerPrefab;

    [SerializeField]
    private GameObject GameSettingsPanel;

    [SerializeField]
    private GameObject InvitePlayerPanel;

    [SerializeField]
    private GameObject SelectAIPanel;

    [SerializeField]
    private GameObject GameInfoLocalPanel;

    [SerializeField]
    private GameObject GameInfoOnlinePanel;

    [SerializeField]
    private GameObject OnlineOptions;

    [SerializeField]
    private GameObject ChatControllerPrefab;

    [Header("AddButton and references")]
    [SerializeField]
    private GameObject AddPlayerObj;

    [SerializeField]
    private Image AddButtonBackground;

    [SerializeField]
    private Image AddButtonAvatar;

    [SerializeField]
    private Sprite AddButtonAvatarNotSelected;

    [SerializeField]
    private Sprite AddButtonAvatarSelected;

    [SerializeField]
    private Color AddButtonAvatarColorNotSelected;

    [SerializeField]
    private Color AddButtonAvatarColorSelected;

    [SerializeField] private GameObject OnlineCreationDate;
    [SerializeField] private TextMeshProUGUI TxtCreationDateOnline;
    [SerializeField] private TextMeshProUGUI TxtCreationDateLocal;
    [SerializeField] private TextMeshProUGUI TxtRulesOnline;
    [SerializeField] private TextMeshProUGUI TxtRulesLocal;
    [SerializeField] private TextMeshProUGUI TxtDraftVariantOnline;
    [SerializeField] private TextMeshProUGUI TxtDraftVariantLocal;
    [SerializeField] private TextMeshProUGUI TxtRanked;
    [SerializeField] private TextMeshProUGUI TxtKarma;
    [SerializeField] private TextMeshProUGUI TxtAiSub;

    /// <summary>
    /// True when the screen was opened to show an existing game (local or online) rather than to
    /// set one up; it reads m_GameCreationData, so it only has meaning after InitInfo.
    /// </summary>
    public bool IsGameInfo
    {
        get
        {
            return m_GameCreationData.DefaultPanel == ECreationPanel.GameInfoLocal || m_GameCreationData.DefaultPanel == ECreationPanel.GameInfoOnline;
        }
    }

    public bool IsGameSettings
    {
        get
        {
            return m_GameCreationData.DefaultPanel == ECreationPanel.GameSettings;
        }
    }

    /// <summary>
    /// Set once in InitInfo from the init argument; most branches of this class read it.
    /// </summary>
    private GameCreationData m_GameCreationData;

    /// <summary>
    /// One UI slot per seat, in seat order; index i maps to seat i + 1 in UpdateCurrentPlayers, and
    /// the count is capped at GameInfo.GetMaxPlayer() by AddEmptyPlayer.
    /// </summary>
    private List<GamePlayerUI> m_Players = new List<GamePlayerUI>();

    /// <summary>
    /// Starts as GameSettings, so InitChat in Awake leaves the chat hidden until ChangeState moves
    /// to ChatLobby.
    /// </summary>
    private ECreationPanel m_CurrentPanelType = ECreationPanel.GameSettings;

    private GameObject m_CurrentPanel;

    /// <summary>
    /// Friend invite items shown in FriendListContainer; entries are dropped when their player
    /// takes a slot and re-added when a slot is removed.
    /// </summary>
    private List<AddFriendItem> m_FriendsToAdd = new List<AddFriendItem>();

    /// <summary>
    /// Lets Update keep the add and create buttons in sync with the slot count; SetGameCreated
    /// clears it so those buttons stay hidden afterwards.
    /// </summary>
    private bool m_UpdateBtn;

    /// <summary>
    /// Set when the server reports the private game this screen created; disconnect and back
    /// handling use its game_id for logging.
    /// </summary>
    private com.zenmerix.IGameDetails m_PrivateGameDetails;

    private ChatController Chat;

    public bool IsWaitingForGame()
    {
        return m_CurrentPanelType == ECreationPanel.ChatLobby;
    }

    /// <summary>
    /// Listeners are attached here and detached in OnDestroy, so they exist for the whole life of
    /// the screen object.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        AttachListeners();

        // The chat is created once here and reused by every later Initialize call.
        InitChat();

        ((TM_GameInfo)(object)NordadexManager.Instance.ServerConnection.GameInfo).LaunchMethod = ELaunchMethod.join;
    }

    private void Update()
    {
        // Runs only between InitInfo and SetGameCreated.
        if (!m_UpdateBtn)
        {
            return;
        }
        // The add button shows only while a seat is free, e.g. with a maximum of 4 and 4 slots it
        // hides.
        AddPlayerObj.SetActive(m_Players.Count < TM_NordadexManager.Instance.ServerConnection.GameInfo.GetMaxPlayer());

        // At least two slots are needed before a game may be created.
        CreateButton.interactable = m_Players.Count >= 2;

    }

    public void OnDestroy()
    {
        DetachListeners();

        // On info screens the shared GameInfo may hold loaded values, so it is cleared when the
        // screen goes away.
        if (IsGameInfo && NordadexManager.IsInstantiated)
        {
            TM_NordadexManager.Instance.ServerConnection.GameInfo.Reset();
        }

        base.OnDestroy();
    }

    public override void InitInfo(object aInitInfo = null)
    {
        // Reset comes first so values left from an earlier screen don't leak into IsOnline or the
        // player seats.
        TM_NordadexManager.Instance.ServerConnection.GameInfo.Reset();

        m_GameCreationData = (GameCreationData)aInitInfo;
        TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline = m_GameCreationData.IsOnline;

        SetGameName();

        // The panel is set before SetGameCreated below, because SetGameCreated checks
        // m_CurrentPanelType.
        ChangeState(m_GameCreationData.DefaultPanel);

        CreateButton.interactable = false;

        m_UpdateBtn = true;

        OnlineOptions.SetActive(m_GameCreationData.IsOnline);

        UpdateFriendList();

        com.zenmerix.async.GameConfiguration configuration = null;
        List<Player> players = null;

        // GameDetails takes priority over StatusReport; both give a configuration and player list,
        // and only the status report carries a creation time to display.
        if (m_GameCreationData.GameDetails != null)
        {
            configuration = m_GameCreationData.GameDetails.configuration;
            players = m_GameCreationData.GameDetails.players;
            OnlineCreationDate.SetActive(false);
        }
        else if (m_GameCreationData.StatusReport != null)
        {
            configuration = m_GameCreationData.StatusReport.configuration;
            players = m_GameCreationData.StatusReport.players;
            // game_created_at is read as milliseconds after the Unix epoch; adding the local UTC
            // offset turns it into local wall time, e.g. 3,600,000 ms with a +02:00 offset shows
            // as three hours after the epoch.
            TimeSpan localUtcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            DateTime utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan createdTimeSpan = TimeSpan.FromMilliseconds(m_GameCreationData.StatusReport.game_created_at);
            DateTime gameCreatedDatetTime = utc.Add(createdTimeSpan + localUtcOffset);
            string creationDateString = DateToString(gameCreatedDatetTime);
            TxtCreationDateOnline.text = creationDateString;
        }

        if (configuration != null)
        {
            SetGameCreated();
            // Every seat of the configured maximum gets a slot: with max_players 4 and 2 players,
            // two filled slots are added, then two empty ones via AddOnlinePlayer(null).
            for(int i = 0; i < configuration.max_players; ++i)
            {
                if (i < players.Count)
                {
                    AddOnlinePlayer(players[i]);
                    // Player details are shown only for players counted as in the lobby, or for
                    // everyone once the game is already playing.
                    if (IsPlayerInLobby(players[i]) || m_GameCreationData.StatusReport != null && m_GameCreationData.StatusReport.status == com.zenmerix.async.GameStatus.Playing)
                    {
                        m_Players[i].UpdateUiPlayerInfo(players[i]);
                    }
                }
                else
                {
                    AddOnlinePlayer(null);
                }
            }

            if (IsGameInfo)
            {
                // The configuration bytes are decoded into the shared GameInfo just long enough to
                // read the variant and state machine, then Reset below clears it again.
                GameConfigurationData lGameConfigurationData = ByteConverter.ByteArrayToObject<GameConfigurationData>(configuration.data);
                TM_GameInfo lGameInfo = TM_NordadexManager.Instance.ServerConnection.GameInfo;
                lGameInfo.SetGameInfoByData(lGameConfigurationData);

                string lRules = LocalizationInterface.GetLocalizedText("Menus/NormalRules");
                if (lGameInfo.GameVariantInfo.VariantType == EGameVariant.CorporateEra)
                {
                    lRules = LocalizationInterface.GetLocalizedText("Menus/CorporateRules");
                }
                TxtRulesOnline.text = lRules;

                bool lIsDraftVariantGame = EStateMachineHelper.IsDraftVariantGame(lGameInfo.CurrentStateMachineID);
                TxtDraftVariantOnline.text = GetLocalizedDraftVariantText(lIsDraftVariantGame);

                // Each format string takes one argument: On/Off text for ranked and AI
                // substitution, the number itself for minimum karma.
                TxtRanked.text = string.Format(LocalizationInterface.GetLocalizedText("Menus/Ranked"), LocalizationInterface.GetLocalizedText(configuration.rated ? "Menus/On" : "Menus/Off"));
                TxtKarma.text = string.Format(LocalizationInterface.GetLocalizedText("Menus/Karma"), configuration.min_karma);
                TxtAiSub.text = string.Format(LocalizationInterface.GetLocalizedText("Menus/AISub"), LocalizationInterface.GetLocalizedText(lGameConfigurationData.hasBotSwawp ? "Menus/On" : "Menus/Off"));

                lGameInfo.Reset();
            }
        }
        else if (!m_GameCreationData.IsOnline)
        {
            // Local info screens rebuild the slots from the save; a local screen without a save
            // starts with a single human slot.
            if (IsGameInfo && m_GameCreationData.LocalGameSave != null)
            {
                SetGameCreated();

                TxtCreationDateLocal.text = DateToString(m_GameCreationData.LocalGameSave.DateCreated);

                string lRules = LocalizationInterface.GetLocalizedText("Menus/NormalRules");
                if (m_GameCreationData.LocalGameSave.GameVariant == EGameVariant.CorporateEra)
                {
                    lRules = LocalizationInterface.GetLocalizedText("Menus/CorporateRules");
                }
                TxtRulesLocal.text = lRules;

                for (int lPlayerIndex = 0; lPlayerIndex < m_GameCreationData.LocalGameSave.Players.Count; lPlayerIndex++)
                {
                    // Agent types other than Human and AI add no slot.
                    switch (m_GameCreationData.LocalGameSave.Players[lPlayerIndex].AgentType)
                    {
                        case EAgentType.Human:
                            AddOfflinePlayer(false);
                            break;
                        case EAgentType.AI:
                            AddOfflinePlayer(true, (int)m_GameCreationData.LocalGameSave.Players[lPlayerIndex].AILevel);
                            break;
                        default:
                            break;
                    }
                }

                bool lIsDraftVariantGame = EStateMachineHelper.IsDraftVariantGame(m_GameCreationData.LocalGameSave.StateMachineID);
                TxtDraftVariantLocal.text = GetLocalizedDraftVariantText(lIsDraftVariantGame);

                TM_NordadexManager.Instance.ServerConnection.GameInfo.Reset();
            }
            else
            {
                AddOfflinePlayer(false);
            }
        }
        else
        {
            // A new online game starts with the connected player in the first slot; CreateGame
            // later relies on index 0 being that player.
            AddOnlinePlayer(NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer);
        }

        if (!m_GameCreationData.IsOnline)
        {
            // The disconnect component is removed for offline games so it takes no part in them.
            Destroy(changeToMainMenuOnDisconnect);
        }
    }

    /// <summary>
    /// Decides, in this order, by matching the connected player's w_w_w_id, by membership in
    /// GameDetails.players, then by the accepted flag of the first invitation confirmation with the
    /// same player id; no match gives false.
    /// </summary>
    private bool IsPlayerInLobby(Player aPlayer)
    {
        if (aPlayer.w_w_w_id.Equals(NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id))
        {
            return true;
        }
        if (m_GameCreationData.GameDetails != null && m_GameCreationData.GameDetails.players.Contains(aPlayer))
        {
            return true;
        }
        if (m_GameCreationData.StatusReport != null && m_GameCreationData.StatusReport.invitation != null
            && m_GameCreationData.StatusReport.invitation.confirmation != null)
        {
            for (int i = 0; i < m_GameCreationData.StatusReport.invitation.confirmation.Count; i++)
            {
                if (aPlayer.id == m_GameCreationData.StatusReport.invitation.confirmation[i].player_id)
                {
                    return m_GameCreationData.StatusReport.invitation.confirmation[i].accepted;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Instantiates the chat prefab into ChatContainer, resets scale, position and sizeDelta so it
    /// fits the container's anchors, and shows it only in the ChatLobby panel.
    /// </summary>
    private void InitChat()
    {
        Chat = Instantiate(ChatControllerPrefab).GetComponent<ChatController>();
        Chat.transform.SetParent(ChatContainer);
        Chat.transform.localScale = Vector3.one;
        (Chat.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        (Chat.transform as RectTransform).sizeDelta = Vector2.zero;
        Chat.gameObject.SetActive(m_CurrentPanelType == ECreationPanel.ChatLobby);
    }

    /// <summary>
    /// Picks a culture from the UI language, falling back to en-US, and formats as abbreviated
    /// month, two-digit day, year, then 12-hour time with the AM/PM marker.
    /// </summary>
    private string DateToString(DateTime aDateTime)
    {
        var culture = new System.Globalization.CultureInfo("en-US");
        switch (LocalizationInterface.Language)
        {
            case "Spanish":
                culture = new System.Globalization.CultureInfo("es-ES");
                break;
            case "French":
                culture = new System.Globalization.CultureInfo("fr-FR");
                break;
            case "Italian":
                culture = new System.Globalization.CultureInfo("it-IT");
                break;
            case "German":
                culture = new System.Globalization.CultureInfo("de-DE");
                break;
            case "Swedish":
                culture = new System.Globalization.CultureInfo("sv-SE");
                break;
        }

        return aDateTime.ToString("MMM dd, yyyy - hh:mmtt", culture);
    }

    /// <summary>
    /// When there are no GameDetails or no configured name, an online user gets a localized default
    /// name built from the login name, also written back to the online parameters for CreateGame;
    /// GameDetails, when present, override with the server name, and offline games without them get
    /// an empty title.
    /// </summary>
    private void SetGameName()
    {
        string lGameName = string.Empty;
        if (m_GameCreationData.GameDetails == null || string.IsNullOrEmpty(ApplicationManager.Instance.Configuration.OnlineGameParameters.GameName))
        {
            var lUser = NordadexManager.Instance.RestApi.User;
            if (lUser != null && m_GameCreationData.IsOnline)
            {
                lGameName = ApplicationManager.Instance.Configuration.OnlineGameParameters.GameName = string.Format(LocalizationInterface.GetLocalizedText("Menus/DefaultGameName"), lUser.LoginName);
            }
        }
        if (m_GameCreationData.GameDetails != null)
        {
            lGameName = m_GameCreationData.GameDetails.configuration.name;
        }
        TxtTitle.text = lGameName;
    }

    /// <summary>
    /// A null player makes an open online slot; at full capacity nothing is added.
    /// </summary>
    public void AddOnlinePlayer(Player aPlayer)
    {
        GamePlayerUI lNewUi = AddEmptyPlayer();

        if (lNewUi == null)
        {
            return;
        }
        lNewUi.CreateOnlinePlayer(aPlayer);

        // Only the first friend item whose player matches is removed, since that friend now holds
        // a seat.
        for (int i = 0; i < m_FriendsToAdd.Count; i++)
        {
            if (m_FriendsToAdd[i].GetPlayer.DowPlayer == aPlayer)
            {
                Destroy(m_FriendsToAdd[i].gameObject);
                m_FriendsToAdd.RemoveAt(i);
                break;
            }
        }

        CheckAutoDone();
    }

    /// <summary>
    /// aAILevel stays -1 for human players.
    /// </summary>
    private void AddOfflinePlayer(bool aIsAI, int aAILevel = -1)
    {
        var lNewUi = AddEmptyPlayer();

        if (lNewUi == null)
            return;

        lNewUi.CreateOfflinePlayer(aIsAI, aAILevel);

        CheckAutoDone();
    }

    /// <summary>
    /// While the AI selection panel is open, reaching the GameInfo player maximum returns to game
    /// settings on its own.
    /// </summary>
    private void CheckAutoDone()
    {
        if (m_CurrentPanelType != ECreationPanel.SelectAI)
        {
            return;
        }

        if (TM_NordadexManager.Instance.ServerConnection.GameInfo.GetPlayerCount() >= TM_NordadexManager.Instance.ServerConnection.GameInfo.GetMaxPlayer())
        {
            ChangeState(ECreationPanel.GameSettings);
        }
    }

    /// <summary>
    /// Returns null at capacity; otherwise the new slot is told its index (the count before
    /// adding), and the add button is moved back to the end of the list.
    /// </summary>
    private GamePlayerUI AddEmptyPlayer()
    {
        if (m_Players.Count >= TM_NordadexManager.Instance.ServerConnection.GameInfo.GetMaxPlayer())
        {
            return null;
        }

        var lNewUi = Instantiate(GamePlayerPrefab, PlayerListContainer);
        lNewUi.Initialize(this, m_Players.Count);
        m_Players.Add(lNewUi);

        AddPlayerObj.transform.SetAsLastSibling();

        return lNewUi;
    }

    /// <summary>
    /// The old panel is hidden first; for None there is no new panel, so nothing is shown and
    /// m_CurrentPanelType keeps its previous value.
    /// </summary>
    private void ChangeState(ECreationPanel aPanelType)
    {
        if (m_CurrentPanel != null)
        {
            m_CurrentPanel.SetActive(false);
        }

        m_CurrentPanel = GetPanelPrefab(aPanelType);

        if (m_CurrentPanel == null)
        {
            return;
        }

        m_CurrentPanel.SetActive(true);
        m_CurrentPanelType = aPanelType;
        ChangeAddButtonState(aPanelType);
    }

    /// <summary>
    /// The add button looks selected only while the AI selection panel is open.
    /// </summary>
    private void ChangeAddButtonState(ECreationPanel aPanelType)
    {
        if (aPanelType == ECreationPanel.SelectAI)
        {
            AddButtonBackground.color = AddButtonAvatarColorSelected;
            AddButtonAvatar.sprite = AddButtonAvatarSelected;
        }
        else
        {
            AddButtonBackground.color = AddButtonAvatarColorNotSelected;
            AddButtonAvatar.sprite = AddButtonAvatarNotSelected;
        }
    }

    /// <summary>
    /// ChatLobby also initializes the chat as a side effect; an unlisted panel type throws.
    /// </summary>
    private GameObject GetPanelPrefab(ECreationPanel aPanelType)
    {
        switch (aPanelType)
        {
            case ECreationPanel.None:
                return null;

            case ECreationPanel.GameSettings:
                return GameSettingsPanel;

            case ECreationPanel.InvitePlayers:
                return InvitePlayerPanel;

            case ECreationPanel.SelectAI:
                return SelectAIPanel;

            case ECreationPanel.GameInfoLocal:
                return GameInfoLocalPanel;

            case ECreationPanel.GameInfoOnline:
                return GameInfoOnlinePanel;

            case ECreationPanel.ChatLobby:
                UpdateGameLobby();
                return Chat.gameObject;
            default:
                throw new Exception("Unable to find prefab for Panel Type : " + aPanelType);
        }
    }

    private void AttachListeners()
    {
        TM_NordadexManager.Instance.ServerConnection.PlayerJoinedEvent += OnPlayerJoinedEvent;
        TM_NordadexManager.Instance.ServerConnection.PlayerLeavedEvent += OnPlayerLeavedEvent;
        TM_NordadexManager.Instance.ServerConnection.OnJoinGameDenied += OnJoinGameDenied;
        TM_NordadexManager.Instance.ServerConnection.GameStartEvent += OnGameStarted;
        TM_NordadexManager.Instance.ServerConnection.FriendListReceivedEvent += UpdateFriendList;
        TM_NordadexManager.Instance.ServerConnection.OnInviteAnswerReceived += OnInviteAnsweredHandler;
        TM_NordadexManager.Instance.ServerConnection.OnPrivateGameCreated += OnPrivateGameCreated;
        TM_NordadexManager.Instance.ServerConnection.DisconnectedFromServer += OnDisconnected;
    }

    /// <summary>
    /// Guarded because the manager or its connection may already be gone when this screen is
    /// destroyed.
    /// </summary>
    private void DetachListeners()
    {
        if (NordadexManager.IsInstantiated && NordadexManager.Instance.ServerConnection != null)
        {
            TM_NordadexManager.Instance.ServerConnection.PlayerJoinedEvent -= OnPlayerJoinedEvent;
            TM_NordadexManager.Instance.ServerConnection.PlayerLeavedEvent -= OnPlayerLeavedEvent;
            TM_NordadexManager.Instance.ServerConnection.OnJoinGameDenied -= OnJoinGameDenied;
            TM_NordadexManager.Instance.ServerConnection.GameStartEvent -= OnGameStarted;
            TM_NordadexManager.Instance.ServerConnection.FriendListReceivedEvent -= UpdateFriendList;
            TM_NordadexManager.Instance.ServerConnection.OnInviteAnswerReceived -= OnInviteAnsweredHandler;
            TM_NordadexManager.Instance.ServerConnection.OnPrivateGameCreated -= OnPrivateGameCreated;
            TM_NordadexManager.Instance.ServerConnection.DisconnectedFromServer -= OnDisconnected;
        }
    }

    /// <summary>
    /// Inside a game the stored game details are cleared and the stop event is logged without an
    /// id; otherwise a created private game is logged with its id.
    /// </summary>
    private void OnDisconnected()
    {
        var lConnectionHandler = NordadexManager.Instance.ServerConnection;
        if (lConnectionHandler.IsInGame())
        {
            lConnectionHandler.Persistence.CurrentGameDetails = null;
            MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("network_error", string.Empty);
        }
        else if (m_PrivateGameDetails != null)
        {
            string lGameId = m_PrivateGameDetails.game_id.ToString();
            MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("network_error", lGameId);
        }
    }

    /// <summary>
    /// Marks the launch as an invite sent; if no slot is still waiting the game starts at once,
    /// otherwise the chat opens for the new game id.
    /// </summary>
    private void OnPrivateGameCreated(com.zenmerix.IGameDetails aPrivateGameDetails)
    {
        m_PrivateGameDetails = aPrivateGameDetails;

        ((TM_GameInfo)(object)NordadexManager.Instance.ServerConnection.GameInfo).LaunchMethod = ELaunchMethod.inviteSent;

        if (HaveAllPlayersAccepted())
        {
            var lGameConfigData = ByteConverter.ByteArrayToObject<GameConfigurationData>(aPrivateGameDetails.configuration.data);
            OnGameStarted(lGameConfigData);
        }
        else
        {
            Chat.Initialize(aPrivateGameDetails.game_id);
            MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStartEvent(aPrivateGameDetails.game_id.ToString());
        }
        // An invite action is logged for each listed player except the connected one.
        for (int i = 0; i < m_PrivateGameDetails.players.Count; i++)
        {
            var lPlayerId = m_PrivateGameDetails.players[i].w_w_w_id;
            if (lPlayerId == NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id)
            {
                continue;
            }
            MonoSingleton<TM_AmplitudeManager>.Instance.LogFriendManagementAction(lPlayerId, "invite");
        }
    }

    /// <summary>
    /// A declined invite shows a popup whose every button backs out of the screen; an accept
    /// refreshes the matching slot and may complete the private game.
    /// </summary>
    private void OnInviteAnsweredHandler(com.zenmerix.async.InvitationAnsweredRequest aInvitationAnswered)
    {
        if (!aInvitationAnswered.accept)
        {
            var lCallback = new GenericPopupInfo();
            lCallback.OkButtonCallback = lCallback.NoButtonCallback = lCallback.YesButtonCallback = () =>
            {
                OnBackButtonClick();
                MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("quit", string.Empty);
            };

            var lText = LocalizationInterface.GetLocalizedText("Menu/Invitation_GameCancelled");
            GenericPopup.Show(EGenericPopupPreset.YesOnly, lText, lCallback);

            return;
        }
        else
        {
            foreach (var lPlayer in m_Players)
            {
                if (lPlayer.WwwId == aInvitationAnswered.invitee.w_w_w_id)
                {
                    lPlayer.UpdateUiPlayerInfo(aInvitationAnswered.invitee);
                }
            }
        }

        // Answers for a game other than the created private one are ignored.
        if (m_PrivateGameDetails == null)
        {
            return;
        }

        if (m_PrivateGameDetails.game_id != aInvitationAnswered.game_id)
        {
            return;
        }

        // The handler is subscribed before the list is requested so the reply can't be missed;
        // OnGameListUpdated then joins the game.
        if (HaveAllPlayersAccepted())
        {
            NordadexManager.Instance.ServerConnection.StartedGameListReceivedEvent += OnGameListUpdated;
            NordadexManager.Instance.ServerConnection.GetStartedGameList();
        }
    }

    private void OnGameListUpdated()
    {
        // Unsubscribes first so the join runs only once per request.
        NordadexManager.Instance.ServerConnection.StartedGameListReceivedEvent -= OnGameListUpdated;
        TM_NordadexManager.Instance.ServerConnection.JoinGame(m_PrivateGameDetails.game_id, "private_game");
    }

    /// <summary>
    /// True when no slot is in the Waiting state; an empty slot list also gives true.
    /// </summary>
    private bool HaveAllPlayersAccepted()
    {
        bool lAllPlayersAccepted = true;
        foreach (var lPlayer in m_Players)
        {
            if (lAllPlayersAccepted && lPlayer.CurrentState == EGamePlayerState.Waiting)
            {
                lAllPlayersAccepted = false;
            }
        }
        return lAllPlayersAccepted;
    }

    /// <summary>
    /// For the local player the chat opens on the current game unless the game is already full, and
    /// a table start is logged.
    /// </summary>
    private void OnPlayerJoinedEvent(Player aPlayer)
    {
        Chat.gameObject.SetActive(true);
        if (NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id == aPlayer.w_w_w_id)
        {
            if (NordadexManager.Instance.ServerConnection.Persistence.CurrentGameDetails.players.Count != NordadexManager.Instance.ServerConnection.Persistence.CurrentGameDetails.configuration.max_players && Chat != null)
            {
                Chat.Initialize(NordadexManager.Instance.ServerConnection.Persistence.CurrentGameDetails.game_id);
            }
            MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStartEvent(NordadexManager.Instance.ServerConnection.Persistence.CurrentGameDetails.game_id.ToString());
        }

        // A slot already holding this w_w_w_id is refreshed; otherwise the first waiting slot
        // takes the player, and with none free the join is not shown.
        if (m_Players.Exists(p => p.WwwId == aPlayer.w_w_w_id))
        {
            m_Players.Find(p => p.WwwId == aPlayer.w_w_w_id).UpdateUiPlayerInfo(aPlayer);
        }
        else
        {
            GamePlayerUI lNextAvailable = GetNextPlayerSlot();
            if (lNextAvailable != null)
            {
                lNextAvailable.UpdateUiPlayerInfo(aPlayer);
            }
        }
    }

    private void OnPlayerLeavedEvent(Player aPlayer)
    {
        // Only the first non-waiting slot with the leaving player's id is handled.
        for (int i = 0; i < m_Players.Count; i++)
        {
            if (m_Players[i].CurrentState == EGamePlayerState.Waiting || m_Players[i].WwwId != aPlayer.w_w_w_id)
            {
                continue;
            }
            // Private games can't lose a member, so the screen closes with a popup; public games
            // reopen the slot for the next join.
            if (m_GameCreationData.IsPrivate)
            {
                GenericPopup.Show(EGenericPopupPreset.CancelOnly, LocalizationInterface.GetLocalizedText("Menu/Invitation_LeftGameCancelled"));
                OnBackButtonClick();
                MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("quit", string.Empty);
            }
            else
            {
                m_Players[i].SetWaiting();
            }
            break;
        }
    }

    private void OnJoinGameDenied(com.zenmerix.async.LobbyJoinDeniedRequest aDeniedRequest)
    {
        Logger.Log("Join Game Denied " + aDeniedRequest.cause.ToString(), ELogType.UI);

        // The key ends with the numeric cause, e.g. cause value 2 reads "ErrorMsg/JoinDenied_2".
        string lDeniedMessage = LocalizationInterface.GetLocalizedText("ErrorMsg/JoinDenied_" + (int)aDeniedRequest.cause);
        GenericPopup.Show(EGenericPopupPreset.YesOnly, lDeniedMessage, new GenericPopupInfo());

        // After leaving, the previous screen is shown before this one is hidden.
        NordadexManager.Instance.ServerConnection.LeaveGame(true);

        ScreenManager.Instance.ShowLastScreen();

        ScreenManager.Instance.HideScreen(this);
    }

    private void OnGameStarted(GameConfigurationData aConfigData)
    {
        // Online start events are ignored until the connection reports the game as started; then
        // the shared GameInfo is filled from the sent configuration.
        if (TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline)
        {
            if (!TM_NordadexManager.Instance.ServerConnection.IsInGameStarted)
            {
                return;
            }
            TM_NordadexManager.Instance.ServerConnection.GameInfo.SetGameInfoByData(aConfigData);
            MonoSingleton<TM_AmplitudeManager>.Instance.LogLobbyStopEvent("match_start");
        }

        GameManager.Instance.LoadGamescene(() =>
        {
            // Only offline games hide the background and this screen once the game scene has
            // loaded.
            if (!TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline)
            {
                ScreenManager.Instance.HideScreen(EScreen.BackgroundScreen);
                ScreenManager.Instance.HideScreen(this);
            }
        });
    }

    /// <summary>
    /// The items created earlier are destroyed and the list is rebuilt from the server friend list.
    /// </summary>
    private void UpdateFriendList()
    {
        for (int i = 0; i < m_FriendsToAdd.Count; i++)
        {
            Destroy(m_FriendsToAdd[i].gameObject);
        }
        m_FriendsToAdd = new List<AddFriendItem>();
        for (int i = 0; i < TM_NordadexManager.Instance.ServerConnection.FriendList.Count; ++i)
        {
            AddFriendItem(TM_NordadexManager.Instance.ServerConnection.FriendList[i]);
        }
    }

    /// <summary>
    /// Returns the first waiting slot in seat order, or null when every slot is taken.
    /// </summary>
    private GamePlayerUI GetNextPlayerSlot()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            if (m_Players[i].CurrentState == EGamePlayerState.Waiting)
            {
                return m_Players[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Freezes the slot list: Update stops changing the buttons, and the add and create buttons are
    /// hidden.
    /// </summary>
    private void SetGameCreated()
    {
        m_UpdateBtn = false;
        AddPlayerObj.SetActive(false);
        CreateButton.gameObject.SetActive(false);

        // A settings panel is closed, while info screens and the chat lobby stay as they are.
        if (!IsGameInfo && m_CurrentPanelType != ECreationPanel.ChatLobby)
        {
            ChangeState(ECreationPanel.None);
        }
    }

    private void UpdateGameLobby()
    {
        // Without a status report the chat is initialized with game id 0.
        Chat.Initialize(m_GameCreationData.StatusReport == null ? 0 : m_GameCreationData.StatusReport.game_id);
    }

    /// <summary>
    /// Leaving a game or logging the quit happens only while logged in; the base class then handles
    /// the navigation.
    /// </summary>
    public override bool OnBackButtonClick()
    {
        if (NordadexManager.Instance.IsLoggedIn())
        {
            if (NordadexManager.Instance.ServerConnection.IsInGame())
            {
                NordadexManager.Instance.ServerConnection.LeaveGame(true);
                MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("quit", string.Empty);
            }
            else if (m_PrivateGameDetails != null)
            {
                string lGameId = m_PrivateGameDetails.game_id.ToString();
                MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("quit", lGameId);
            }
        }

        return base.OnBackButtonClick();
    }

    /// <summary>
    /// A nonzero IsDraftVariantGame picks the draft state machine for each mode: online,
    /// pass-and-play or solo.
    /// </summary>
    private static EStateMachine GetStateMachineIDFromGameConfiguration(GameCreationData aCreationData, OnlineGameParameters aGameParameters, TM_GameInfo aGameInfo)
    {
        EStateMachine lStateMachineID;

        if (aCreationData.IsOnline)
        {
            lStateMachineID = aGameParameters.IsDraftVariantGame == 0 ? EStateMachine.OnlineStandard : EStateMachine.OnlineStandardDraft;
        }
        else
        {
            if (aGameInfo.IsPassAndPlayGame())
            {
                lStateMachineID = aGameParameters.IsDraftVariantGame == 0 ? EStateMachine.PassAndPlayStandard : EStateMachine.PassAndPlayDraft;
            }
            else
            {
                lStateMachineID = aGameParameters.IsDraftVariantGame == 0 ? EStateMachine.OfflineStandard : EStateMachine.OfflineStandardDraft;
            }
        }
        return lStateMachineID;
    }

    /// <summary>
    /// The localized format takes the On/Off text as its only argument.
    /// </summary>
    private static string GetLocalizedDraftVariantText(bool aIsDraftVariantGame)
    {
        string lDraftVariantText = LocalizationInterface.GetLocalizedText("Menus/DraftVariant");
        string lOnOffText = LocalizationInterface.GetLocalizedText(aIsDraftVariantGame ? "Menus/On" : "Menus/Off");
        return string.Format(lDraftVariantText, lOnOffText);
    }

    /// <summary>
    /// Seat numbers 1..N are shuffled with the current millisecond (0 to 999) as seed, e.g. 3 slots
    /// give a random order of [1, 2, 3].
    /// </summary>
    public void CreateGame()
    {
        List<int> lNumberPlayers = new List<int>();
        for (int i = 1; i <= m_Players.Count; i++)
        {
            lNumberPlayers.Add(i);
        }
        lNumberPlayers.Shuffle((int)DateTime.Now.Millisecond);

        List<int> lInviteAcceptedPlayerWwwIds = null;
        // Private online games send every slot's WwwId as accepted invitees; other games send
        // null.
        if (m_GameCreationData.IsOnline && m_GameCreationData.IsPrivate)
        {
            lInviteAcceptedPlayerWwwIds = m_Players.Select(p => p.WwwId).ToList();
        }

        var lOnlineGameParameters = ApplicationManager.Instance.Configuration.OnlineGameParameters;
        var lGameInfo = TM_NordadexManager.Instance.ServerConnection.GameInfo;

        // The state machine is stored on the shared GameInfo before the request, derived from the
        // online, pass-and-play and draft settings.
        TM_NordadexManager.Instance.ServerConnection.GameInfo.CurrentStateMachineID = GetStateMachineIDFromGameConfiguration(m_GameCreationData, lOnlineGameParameters, lGameInfo);

        NordadexManager.Instance.ServerConnection.CreateGame(
            lOnlineGameParameters.GameName,
            lNumberPlayers,
            Convert.ToBoolean(lOnlineGameParameters.UseBotSwap),
            lOnlineGameParameters.MinimumKarma,
            lOnlineGameParameters.MinimumRank,
            Convert.ToBoolean(lOnlineGameParameters.IsRankedGame),
            OnlineGameParameters.AllowedTimes[lOnlineGameParameters.GameTime].Item2,
            m_GameCreationData.IsPrivate ? "private_game" : string.Empty,
            lInviteAcceptedPlayerWwwIds
        );

        SetGameCreated();

        if (m_GameCreationData.IsOnline)
        {
            // Index 0 is the creator, so only later seats are set to Waiting for other players to
            // fill.
            for (int i = 1; i < m_Players.Count; i++)
            {
                m_Players[i].ChangeState(EGamePlayerState.Waiting);
            }

            Chat.gameObject.SetActive(true);
        }

        // Set last, replacing the join value set in Awake.
        lGameInfo.LaunchMethod = ELaunchMethod.create;
    }

    /// <summary>
    /// Private online games open the invite panel, public ones add an open slot, and offline games
    /// open AI selection; the confirm sound plays in every case.
    /// </summary>
    public void AddPlayerClick()
    {
        if (m_GameCreationData.IsOnline)
        {
            if (m_GameCreationData.IsPrivate)
            {
                ChangeState(ECreationPanel.InvitePlayers);
            }
            else
            {
                AddOnlinePlayer(null);
            }
        }
        else
        {
            ChangeState(ECreationPanel.SelectAI);
        }
        AudioInterface.PlaySound("SFX_MENU_CONFIRM");
    }

    public void AddHumanClick()
    {
        AddOfflinePlayer(false);
    }

    public void AddAIClick(int aDifficulty)
    {
        AddOfflinePlayer(true, aDifficulty);
    }

    public void BackToGameSettingPanel()
    {
        ChangeState(ECreationPanel.GameSettings);
    }

    /// <summary>
    /// Unity's Destroy is deferred to the end of the frame, so the slot's Player can still be read
    /// to put it back in the friend list before the seats are rebuilt.
    /// </summary>
    public void RemovePlayer(GamePlayerUI aPlayer)
    {
        Destroy(aPlayer.gameObject);
        m_Players.Remove(aPlayer);
        AddFriendItem(aPlayer.Player);
        UpdateCurrentPlayers();
    }

    private void AddFriendItem(LorvaTor.EltaVio.Player aPlayer)
    {
        AddFriendItem lNewFriend = Instantiate(FriendPlayerPrefab, FriendListContainer);
        lNewFriend.Init(this, aPlayer);
        lNewFriend.transform.localScale = Vector3.one;
        m_FriendsToAdd.Add(lNewFriend);
    }

    /// <summary>
    /// Rebuilds GameInfo seats from the slot list so seat numbers stay contiguous, e.g. removing
    /// slot 2 of 3 moves the old third slot to seat 2.
    /// </summary>
    private void UpdateCurrentPlayers()
    {
        TM_GameInfo lGameInfo = TM_NordadexManager.Instance.ServerConnection.GameInfo;
        //On commence par tout supprimer
        for (int i = 0; i < lGameInfo.GetMaxPlayer(); i++)
        {
            lGameInfo.RemovePlayer(i + 1);
        }

        //Et on ajoute nos player un par un
        for (int i = 0; i < m_Players.Count; i++)
        {
            // ChangeData gives the slot its new index and returns an AI level, or -1 when no level
            // applies.
            int lIAValue = m_Players[i].ChangeData(i);
            TM_Player lPlayer = (TM_Player)lGameInfo.AddPlayer(m_Players[i].Player, i + 1, m_Players[i].IsHumanAgent() ? EAgentType.Human : EAgentType.AI);
            if (lIAValue != -1)
            {
                ((TM_AIAgent)lPlayer.Agent).SetAILevel((EAILevel)lIAValue);
            }
        }
    }
}
