/*
 * Shows a scrollable list of ChatUser rows for lobby players, friends and ignored players,
 * filtered by a tab and a name text field. Players to show are put in a queue, and Update turns at
 * most one queued player per frame into a row, placed by its index in the lobby list. Initialize
 * snapshots the lobby, queues it and subscribes to the server connection's friend, ignore and
 * lobby events, and OnDestroy removes those subscriptions. Each event queues, destroys or
 * re-filters rows, and every filter pass ends in VerifyIfEmpty, which shows a localized
 * placeholder when no row is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using TorsaNix.RestApi;

using DG.Tweening;

using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;

using com.zenmerix.async;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class ChatScreen : BaseScreen
{
	[Header("Prefabs")]
	public ChatController ChatController;
	public GameObject ChatUserPrefab;

	[Header("Containers")]
	public Transform ChatUsersContainer;
	public Transform ChatContainer;
	public PlayerProfileComponent PlayerProfileContainer;

	[Header("Empty Chat")]
	public GameObject EmptyChatUser;

	[Header("Input Fields")]
	public TMP_InputField FilterInputField;

    [Header("Tabs")]
    public Button AllPlayerTabButton;
    public Button FriendTabButton;
    public Button BlockedTabButton;

    public CanvasGroup CanvasGroup;
	public ScrollRect Scrollview;
	
	public GameObject Handle;
	public GameObject FilterContainer;

	public TextMeshProUGUI OnlinePlayerCountText;

	/// <summary>
	/// None is the default value of m_Filter, so the first OnAllPlayersButtonTriggered call in
	/// Initialize gets past its early return. While None is set, rows only get the name filter.
	/// </summary>
	private enum EFilterState
	{
		None = 0,
		AllUsers,
		FriendUsers,
		IgnoreUsers,
	}

	/// <summary>
	/// Rows already instantiated. Every lookup matches a row to a player by DowPlayer.w_w_w_id, not
	/// by Player reference.
	/// </summary>
	private List<ChatUser> m_ChatUsers = new List<ChatUser>();
 
	private Queue<ChatHistoryEntry> m_QueuedMessages = new Queue<ChatHistoryEntry>();
	/// <summary>
	/// Players waiting for a row. AddChatUser keeps ids unique across this queue and m_ChatUsers.
	/// </summary>
	private Queue<Player> m_QueuedUsers = new Queue<Player>();

	private Color baseColor;

	[HideInInspector] public bool IsOpen = false;

	private float m_LastChatAddedEntry;
	private const float TIME_NEXT_CHAT_ENTRY = 0.01f;

	/// <summary>
	/// Time.time of the last row created. Together with TIME_NEXT_CHAT_USER it spaces row creation
	/// at least 0.01 s apart.
	/// </summary>
	private float m_LastChatUserAdded;
	private const float TIME_NEXT_CHAT_USER = 0.01f;

	private EFilterState m_Filter;

	private float m_HandleOffset;

	/// <summary>
	/// Must run before UpdateChatPresence, because it creates the m_CurrentPlayers snapshot that
	/// the diff compares against.
	/// </summary>
	public void Initialize()
	{
		PlayerProfileContainer.gameObject.SetActive(false);

		ChatController chatController = GameObject.Instantiate<ChatController>(ChatController, ChatContainer);
		chatController.Initialize(0);

		// A copy, so later diffs compare against this moment's list and not the live one.
		m_CurrentPlayers = new List<Player>(NordadexManager.Instance.ServerConnection.MainLobbyPlayerList);

		OnlinePlayerCountText.text = m_CurrentPlayers.Count.ToString();

		// The lobby is queued directly. Friends and ignored players then go through
		// OnLobbyPlayerAddedHandler, and AddChatUser skips those whose id is already in this
		// queue.
		m_QueuedUsers = new Queue<Player>(NordadexManager.Instance.ServerConnection.MainLobbyPlayerList);
		foreach (Player f in NordadexManager.Instance.ServerConnection.FriendList)
		{
			OnLobbyPlayerAddedHandler(f);
		}

		foreach (Player f in NordadexManager.Instance.ServerConnection.IgnoreList)
		{
			OnLobbyPlayerAddedHandler(f);
		}

		NordadexManager.Instance.ServerConnection.FriendListReceivedEvent += OnFriendIgnoreListReceivedHandler;
		NordadexManager.Instance.ServerConnection.IgnoreListReceivedEvent += OnFriendIgnoreListReceivedHandler;

		NordadexManager.Instance.ServerConnection.FriendAddedEvent += OnFriendIgnorePlayerAdded;
		NordadexManager.Instance.ServerConnection.IgnoreAddedEvent += OnFriendIgnorePlayerAdded;

		NordadexManager.Instance.ServerConnection.FriendRemovedEvent += OnFriendIgnorePlayerRemoved;
		NordadexManager.Instance.ServerConnection.IgnoreRemovedEvent += OnFriendIgnorePlayerRemoved;
		
		NordadexManager.Instance.ServerConnection.PlayerInMainLobbyListReceivedEvent += UpdateChatPresence;

		OnAllPlayersButtonTriggered();
	}

	private List<Player> m_CurrentPlayers;
	/// <summary>
	/// Diffs the live lobby list against the snapshot. Example: snapshot {A,B}, live {B,C}: C is
	/// handled as added, A as removed, and the snapshot becomes {B,C}. Except uses Player's own
	/// equality, not w_w_w_id.
	/// </summary>
	public void UpdateChatPresence()
	{
		foreach (Player p in NordadexManager.Instance.ServerConnection.MainLobbyPlayerList.Except(m_CurrentPlayers))
		{
			OnLobbyPlayerAddedHandler(p);
		}

		foreach (Player p in m_CurrentPlayers.Except(NordadexManager.Instance.ServerConnection.MainLobbyPlayerList))
		{
			OnLobbyPlayersRemovedHandler(p);
		}

		m_CurrentPlayers = new List<Player>(NordadexManager.Instance.ServerConnection.MainLobbyPlayerList);
		OnlinePlayerCountText.text = m_CurrentPlayers.Count.ToString();
	}

	public void Update()
	{
		// Creates one row per call at most, and only once 0.01 s has passed since the previous
		// row.
		if (m_QueuedUsers.Count > 0 && Time.time >= TIME_NEXT_CHAT_USER + m_LastChatUserAdded)
		{
			m_LastChatUserAdded = Time.time;

			ChatUser newChatUser = GameObject.Instantiate(ChatUserPrefab).GetComponent<ChatUser>();
			// worldPositionStays is true, so the next lines reset the local scale and z offset
			// that the reparenting may have changed.
			newChatUser.transform.SetParent(ChatUsersContainer, true);
			newChatUser.transform.localScale = Vector3.one;

			// Clicking the row swaps the chat panel for the profile panel.
			newChatUser.SelectUser += ShowPlayerProfile;

			RectTransform rectTransform = newChatUser.GetComponent<RectTransform>();
			rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition3D.x, rectTransform.anchoredPosition3D.y, 0);
			
			newChatUser.Initialize(m_QueuedUsers.Dequeue());
			m_ChatUsers.Add(newChatUser);

			OnlinePlayerCountText.text = NordadexManager.Instance.ServerConnection.MainLobbyPlayerList.Count.ToString();

			// The row's sibling index is the player's position in the lobby list. For example,
			// lobby index 3 makes it the fourth child. Friends or ignored players not in the lobby
			// go last.
			Player playerInLobby = NordadexManager.Instance.ServerConnection.MainLobbyPlayerList.FirstOrDefault(p => p.DowPlayer.w_w_w_id == newChatUser.Player.DowPlayer.w_w_w_id);

			if (playerInLobby != null)
				newChatUser.transform.SetSiblingIndex(NordadexManager.Instance.ServerConnection.MainLobbyPlayerList.IndexOf(playerInLobby));
			else
				newChatUser.transform.SetAsLastSibling();

			VerifyChatUsersBasedOnFilter(newChatUser);
		}

		// Runs every frame, so the placeholder follows rows that are created, hidden or destroyed.
		VerifyIfEmpty();
	}

	protected override void OnDestroy()
	{
		// Skips unsubscribing when the manager no longer exists. The unsubscriptions mirror those
		// in Initialize.
		if (NordadexManager.IsInstantiated)
		{
			NordadexManager.Instance.ServerConnection.FriendListReceivedEvent -= OnFriendIgnoreListReceivedHandler;
			NordadexManager.Instance.ServerConnection.IgnoreListReceivedEvent -= OnFriendIgnoreListReceivedHandler;

			NordadexManager.Instance.ServerConnection.FriendAddedEvent -= OnFriendIgnorePlayerAdded;
			NordadexManager.Instance.ServerConnection.IgnoreAddedEvent -= OnFriendIgnorePlayerAdded;

			NordadexManager.Instance.ServerConnection.FriendRemovedEvent -= OnFriendIgnorePlayerRemoved;
			NordadexManager.Instance.ServerConnection.IgnoreRemovedEvent -= OnFriendIgnorePlayerRemoved;

			NordadexManager.Instance.ServerConnection.PlayerInMainLobbyListReceivedEvent -= UpdateChatPresence;
		}
	}

	/// <summary>
	/// Stops input on both the handle image and the whole canvas group. EnableHandle reverses both.
	/// </summary>
	public void DisableHandle()
	{
		Handle.GetComponent<Image>().raycastTarget = false;
		CanvasGroup.blocksRaycasts = CanvasGroup.interactable = false;
	}

	public void EnableHandle()
	{
		Handle.GetComponent<Image>().raycastTarget = true;
		CanvasGroup.blocksRaycasts = CanvasGroup.interactable = true;
	}

	/// <summary>
	/// Only one of the chat panel and the profile panel is active at a time. ClosePlayerProfile
	/// restores the chat panel.
	/// </summary>
	private void ShowPlayerProfile(Player aPlayer, FetchRank aRankInfo)
	{
		ChatContainer.gameObject.SetActive(false);
		PlayerProfileContainer.gameObject.SetActive(true);
		PlayerProfileContainer.ConfigurePlayer(aPlayer, aRankInfo);
	}

	public void ClosePlayerProfile()
	{
		ChatContainer.gameObject.SetActive(true);
		PlayerProfileContainer.gameObject.SetActive(false);
	}

	/// <summary>
	/// Called for both full-list events. AddChatUser ignores ids already shown or queued, so only
	/// new players get queued before every row is re-filtered.
	/// </summary>
	private void OnFriendIgnoreListReceivedHandler()
	{
		foreach (Player f in NordadexManager.Instance.ServerConnection.FriendList)
		{
			AddChatUser(f);
		}

		foreach(Player f in NordadexManager.Instance.ServerConnection.IgnoreList)
		{
			AddChatUser(f);
		}

		VerifyAllChatUsersBasedOnFilter();
	}

	/// <summary>
	/// The name filter comes first. It is a case-insensitive substring match, so "ann" keeps
	/// "Joanna". A failed match hides the row whatever tab is selected. Otherwise the tab decides:
	/// Friends shows FriendList members, Blocked shows IgnoreList members, and All shows lobby
	/// members.
	/// </summary>
	private void VerifyChatUsersBasedOnFilter(ChatUser aChatUserToVerify)
	{
		if(!string.IsNullOrEmpty(FilterInputField.text) && !aChatUserToVerify.Player.DowPlayer.name.ToLower().Contains(FilterInputField.text.ToLower()))
		{
			aChatUserToVerify.gameObject.SetActive(false);
			return;
		}

		switch (m_Filter)
		{
			case EFilterState.FriendUsers:
				aChatUserToVerify.gameObject.SetActive(NordadexManager.Instance.ServerConnection.FriendList.Exists(p => p.DowPlayer.w_w_w_id == aChatUserToVerify.Player.DowPlayer.w_w_w_id));
				break;

			case EFilterState.IgnoreUsers:
				aChatUserToVerify.gameObject.SetActive(NordadexManager.Instance.ServerConnection.IgnoreList.Exists(p => p.DowPlayer.w_w_w_id == aChatUserToVerify.Player.DowPlayer.w_w_w_id));
				break;

			case EFilterState.AllUsers:
				// On the All tab the local player's own row is hidden. The null check covers the
				// case where there is no local Player.
				if (NordadexManager.Instance.ServerConnection.Player != null && NordadexManager.Instance.ServerConnection.Player.DowPlayer.w_w_w_id == aChatUserToVerify.Player.DowPlayer.w_w_w_id)
					aChatUserToVerify.gameObject.SetActive(false);
				else
					aChatUserToVerify.gameObject.SetActive(NordadexManager.Instance.ServerConnection.MainLobbyPlayerList.Exists(p => p.DowPlayer.w_w_w_id == aChatUserToVerify.Player.DowPlayer.w_w_w_id));
				break;
		}
	}

	private void VerifyAllChatUsersBasedOnFilter()
	{
		for (int i = 0; i < m_ChatUsers.Count; i++)
		{
			VerifyChatUsersBasedOnFilter(m_ChatUsers[i]);
		}

		VerifyIfEmpty();
	}

	/// <summary>
	/// Uses activeInHierarchy, so rows under an inactive parent count as hidden. With filter text
	/// entered, the no-results key replaces the per-tab key.
	/// </summary>
	private void VerifyIfEmpty()
	{
		bool isEmpty = true;

		foreach (ChatUser cu in m_ChatUsers)
		{
			if(cu.gameObject.activeInHierarchy)
			{
				isEmpty = false;
				break;
			}
		}

		string emptyFilterKey = string.Empty;

		if (string.IsNullOrEmpty(FilterInputField.text))
		{
			switch (m_Filter)
			{
				case EFilterState.FriendUsers:
					emptyFilterKey = "Menus/FriendEmpty";
					break;

				case EFilterState.IgnoreUsers:
					emptyFilterKey = "Menus/BlockEmpty";
					break;

				case EFilterState.AllUsers:
					emptyFilterKey = "Menus/ChatEmpty";
					break;
			}
		}
		else
		{
			emptyFilterKey = "Menus/FindFriendsNo";
		}
	
		// The text changes only when the placeholder will be shown.
		if(isEmpty)
			EmptyChatUser.GetComponent<TextMeshProUGUI>().text = LocalizationInterface.GetLocalizedText(emptyFilterKey);

		EmptyChatUser.SetActive(isEmpty);
	}

	/// <summary>
	/// Hides a chat node whose sender id is in IgnoreList and shows it otherwise.
	/// </summary>
	private void VerifyChatMessage(ChatNode aChatNode)
	{
		bool verificationFlag = true;

		if (NordadexManager.Instance.ServerConnection.IgnoreList.Exists(p => p.DowPlayer.w_w_w_id == aChatNode.ChatEntry.player_id))
		{
			verificationFlag = false;
		}

		aChatNode.gameObject.SetActive(verificationFlag);
	}

	/// <summary>
	/// An unknown id is queued. An existing row is re-filtered and moved to the top of the list.
	/// </summary>
	private void OnLobbyPlayerAddedHandler(Player aPlayerAdded)
	{
		ChatUser chatUser = m_ChatUsers.Find(c => c.Player.DowPlayer.w_w_w_id == aPlayerAdded.DowPlayer.w_w_w_id);

		if (chatUser == null)
		{
			AddChatUser(aPlayerAdded);
		}

		else
		{
			VerifyChatUsersBasedOnFilter(chatUser);
			chatUser.transform.SetAsFirstSibling();
		}
	}

	private void OnLobbyPlayersRemovedHandler(Player aPlayerRemoved)
	{
		// Friends and ignored players keep their row after leaving the lobby. It moves to the
		// bottom and is re-filtered, which hides it on the All tab. Other players' rows are
		// destroyed.
		if (NordadexManager.Instance.ServerConnection.FriendList.Exists(p => p.DowPlayer.w_w_w_id == aPlayerRemoved.DowPlayer.w_w_w_id) || NordadexManager.Instance.ServerConnection.IgnoreList.Exists(p => p.DowPlayer.w_w_w_id == aPlayerRemoved.DowPlayer.w_w_w_id))
		{
			ChatUser chatUser = m_ChatUsers.Find(c => c.Player.DowPlayer.w_w_w_id == aPlayerRemoved.DowPlayer.w_w_w_id);
			if (chatUser != null)
			{
				VerifyChatUsersBasedOnFilter(chatUser);
				chatUser.transform.SetAsLastSibling();
			}
		}

		else
		{
			RemoveChatUser(aPlayerRemoved);
		}
	}

	/// <summary>
	/// The logged action depends on which list now holds the player. FriendList is checked first,
	/// so a player in both lists logs "add".
	/// </summary>
	private void OnFriendIgnorePlayerAdded(Player aPlayerAdded)
	{
		AddChatUser(aPlayerAdded);

		if (NordadexManager.Instance.ServerConnection.FriendList.Exists(f => f.DowPlayer.w_w_w_id == aPlayerAdded.DowPlayer.w_w_w_id))
		{
			TM_AmplitudeManager.Instance.LogFriendManagementAction(aPlayerAdded.DowPlayer.w_w_w_id, "add");
		}

		else if(NordadexManager.Instance.ServerConnection.IgnoreList.Exists(f => f.DowPlayer.w_w_w_id == aPlayerAdded.DowPlayer.w_w_w_id))
		{
			TM_AmplitudeManager.Instance.LogFriendManagementAction(aPlayerAdded.DowPlayer.w_w_w_id, "ignore");
		}
	}

	private void OnFriendIgnorePlayerRemoved(Player aPlayerRemoved)
	{
		// A null player is ignored.
		if (aPlayerRemoved == null)
			return;

		// The row is destroyed only if the player has also left the lobby. Otherwise it stays and
		// is re-filtered for the current tab.
		if (!NordadexManager.Instance.ServerConnection.MainLobbyPlayerList.Exists(p => p.DowPlayer.w_w_w_id == aPlayerRemoved.DowPlayer.w_w_w_id))
		{
			RemoveChatUser(aPlayerRemoved);
		}
		else
		{
			ChatUser chatUser = m_ChatUsers.Find(c => c.Player.DowPlayer.w_w_w_id == aPlayerRemoved.DowPlayer.w_w_w_id);
			if (chatUser != null)
				VerifyChatUsersBasedOnFilter(chatUser);
		}

		// Logs "remove" whenever the player is not in FriendList afterwards, including removals
		// from the ignore list.
		if (!NordadexManager.Instance.ServerConnection.FriendList.Exists(f => f.DowPlayer.w_w_w_id == aPlayerRemoved.DowPlayer.w_w_w_id))
		{
			TM_AmplitudeManager.Instance.LogFriendManagementAction(aPlayerRemoved.DowPlayer.w_w_w_id, "remove");
		}
	}

	private void AddChatUser(Player aPlayerAdded)
	{
		// The duplicate check covers both existing rows and the pending queue. ToList is used
		// because Queue has no Exists.
		if (!m_ChatUsers.Exists(c => c.Player.DowPlayer.w_w_w_id == aPlayerAdded.DowPlayer.w_w_w_id) && !m_QueuedUsers.ToList().Exists(p => p.DowPlayer.w_w_w_id == aPlayerAdded.DowPlayer.w_w_w_id))
		{
			m_QueuedUsers.Enqueue(aPlayerAdded);
		}
	}

	private void RemoveChatUser(Player aPlayerRemoved)
	{
		// A shown row is destroyed and the count refreshed. A player still queued is removed by
		// rebuilding the queue without that id.
		ChatUser chatUser = m_ChatUsers.Find(cu => cu.Player.DowPlayer.w_w_w_id == aPlayerRemoved.DowPlayer.w_w_w_id);

		if (chatUser != null)
		{
			m_ChatUsers.Remove(chatUser);
			Destroy(chatUser.gameObject);

			OnlinePlayerCountText.text = NordadexManager.Instance.ServerConnection.MainLobbyPlayerList.Count.ToString();
		}

		else if (m_QueuedUsers.Contains(aPlayerRemoved))
		{
			m_QueuedUsers = new Queue<Player>(m_QueuedUsers.Where(qu => qu.DowPlayer.w_w_w_id != aPlayerRemoved.DowPlayer.w_w_w_id));
		}
	}

	private void OnExitGame()
	{
		FilterContainer.SetActive(true);
	}

	private void OnChatMessageReceivedHandler(ChatHistoryEntry aNewEntry)
	{
		m_QueuedMessages.Enqueue(aNewEntry);
	}

	private void InitializeChatScreen()
	{
		VerifyIfEmpty();
	}

	/// <summary>
	/// Does nothing when the tab is already selected. Otherwise it greys all tabs, then uses the
	/// highlighted color as this tab's normal color. The Friends and Blocked handlers follow the
	/// same steps.
	/// </summary>
	public void OnAllPlayersButtonTriggered()
	{
		if (m_Filter == EFilterState.AllUsers)
			return;

		m_Filter = EFilterState.AllUsers;

		ResetTabsColors();

		ColorBlock colors = AllPlayerTabButton.colors;
		colors.normalColor = colors.highlightedColor;
		AllPlayerTabButton.colors = colors;

		VerifyAllChatUsersBasedOnFilter();
	}

	public void OnFriendPlayersButtonTriggered()
	{
		if (m_Filter == EFilterState.FriendUsers)
			return;

		m_Filter = EFilterState.FriendUsers;

		ResetTabsColors();

		ColorBlock colors = FriendTabButton.colors;
		colors.normalColor = colors.highlightedColor;
		FriendTabButton.colors = colors;

		VerifyAllChatUsersBasedOnFilter();
	}

	public void OnIgnorePlayersButtonTriggered()
	{
		if (m_Filter == EFilterState.IgnoreUsers)
			return;

		m_Filter = EFilterState.IgnoreUsers;

		ResetTabsColors();

		ColorBlock colors = BlockedTabButton.colors;
		colors.normalColor = colors.highlightedColor;
		BlockedTabButton.colors = colors;

		VerifyAllChatUsersBasedOnFilter();
	}

	/// <summary>
	/// All three tabs get the All tab's ColorBlock with its disabled color as normal, so Friends
	/// and Blocked take on All's colors.
	/// </summary>
	public void ResetTabsColors()
	{
		ColorBlock colors = AllPlayerTabButton.colors;
		colors.normalColor = AllPlayerTabButton.colors.disabledColor;
		AllPlayerTabButton.colors = colors;

		FriendTabButton.colors = colors;
		BlockedTabButton.colors = colors;
	}

	/// <summary>
	/// Clearing the text re-filters at once, so rows hidden by the name filter reappear.
	/// </summary>
	public void ClearInputField()
	{
		FilterInputField.text = string.Empty;

		VerifyAllChatUsersBasedOnFilter();
	}

	public void OnChatUserNameFilterValueChanged()
	{
		VerifyAllChatUsersBasedOnFilter();
	}
	
	public void OnDebugChatUserNameFilterValueChanged()
	{
	}
}
