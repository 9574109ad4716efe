/*
 * Renders one chat entry in one of two layouts. The local player's layout is chosen when the
 * entry's sender name equals the connected player's name; other entries use the other-user layout.
 * Initialize stores the entry and timestamp that TimeStampRefresh later reads, so it must run
 * first. Which header Initialize activates decides which time label a refresh rewrites.
 */
using TMPro;
using UnityEngine;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using com.zenmerix.async;
using UnityEngine.UI;

public class ChatNode : MonoBehaviour
{
	/// <summary>
	/// Set in Initialize; ChatController reads its player_id for ignore checks.
	/// </summary>
	public ChatHistoryEntry ChatEntry {get; private set;}

	//Public
	public GameObject MainUserHeader;
	public GameObject OtherUsersHeader;
	
	public TextMeshProUGUI OtherUserName;
	public TextMeshProUGUI MainUserName;

	public TextMeshProUGUI OtherUserChatTime;
	public TextMeshProUGUI MainUserChatTime;
	
	public GameObject MainUserBG;
	public GameObject OtherUserBG;	
	
	[Header("Chat Message")]
	[SerializeField]
	private GameObject MainUserChatMessage;
	[SerializeField]
	private TextMeshProUGUI MainUserChatText;
	[SerializeField]
	private GameObject OtherUserChatMessage;
	[SerializeField]
	private GameObject OtherUserFriendStar;
	[SerializeField]
	private TextMeshProUGUI OtherUserChatText;

	[Header("In Game Feature")]
	[SerializeField] private Image PlayerColorIndicator;
		
	//Privates
	private long m_TimeStamp;

	public void Initialize(ChatHistoryEntry aEntry)
	{
		ChatEntry = aEntry;
		m_TimeStamp = ChatEntry.timestamp;

		if (PlayerColorIndicator != null)
		{
			// The entry's player_id is used as the local player id in the current game to find the
			// player's colour.
			var player_color = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(aEntry.player_id).PlayerColor;
			PlayerColorIndicator.color=  MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(player_color).MainColor;
		}

		// Ownership is decided by name comparison, not by player id.
		if(aEntry.from == MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer.name)
		{
			MainUserHeader.SetActive(true);
			OtherUsersHeader.SetActive(false);

			MainUserName.text = aEntry.from;
			
			MainUserChatTime.text = TimeUtility.FormatDateTime(TimeUtility.UnixTimeStampToDateTime(m_TimeStamp));
			
			MainUserChatMessage.SetActive(true);
			OtherUserChatMessage.SetActive(false);
			
			MainUserBG.SetActive(true);
			OtherUserBG.SetActive(false);
			
			// The friend star is never shown on the local player's own messages.
			OtherUserFriendStar.SetActive(false);
			
			MainUserChatText.text = aEntry.text;
		}
		else
		{
			MainUserHeader.SetActive(false);
			OtherUsersHeader.SetActive(true);
			
			OtherUserName.text = aEntry.from;
			
			OtherUserChatTime.text = TimeUtility.FormatDateTime(TimeUtility.UnixTimeStampToDateTime(m_TimeStamp));
			
			MainUserChatMessage.SetActive(false);
			OtherUserChatMessage.SetActive(true);
			
			MainUserBG.SetActive(false);
			OtherUserBG.SetActive(true);
			
			OtherUserChatText.text = aEntry.text;

			// The star shows when FriendList holds a player whose DowPlayer.w_w_w_id equals the
			// entry's player_id.
			var is_friend  = MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendList.Exists(p => p.DowPlayer.w_w_w_id == aEntry.player_id);
			OtherUserFriendStar.SetActive(is_friend);
		}
	}
	
	public void TimeStampRefresh()
	{
		// MainUserHeader being active means Initialize chose the local layout, so its time label
		// is the visible one.
		if(MainUserHeader.activeSelf)
			MainUserChatTime.text = TimeUtility.FormatDateTime(TimeUtility.UnixTimeStampToDateTime(m_TimeStamp));
		else
			OtherUserChatTime.text = TimeUtility.FormatDateTime(TimeUtility.UnixTimeStampToDateTime(m_TimeStamp));
	}
}
