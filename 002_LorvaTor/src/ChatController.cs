/*
 * Shows a scrolling chat feed. Initialize subscribes to the server connection's chat, block and
 * lobby-entry events. It then requests game history when current game details exist, and lobby
 * history otherwise. Received entries wait in a queue, and Update turns at most one of them into a
 * ChatNode per call. The view then scrolls to the bottom on the next frame. Nodes from ignored
 * senders are built but deactivated. Clearing destroys every node and drops pending entries.
 * OnDestroy removes the subscriptions only if Initialize ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using LorvaTor;
using LorvaTor.EltaVio;
using com.zenmerix.async;
using UnityEngine.UI;
using LorvaTor.ScreenModule;
using LorvaTor.Audio;
using LorvaTor.Localization;

public class ChatController : MonoBehaviour
{
	#region Field and Properties
	
	[Header("Prefabs")]
	public GameObject ChatNodePrefab;
	
	[Header("Containers")]
	public Transform ChatNodesContainer;
	public ScrollRect ChatScrollRect;
	[Header("Input Fields")]
	public TMP_InputField MessageInputField;
	
	/// <summary>
	/// Time.time when the last node was built. Update waits TIME_NEXT_CHAT_ENTRY past it, so a node
	/// built at 3.000 lets the next one through at 3.010 or later.
	/// </summary>
	private float m_LastChatAddedEntry;
	private const float TIME_NEXT_CHAT_ENTRY = 0.01f;
	
	private float m_LastChatUserAdded;
	private const float TIME_NEXT_CHAT_USER = 0.01f;
	
	
	/// <summary>
	/// Entries sit here between arrival and node creation, so a burst of history is spread over
	/// several frames.
	/// </summary>
	private Queue<ChatHistoryEntry> m_QueuedMessages = new Queue<ChatHistoryEntry>();
	/// <summary>
	/// Holds every node built, hidden ones included; the timestamp refresh and clearing walk this
	/// list.
	/// </summary>
	private List<ChatNode> m_ChatMessages = new List<ChatNode>();

	private float m_HandleOffset;
	
	/// <summary>
	/// Raised on arrival for each entry whose sender is not ignored, before its node exists.
	/// </summary>
	public Action OnNewMessageReceived;
	
	private bool m_IsInitialized = false;
	
	#endregion
	#region Public Methods
	/// <summary>
	/// Sets m_IsInitialized, which gates both Update and the unsubscription in OnDestroy.
	/// </summary>
	public void Initialize(long aGameID)
	{
		MonoSingleton<NordadexManager>.Instance.ServerConnection.ChatMessageReceivedEvent += OnChatMessageReceivedHandler;
		MonoSingleton<NordadexManager>.Instance.ServerConnection.ChatBlockedEvent += OnChatBlockedEventReceivedHandler;
		MonoSingleton<NordadexManager>.Instance.ServerConnection.OnMainLobbyEnteredEvent += OnMainLobbyEnteredHandler;
		if (MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.CurrentGameDetails != null)
		{
			MonoSingleton<NordadexManager>.Instance.ServerConnection.GetGameChatMessageHistory(-1L);
		}
		else
		{
			MonoSingleton<NordadexManager>.Instance.ServerConnection.GetLobbyChatMessageHistory();
		}
		LocalizationInterface.OnLanguageChanged += ChatLanguageProfileReset;

		m_IsInitialized = true;
	}

	/// <summary>
	/// Clears and re-requests history but leaves the event subscriptions as they are.
	/// </summary>
	public void Reinitialize()
	{
		ClearMessageList();

		if (MonoSingleton<NordadexManager>.Instance.ServerConnection.Persistence.CurrentGameDetails != null)
		{
			MonoSingleton<NordadexManager>.Instance.ServerConnection.GetGameChatMessageHistory(-1L);
		}
		else
		{
			MonoSingleton<NordadexManager>.Instance.ServerConnection.GetLobbyChatMessageHistory();
		}
	}

	public void OnDestroy()
	{
		if (!m_IsInitialized)
			return;
		
		// The manager may already be gone during teardown, so unsubscribing from it depends on
		// IsInstantiated. The language event is removed in either case.
		if (MonoSingleton<NordadexManager>.IsInstantiated)
		{
			MonoSingleton<NordadexManager>.Instance.ServerConnection.ChatMessageReceivedEvent -= OnChatMessageReceivedHandler;
			MonoSingleton<NordadexManager>.Instance.ServerConnection.ChatBlockedEvent -= OnChatBlockedEventReceivedHandler;
			MonoSingleton<NordadexManager>.Instance.ServerConnection.OnMainLobbyEnteredEvent -= OnMainLobbyEnteredHandler;			
		}
		LocalizationInterface.OnLanguageChanged -= ChatLanguageProfileReset;
	}

	public void OnChatBlockedEventReceivedHandler(ClientChatBlockedRequest aChatBlockedRequest)
	{
		// A blocked state wins over muted; with neither flag set, no popup appears.
		if (aChatBlockedRequest.blocked)
            GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("Menus/ChatBlockedMessage"), new GenericPopupInfo());
        else if (aChatBlockedRequest.muted)
            GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("Menus/ChatMutedMessage"), new GenericPopupInfo());
	}

	public void OnInputStartFocus(TMP_InputField aInputField)
	{
		// The keyboard opens prefilled with the passed field's text, but the keyboard type is set
		// on MessageInputField.
		TouchScreenKeyboard.Open(aInputField.text, TouchScreenKeyboardType.ASCIICapable);
		MessageInputField.keyboardType = TouchScreenKeyboardType.ASCIICapable;
	}

	#endregion
	public void Update()
	{
		if (!m_IsInitialized)
			return;

		// Only one entry is dequeued per call, even when many are waiting.
		if (m_QueuedMessages.Count > 0 && Time.time >= m_LastChatAddedEntry + TIME_NEXT_CHAT_ENTRY)
		{
			m_LastChatAddedEntry = Time.time;

			var chat_node = Instantiate(ChatNodePrefab).GetComponent<ChatNode>();
			chat_node.transform.SetParent(ChatNodesContainer);
			chat_node.transform.localScale = Vector3.one;
			chat_node.transform.SetAsLastSibling();
			var rect = chat_node.GetComponent<RectTransform>();
			// After reparenting, local z is forced to 0 while x and y are kept.
			rect.anchoredPosition3D = new Vector3(rect.anchoredPosition3D.x, rect.anchoredPosition3D.y, 0.0f);

			chat_node.Initialize(m_QueuedMessages.Dequeue());
            m_ChatMessages.Add(chat_node);
            // An ignored sender's node stays in m_ChatMessages, only deactivated.
            VerifyChatMessage(chat_node);
			// The coroutine waits a frame so the layout includes the new node; a normalized
			// position of 0 is the bottom.
			StartCoroutine(SetVerticalPosition(0.0f));
		}
	}

	private IEnumerator SetVerticalPosition(float pos)
	{
		yield return null;
		ChatScrollRect.verticalNormalizedPosition = pos;
		ChatScrollRect.verticalScrollbar.value = pos;
	}

	/// <summary>
	/// The language argument is not read; every node reformats its stored timestamp.
	/// </summary>
	private void ChatLanguageProfileReset(string aLanguage)
	{
		foreach(var node in m_ChatMessages)
		{
			node.TimeStampRefresh();
		}
	}

    private void VerifyChatMessages()
    {
        foreach (var node in m_ChatMessages)
        {            
            VerifyChatMessage(node);
        }
    }

    /// <summary>
    /// An ignore-list entry matches when its DowPlayer.w_w_w_id equals the node entry's player_id.
    /// </summary>
    private void VerifyChatMessage(ChatNode aChatNode)
    {
        var found = true;
        if (MonoSingleton<NordadexManager>.Instance.ServerConnection.IgnoreList.Exists(p => p.DowPlayer.w_w_w_id == aChatNode.ChatEntry.player_id))
        {
            found = false;
        }        
        aChatNode.gameObject.SetActive(found);
    }

    /// <summary>
    /// Same ignore check on a raw id; returns true when the sender is not ignored.
    /// </summary>
    private bool VerifyChatMessage(int aPlayerId)
    {
        if (MonoSingleton<NordadexManager>.Instance.ServerConnection.IgnoreList.Exists(p => p.DowPlayer.w_w_w_id == aPlayerId))
        {
            return false;
        }        
        return true;
    }

    private void OnMainLobbyEnteredHandler()
	{
		ClearMessageList();
	}

	private void ClearMessageList()
	{
		if(m_ChatMessages != null)
		{
			for(int i = m_ChatMessages.Count - 1; i >= 0; i--)
			{
				// Nodes already destroyed compare equal to null in Unity and are skipped.
				if(m_ChatMessages[i] == null || m_ChatMessages[i].gameObject == null)
					continue;
				Destroy(m_ChatMessages[i].gameObject);
			}
		}
		
		// A fresh queue drops entries still pending from the previous context.
		m_QueuedMessages = new Queue<ChatHistoryEntry>();
		if(m_ChatMessages != null)
			m_ChatMessages.Clear();
	}
	
	/// <summary>
	/// The sound plays and the entry is queued even for ignored senders; only the callback is
	/// suppressed.
	/// </summary>
	private void OnChatMessageReceivedHandler(ChatHistoryEntry aNewEntry)
	{
		AudioInterface.PlaySound("SFX_CHAT_MESSAGE");
		m_QueuedMessages.Enqueue(aNewEntry);
        if (VerifyChatMessage(aNewEntry.player_id) && OnNewMessageReceived != null)
            OnNewMessageReceived();
    }

	public void OnSendMessageButtonTriggered()
	{
		if (!string.IsNullOrEmpty(MessageInputField.text))
		{
			// Game chat is used only when online and in a game; otherwise the text goes to the
			// lobby. The field is emptied and the send sound played right after dispatch.
			if(MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo.IsOnline && MonoSingleton<NordadexManager>.Instance.ServerConnection.IsInGame())
				MonoSingleton<NordadexManager>.Instance.ServerConnection.SendGameChatMessage(MessageInputField.text);
			else
				MonoSingleton<NordadexManager>.Instance.ServerConnection.SendLobbyChatMessage(MessageInputField.text);
			
			MessageInputField.text = string.Empty;
            AudioInterface.PlaySound("SFX_CHAT_SEND");
        }
	}
}
