/*
 * Drives one player slot on the game-creation screen. It creates or shows the seat's player, then
 * paints the slot's avatar, name, colours and remove button for one of four states: waiting, AI,
 * human or in lobby. The parent screen calls Initialize first to give the slot its index. Offline
 * slots then get a player through CreateOfflinePlayer, and online slots through CreateOnlinePlayer
 * or UpdateUiPlayerInfo. Seats in the shared game info count from one, so every call there passes
 * the slot index plus one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LorvaTor.EltaVio;
using LorvaTor.LoggerModule;
using LorvaTor.Localization;

public class GamePlayerUI : MonoBehaviour
{
    #region References

    [Header("References")]
    [SerializeField] private Button RemoveButton = null;
    [SerializeField] private Image Avatar = null;
    [SerializeField] private TextMeshProUGUI PlayerName = null;

    [SerializeField] private Image ImgIcon = null;
    [Header("Colors")]
    [SerializeField] private Color HumanColor;
    [SerializeField] private Color AIEasyColor;
    [SerializeField] private Color AIMediumColor;
    [SerializeField] private Color AIHardColor;

    [SerializeField] private Color WaitingColor;

    #endregion

    #region Assets

    [Header("Assets")]
    [SerializeField] private Sprite LoadingSprite = null;
    [SerializeField] private Sprite HumanSprite = null;
    [SerializeField] private Sprite AISprite = null;
    [SerializeField] private Sprite WaitingSprite = null;
    #endregion

    #region Own Variables

    /// <summary>
    /// Id of the online player shown here. Only the online paths set it, and it is used to fetch
    /// that player's info and avatar.
    /// </summary>
    public int WwwId {  get; private set; }
    private bool m_IsAI = false;
    public EGamePlayerState CurrentState { get; private set; }
    public Player Player { get; private set; }

    /// <summary>
    /// Zero-based slot position. The seat number and the displayed number are this plus one, and
    /// ChangeData can move it.
    /// </summary>
    private int m_Index;
    private GameCreationScreen m_Parent;

    #endregion

    #region Public Methods

    /// <summary>
    /// Must run before the other methods, because they read m_Parent and m_Index. In game-info mode
    /// the slot never offers removal.
    /// </summary>
    public void Initialize( GameCreationScreen aParent, int aIndex )
    {
        m_Parent = aParent;
        m_Index = aIndex;
        if(m_Parent.IsGameInfo)
        {
            RemoveButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Player is assigned before ChangeState runs, because the AI branch looks up its colour from
    /// Player's agent.
    /// </summary>
    public void CreateOfflinePlayer( bool aIsAI, int aAILevel )
    {
        string aName = SetPlayerName(aIsAI, aAILevel);

        if ( aIsAI )
        {
            Player = TM_NordadexManager.Instance.ServerConnection.GameInfo.CreateAIPlayer(null, m_Index + 1, (EAILevel)aAILevel, EPlayerPresence.Absent, aName) as TM_Player;

            ChangeState(EGamePlayerState.WithAI, AISprite, aName);
        }
        else
        {
            Player = TM_NordadexManager.Instance.ServerConnection.GameInfo.CreatePlayer(null, m_Index + 1, EAgentType.Human, EPlayerPresence.Absent, aName) as TM_Player;

            ChangeState(EGamePlayerState.WithHuman, Player.Avatar, aName);

            // Slot 0 is the first human, and OnRemovePlayer refuses to remove it, so its button is
            // hidden.
            if ( m_Index == 0 )
            {
                RemoveButton.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Formats the localized turn-bar text with the one-based seat. For an AI it adds a line break
    /// and the level's label. Slot 2 with a hard AI gives the bar text for 3, then the hard label.
    /// A level that matches no case leaves the second line empty.
    /// </summary>
    private string SetPlayerName(bool aIsAI, int aAILevel)
    {
        if ( aIsAI )
        {
            string aName = string.Empty;
            switch ( aAILevel )
            {
                case (int)EAILevel.Easy: aName = LocalizationInterface.GetLocalizedText("Menus/AIEasy"); break;
                case (int)EAILevel.Medium: aName = LocalizationInterface.GetLocalizedText("Menus/AIMedium"); break;
                case (int)EAILevel.Hard: aName = LocalizationInterface.GetLocalizedText("Menus/AIHard"); break;
            }

            return string.Format(LocalizationInterface.GetLocalizedText("GameMessage/PlayerTurnBar"), ( m_Index + 1 )) + "\n" + aName;
        }
        else
        {
            return string.Format(LocalizationInterface.GetLocalizedText("GameMessage/PlayerTurnBar"), ( m_Index + 1 ));
        }
    }

    /// <summary>
    /// If the player is the connected user, the slot goes straight to InLobby with the user's own
    /// avatar. Any other player, or null, shows Waiting. WwwId is kept only for a non-null player.
    /// </summary>
    public void CreateOnlinePlayer( com.zenmerix.Player aPlayer, bool aIsPrivate = false )
    {
        if ( aPlayer != null )
        {
            if ( aPlayer.w_w_w_id.Equals(NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id) )
            {
                ChangeState(EGamePlayerState.InLobby, TM_NordadexManager.Instance.RestApi.Avatar, aPlayer.name, true);
            }
            else
            {
                ChangeState(EGamePlayerState.Waiting);
            }

            WwwId = aPlayer.w_w_w_id;

        }
        else
        {
            ChangeState(EGamePlayerState.Waiting);
        }
    } 

    /// <summary>
    /// Shows the player at once with no avatar. It then fetches the user info and then the avatar
    /// sprite, and OnInviterAvatarFetched applies the sprite when it arrives.
    /// </summary>
    public void UpdateUiPlayerInfo( com.zenmerix.Player aPlayer )
    {
        WwwId = aPlayer.w_w_w_id;

        ChangeState(EGamePlayerState.WithHuman, null, aPlayer.name, WwwId == NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id);

        TM_NordadexManager.Instance.RestApi.FetchUserInfo(OnInviterUserInfoFetched, null, WwwId);
    }

    public void SetWaiting()
    {
        ChangeState(EGamePlayerState.Waiting);
    }

    /// <summary>
    /// Waiting and InLobby hide the remove button's GameObject. WithAI and WithHuman only enable
    /// its component and leave its active state as it was. The "You" suffix appears only online
    /// when aIsMe is true. CurrentState is recorded after painting.
    /// </summary>
    public void ChangeState(EGamePlayerState aState, Sprite aAvatar = null, string aName = "", bool aIsMe = false)
    {
        switch ( aState )
        {
            case EGamePlayerState.Waiting:
                RemoveButton.enabled = true;
                RemoveButton.gameObject.SetActive(false);

                ImgIcon.sprite = LoadingSprite;

                PlayerName.text = LocalizationInterface.GetLocalizedText("Menus/Waiting");
                Avatar.color = WaitingColor;
                PlayerName.color = WaitingColor;
                Avatar.sprite = WaitingSprite;

                break;
            case EGamePlayerState.WithAI:
                RemoveButton.enabled = true;
                ImgIcon.sprite = null;

                Avatar.sprite = AISprite;
                Avatar.color = GetAIColor();
                PlayerName.color = GetAIColor();

                PlayerName.text = aName;

                break;
            case EGamePlayerState.WithHuman:
                RemoveButton.enabled = true;

                ImgIcon.sprite = null;
                Avatar.sprite = aAvatar;
                PlayerName.text = aName;
                Avatar.color = HumanColor;
                PlayerName.color = HumanColor;

                if(TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline && aIsMe)
                {
                    PlayerName.text += " " + LocalizationInterface.GetLocalizedText("Menus/You");
                }

                break;
            case EGamePlayerState.InLobby:

                RemoveButton.gameObject.SetActive(false);

                ImgIcon.sprite = null;
                Avatar.sprite = aAvatar;
                PlayerName.text = aName;
                Avatar.color = HumanColor;
                PlayerName.color = HumanColor;

                if ( TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline && aIsMe )
                {
                    PlayerName.text += " " + LocalizationInterface.GetLocalizedText("Menus/You");
                }

                break;
        }

        CurrentState = aState;
    }

    /// <summary>
    /// Casts Player to TM_Player and reads its AI agent's level, so Player must already be an AI
    /// player. An unknown level is logged and gives white.
    /// </summary>
    private Color GetAIColor()
    {
        switch (((TM_Player)Player).AIAgent.AILevel)
        {
            case EAILevel.Easy: return AIEasyColor;
            case EAILevel.Medium: return AIMediumColor;
            case EAILevel.Hard: return AIHardColor;
            default:
                Debug.Log("Ai level not set properly");
                return Color.white;
        }
    }

    /// <summary>
    /// Moves the slot to a new index, recolours the player from the colour bank at that index, and
    /// rebuilds its name for the new seat. It returns the AI level as an int, or -1 for a non-AI
    /// agent.
    /// </summary>
    public int ChangeData( int aIndex )
    {
        m_Index = aIndex;

        EPlayerColor playerColorTypeAt = GameManager.Instance.DataSet.ColorBank.GetPlayerColorTypeAt(aIndex);

        ((TM_Player)Player).ChangeColor(playerColorTypeAt);

        int aLevel = -1;

        if ( Player.Agent is AiAgent )
        {
            aLevel = (int)( (TM_AIAgent)Player.Agent ).AILevel;
        }

        Player.ChangeName(SetPlayerName(Player.Agent is AiAgent, aLevel));

        PlayerName.text = Player.Name;
        return aLevel;
    }

    public bool IsHumanAgent()
    {
        return Player.Agent is HumanAgent;
    }
    #endregion

    #region Server Methods
    private void OnInviterUserInfoFetched( TorsaNix.RestApi.User aUserInfo )
    {
        TM_NordadexManager.Instance.FetchPlayerAvatar(aUserInfo.Avatar, WwwId, OnInviterAvatarFetched);
    }

    /// <summary>
    /// Unity reports a destroyed Image as null, so a reply that arrives after the slot is gone is
    /// dropped.
    /// </summary>
    private void OnInviterAvatarFetched( Sprite aAvatarImage )
    {
        if ( Avatar != null )
            Avatar.sprite = aAvatarImage;
    }

    #endregion

    /// <summary>
    /// Refuses for the connected user's own seat in an online game, and for slot 0. Otherwise seat
    /// m_Index + 1 is removed from the game info before the parent drops this slot.
    /// </summary>
    public void OnRemovePlayer()
    {
        if(TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline)
        {
            if ( Player.IsMe() )
                return;
        }

        if ( m_Index == 0 )
        {
            return;
        }

        TM_NordadexManager.Instance.ServerConnection.GameInfo.RemovePlayer(m_Index + 1);

        m_Parent.RemovePlayer(this);
    }
}
