/*
 * Popup that presents a received game invitation and sends the player's answer to the server.
 * Initialize picks the inviter, fills the texts from the game details and starts an asynchronous
 * fetch of the inviter's user info and then the avatar. Accepting, declining or pressing back
 * sends the answer and hides the screen without history. Listeners attached in Awake and removed
 * in OnDestroy hide the screen on disconnect, keeping the invite queued, and replace it with a
 * notice popup when a declined answer arrives.
 */
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class InvitePopupScreen : BaseScreen
{
	[Header("References")]
	[Header("Text")]
	[SerializeField] private TextMeshProUGUI	PlayerInviteText;
	[SerializeField] private TextMeshProUGUI	GameVariantText;
	[SerializeField] private TextMeshProUGUI	DraftVariantText;
	[SerializeField] private TextMeshProUGUI	KarmaText;
	[SerializeField] private TextMeshProUGUI	RankedText;
	[SerializeField] private TextMeshProUGUI	TimeText;
	[SerializeField] private TextMeshProUGUI	AIHotSwapText;
	[SerializeField] private TextMeshProUGUI	NumbPeopleGameText;


	[Header("Images")]
	[SerializeField] private Image	InviterAvatar;


	private const string NORMAL_RULES_KEY = "Menus/NormalRules";
	private const string CORPORATE_ERA_RULES_KEY = "Menus/CorporateRules";
	private const string KARMA_TEXT_KEY = "Menus/Karma";
	private const string RANKED_TEXT_KEY = "Menus/Ranked";
	private const string TIME_TEXT_KEY = "Menus/Time";
	private const string AI_HOT_SWAP_TEXT_KEY = "Menus/AISub";


	/// <summary>
	/// Held so that the answer and the re-queue on disconnect refer to the same game.
	/// </summary>
	private com.zenmerix.IGameDetails			m_GameDetails;
	private com.zenmerix.Player					m_Inviter;


	//================================================================
	// Lifecycle
	//================================================================


	protected override void	Awake()
	{
		base.Awake();

		AttachListeners();
	}


	//================================================================
	// Listeners
	//================================================================


	private void	AttachListeners()
	{
		TM_NordadexManager.Instance.ServerConnection.DisconnectedFromServer += OnDisconnected;
		// Subscribed in Awake, so the handlers run from creation until DetachListeners is called
		// in OnDestroy.
		TM_NordadexManager.Instance.ServerConnection.OnInviteAnswerReceived += OnInviteAnsweredHandler;
	}


	private void	DetachListeners()
	{
		// This check lets OnDestroy run during shutdown, when the manager or its connection may no
		// longer exist.
		if ( MonoSingleton<NordadexManager>.IsInstantiated && LorvaTor.MonoSingleton<NordadexManager>.Instance.ServerConnection != null )
		{
			TM_NordadexManager.Instance.ServerConnection.DisconnectedFromServer -= OnDisconnected;
			TM_NordadexManager.Instance.ServerConnection.OnInviteAnswerReceived -= OnInviteAnsweredHandler;
		}
	}


	//================================================================
	// Public API
	//================================================================


	public void	Initialize( com.zenmerix.IGameDetails aGameDetails )
	{
		m_GameDetails = aGameDetails;

		// Fetch user specific info
		m_Inviter = null;
		// The inviter is the first listed player who is not the connected player. The details must
		// therefore list at least one other player, or the m_Inviter.name access below throws.
		foreach ( com.zenmerix.Player player in aGameDetails.players )
		{
			if ( player.w_w_w_id != TM_NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id )
			{
				m_Inviter = player;
				break;
			}
		}
        
		PlayerInviteText.text = string.Format( LocalizationInterface.GetLocalizedText("Menus/Invitation"), m_Inviter.name );
		// User info arrives in OnInviterUserInfoFetched, which then requests the avatar; the texts
		// do not wait for either.
		TM_NordadexManager.Instance.RestApi.FetchUserInfo(OnInviterUserInfoFetched, null, m_Inviter.w_w_w_id);

		SetupGameDetails(m_GameDetails);
	}


	private void	SetupGameDetails(com.zenmerix.IGameDetails aGameDetails)
	{
		// The configuration bytes decode in two stages: the outer GameConfigurationData carries
		// the bytes of the game info data.
		GameConfigurationData gameConfigData = ByteConverter.ByteArrayToObject<GameConfigurationData>(aGameDetails.configuration.data);
		TM_GameInfo.TM_GameInfoData gameInfoData = ByteConverter.ByteArrayToObject<TM_GameInfo.TM_GameInfoData>(gameConfigData.GameInfoData);

		GameVariantText.text = LocalizationInterface.GetLocalizedText( gameInfoData.GameVariant == (int)EGameVariant.CorporateEra ? CORPORATE_ERA_RULES_KEY : NORMAL_RULES_KEY );

		bool isDraftOn = EStateMachineHelper.IsDraftVariantGame( ( EStateMachine )gameInfoData.StateMachineID );
		string onOffText = LocalizationInterface.GetLocalizedText( isDraftOn ? "Menus/On" : "Menus/Off" );
		DraftVariantText.text = string.Format( LocalizationInterface.GetLocalizedText( "Menus/DraftVariant" ), onOffText );
        
		// The displayed value is min_karma divided by 20, plus one; for example, 40 gives 3.
		KarmaText.text = string.Format(LocalizationInterface.GetLocalizedText(KARMA_TEXT_KEY), (aGameDetails.configuration.min_karma / 20 + 1).ToString());
		RankedText.text = string.Format( LocalizationInterface.GetLocalizedText( RANKED_TEXT_KEY ), LocalizationInterface.GetLocalizedText( aGameDetails.configuration.rated ? "Menus/On" : "Menus/Off" ) );

		// Thresholds of one day and one hour in seconds pick the unit suffix, which is appended
		// after the formatted time; for example, 7200 gets the hours abbreviation.
		string timeType = aGameDetails.configuration.timeout >= 86400 ? LocalizationInterface.GetLocalizedText("Menus/DaysAbbreviation") :	
						aGameDetails.configuration.timeout >= 3600 ? LocalizationInterface.GetLocalizedText("Menus/HoursAbbreviation") : LocalizationInterface.GetLocalizedText("Menus/MinutesAbbreviation");
        
		TimeText.text = string.Format(LocalizationInterface.GetLocalizedText(TIME_TEXT_KEY), OnlineGameParameters.GetTimeStringFromValue(aGameDetails.configuration.timeout)) + timeType;
		AIHotSwapText.text = string.Format(LocalizationInterface.GetLocalizedText(AI_HOT_SWAP_TEXT_KEY), LocalizationInterface.GetLocalizedText(gameConfigData.hasBotSwawp ? "Menus/On" : "Menus/Off" ));

		string playerText = LocalizationInterface.GetLocalizedText( "Menus/Players" );
		int players = aGameDetails.players.Count;
		// Counts all entries in the details' player list.
		NumbPeopleGameText.text =  string.Format( playerText, players );
	}


	private	void	OnInviterUserInfoFetched( TorsaNix.RestApi.User aUserInfo )
	{
		TM_NordadexManager.Instance.FetchPlayerAvatar( aUserInfo.Avatar, m_Inviter.w_w_w_id, OnInviterAvatarFetched );
	}


	private void	OnInviterAvatarFetched( Sprite aAvatarImage )
	{
		// Unity's null check also catches a destroyed Image, since the avatar can arrive after the
		// screen is gone.
		if ( InviterAvatar != null )
		{
			InviterAvatar.sprite = aAvatarImage;
		}
	}


	//================================================================
	// Internal
	//================================================================


	//================================================================
	// IGame Callbacks


	public void	OnAcceptInvitation()
	{
		TM_NordadexManager.Instance.ServerConnection.AcceptInvite( m_GameDetails );

		// Passing false keeps the answered invite out of the screen history.
		ScreenManager.Instance.HideScreen( this, false );
	}


	public void	OnDeclineInvitation()
	{
		// Declining shares the back-button path, so both send a decline to the server and hide the
		// screen.
		OnBackButtonClick();
	}


	public override bool	OnBackButtonClick()
	{
		TM_NordadexManager.Instance.ServerConnection.DeclineInvite( m_GameDetails );

		ScreenManager.Instance.HideScreen( this, false );

		return true;
	}


	//================================================================
	// Event CallBacks


	private void	OnDisconnected()
	{
		// You should store the only invite in a list to avoid loosing it when connect
		MonoSingleton<NordadexManager>.Instance.ServerConnection.InviteGameList.Enqueue( m_GameDetails );

		// No decline is sent on disconnect, unlike in OnBackButtonClick.
		ScreenManager.Instance.HideScreen( this, false );
	}


	public void		OnDestroy()
	{
		// Unsubscribing first keeps the connection from calling into a destroyed screen.
		DetachListeners();

		base.OnDestroy();
	}
	
	
	private void	OnInviteAnsweredHandler( com.zenmerix.async.InvitationAnsweredRequest aInvitationAnswered )
	{
		// If an invitation has been decline, the invitePopup screen is hide and a popup appear.
		if ( aInvitationAnswered.accept == false )
        {
			ScreenManager.Instance.HideScreen( this, false );

			GenericPopupInfo popupInfo = new GenericPopupInfo();
			// Every button of the notice calls OnBackButtonClick, which sends a decline for this
			// game and hides this screen again.
			popupInfo.OkButtonCallback = popupInfo.NoButtonCallback = popupInfo.YesButtonCallback = ( ) => { OnBackButtonClick(); };

			GenericPopup.Show( EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("Menu/Invitation_GameCancelled"), popupInfo );
        }
	}
}
