/*
 * Wraps a chat controller for the current online game in a panel that is shown or hidden through a
 * CanvasGroup. It raises OnUnreadMessageReceive when a message arrives while the panel is hidden,
 * and again each time the panel is shown.
 */
using System;
using LorvaTor;
using UnityEngine;

public class InGameChatScreen : MonoBehaviour {

    [Header("References")]
    [SerializeField]
    private CanvasGroup m_CanvasGroup;

    [SerializeField]
    private ChatController m_ChatController;

    [SerializeField]
    private Transform m_ChatContainer;

    #region Events
    public Action OnUnreadMessageReceive;

    #endregion

    /// <summary>
    /// Spawned instance of the m_ChatController prefab; the two fields differ only in letter case.
    /// </summary>
    private ChatController m_chatController;

    public void Initialize() {
        m_chatController = Instantiate(m_ChatController, m_ChatContainer);
        // Bound to the game_id of the current game details held by the server connection.
        m_chatController.Initialize(TM_NordadexManager.Instance.ServerConnection.Persistence.CurrentGameDetails.game_id);
        m_chatController.OnNewMessageReceived += OnNewMessageReceived;
        HideChat();
    }

    /// <summary>
    /// Needs Initialize to have run first, because it uses the spawned controller.
    /// </summary>
    public void Refresh() {
        m_chatController.Reinitialize();
        HideChat();
    }

    private void OnNewMessageReceived() {
        // An alpha other than 1 counts as hidden, which is how HideChat leaves the panel.
        if (m_CanvasGroup.alpha != 1 && OnUnreadMessageReceive != null) {
            OnUnreadMessageReceive();
        }
    }

    public void ShowChat() {
        m_CanvasGroup.alpha = 1;
        m_CanvasGroup.interactable = m_CanvasGroup.blocksRaycasts = true;

        if (OnUnreadMessageReceive != null) {
            OnUnreadMessageReceive();
        }
    }

    public void HideChat() {
        m_CanvasGroup.alpha = 0;
        m_CanvasGroup.interactable = m_CanvasGroup.blocksRaycasts = false;
    }

}
