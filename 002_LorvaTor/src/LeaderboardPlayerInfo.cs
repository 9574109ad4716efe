/*
 * One leaderboard row that shows a player's name, rank, score and games played, with a friend icon
 * and an avatar. Initialize fills the texts, updates the friend icon at once and requests the user
 * info, whose callback fetches the avatar unless it is the default one. From Start until OnDestroy
 * the row also listens to the friend-list event, so the icon follows later changes to the list.
 */
using TorsaNix.RestApi;
using LorvaTor;
using LorvaTor.EltaVio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardPlayerInfo : MonoBehaviour
{
	[Header("Text")]
	[SerializeField] private TextMeshProUGUI	PlayerNameTxt;
	[SerializeField] private TextMeshProUGUI	LeaderboardRankTxt;
	[SerializeField] private TextMeshProUGUI	PlayerRankingTxt;
	[SerializeField] private TextMeshProUGUI	PlayerGamesPlayedTxt;


	[Header("Friend/Ignore related")]
	[SerializeField] private GameObject			PlayerIsFriendIcon;
	[SerializeField] private GameObject			PlayerAddFriendIcon;


	[Header("Canvas Group")]
	[SerializeField] private CanvasGroup		PlayerProfileButtonCanvasGroup;


	[Header("Own Player")]
	[SerializeField] private GameObject			Glow;


	[Header("Avatar")]
	[SerializeField] private GameObject			DefaultAvatar;
	[SerializeField] private Image				Avatar;


	/// <summary>
	/// Null until Initialize is called, which OnFriendListReceived checks before using it.
	/// </summary>
	private FetchGameRank						m_UserRankInfo;

	private const string						DEFAULT_AVATAR_PATH = "https://cdn.example/images/avatars/avatar-neutral.jpg";


	//================================================================
	// Lifecycle
	//================================================================


	private void	Start()
	{
		MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendListReceivedEvent += OnFriendListReceived;
	}


	private void	OnDestroy()
	{
		MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendListReceivedEvent -= OnFriendListReceived;
	}


	//================================================================
	// Public API
	//================================================================


	public void Initialize( FetchGameRank aUserRank )
	{
		m_UserRankInfo = aUserRank;

		PlayerNameTxt.text = m_UserRankInfo.Name;
		// For example, a rank of 12 shows as "#12".
		LeaderboardRankTxt.text = "#" + m_UserRankInfo.Rank.ToString();
		PlayerRankingTxt.text = m_UserRankInfo.Score.ToString();
		PlayerGamesPlayedTxt.text = m_UserRankInfo.NbGames.ToString();

		// Called directly so the icon matches the current friend list without waiting for the next
		// event.
		OnFriendListReceived();

		MonoSingleton<NordadexManager>.Instance.RestApi.FetchUserInfo(OnUserInfoReceived, null, aUserRank.Id);
	}


	public void SetName(string aName)
	{
		PlayerNameTxt.text = aName;
	}


	private void OnUserInfoReceived(User aUser)
	{
		// Users with the default avatar path get no fetch, so the row keeps the image it already
		// has.
		if (aUser.Avatar != DEFAULT_AVATAR_PATH)
		{
			MonoSingleton<NordadexManager>.Instance.FetchPlayerAvatar(aUser.Avatar, aUser.UserId, OnPlayerAvatarReceived);
		}
	}


	private void OnPlayerAvatarReceived(Sprite sprite)
	{
		if(Avatar != null )
		{
			Avatar.sprite = sprite;
		}
	}


	//================================================================
	// Friend/Ignore related


	private void	OnFriendListReceived()
	{
		if ( m_UserRankInfo == null )
		{
			// The event can fire before Initialize has set the row's data.
			return;
		}

		// This is false when no player is connected, and the friend check below then runs.
		bool isConnectedPlayer = MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer != null && MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id == m_UserRankInfo.Id;

		if ( isConnectedPlayer == false )
		{
			// Matches each friend's DowPlayer id against the row's user id.
			bool isInFriendList = MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendList.Exists( p => p.DowPlayer.w_w_w_id == m_UserRankInfo.Id );
			PlayerIsFriendIcon.SetActive( isInFriendList );
		}
		else
		{
			// The connected player's own row never shows the friend icon.
			PlayerIsFriendIcon.SetActive( false );
		}
	}


	//================================================================
	// Callbacks


	//................................................................
	// Player Profile Button


	public void	OnPlayerProfileButtonTriggered()
	{
	}
}
