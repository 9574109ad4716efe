/*
 * Shows one player as an entry in a chat list, with their name, a friend or ignore icon, and
 * whether they are in the main lobby. Clicking the entry reports the player and their rank through
 * SelectUser. Initialize stores the player, subscribes to the server connection's friend and
 * ignore list events and sets the icons once. OnDestroy removes those subscriptions. Rank data
 * comes from the REST API on the first click and is cached for later clicks.
 */
using System;
using LorvaTor;
using LorvaTor.EltaVio;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatUser : MonoBehaviour {

    [Header("Player Info")]
    public TextMeshProUGUI PlayerName;

    public GameObject SelectedObj;

    [Header("Friend")]
    public GameObject FriendIcon;

    public GameObject IgnoreIcon;

    [Header("Connectivity")]
    public Image ConnectionIcon;

    public Sprite ConnectedSpriteIcon;

    public Sprite DisconnectedSpriteIcon;

    public GameObject UserGlow;

    /// <summary>
    /// Raised with the player and their rank info, or with a null rank when the fetch fails. Clicks
    /// do nothing while nobody listens.
    /// </summary>
    public event Action<Player, TorsaNix.RestApi.FetchRank> SelectUser;

    public Player Player { get; private set; }

    /// <summary>
    /// Cached after the first successful fetch. It stays null after a failure, so the next click
    /// asks again.
    /// </summary>
    private TorsaNix.RestApi.FetchRank m_Ranking;

    void OnDestroy() {
        // Player is set only in Initialize, so entries that were never initialized skip
        // unsubscribing. The IsInstantiated check avoids creating or using a manager when none
        // exists.
        if (MonoSingleton<NordadexManager>.IsInstantiated && Player != null) {
            MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendListReceivedEvent -= OnFriendIgnoreListReceivedHandler;
            MonoSingleton<NordadexManager>.Instance.ServerConnection.IgnoreListReceivedEvent -= OnFriendIgnoreListReceivedHandler;
        }
    }

    public void Initialize(Player aPlayer) {
        Player = aPlayer;
        PlayerName.text = Player.DowPlayer.name;

        if (UserGlow) {
            UserGlow.SetActive(false);
        }

        // Both list events share one handler because a change to either list can change which icon
        // shows.
        MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendListReceivedEvent += OnFriendIgnoreListReceivedHandler;
        MonoSingleton<NordadexManager>.Instance.ServerConnection.IgnoreListReceivedEvent += OnFriendIgnoreListReceivedHandler;
        // Called directly so the icons are correct before any list event arrives.
        OnFriendIgnoreListReceivedHandler();
        OnLobbyPlayerChange(Player);
    }

    private void OnRankingInfoReceivedSuccess(TorsaNix.RestApi.FetchRank aRankInfo) {
        m_Ranking = aRankInfo;
        SelectUser(Player, m_Ranking);
    }

    private void OnRankingInfoReceivedFailed(TorsaNix.Web.WebError error) {
        LorvaTor.LoggerModule.Logger.Log("RankingError " + error.status, ELogType.OnlineDebug);
        SelectUser(Player, null);
    }

    private void OnLobbyPlayerChange(Player aPlayerLobbyChange) {
        if (Player == null) {
            return;
        }

        // Players are matched by w_w_w_id value, not by object, so a different Player object for
        // the same user still counts.
        if (aPlayerLobbyChange.DowPlayer.w_w_w_id == Player.DowPlayer.w_w_w_id) {
            SetConnectedImage(Player.DowPlayer.w_w_w_id);
        }
    }

    private void SetConnectedImage(int aUserID) {
        if (ConnectionIcon == null) {
            return;
        }

        ConnectionIcon.gameObject.SetActive(true);

        // Uses the connected sprite only when a player with this ID is in MainLobbyPlayerList, and
        // the disconnected sprite otherwise.
        ConnectionIcon.sprite =
            MonoSingleton<NordadexManager>.Instance.ServerConnection.MainLobbyPlayerList.Exists(p => p.DowPlayer.w_w_w_id == aUserID)
                ? ConnectedSpriteIcon
                : DisconnectedSpriteIcon;
    }

    private void OnFriendIgnoreListReceivedHandler() {
        //Reset
        if (IgnoreIcon == null) {
            // Without an ignore icon, neither the friend icon nor the glow is reset.
            return;
        }

        if (UserGlow) {
            UserGlow.SetActive(false);
        }

        FriendIcon.SetActive(false);
        IgnoreIcon.SetActive(false);
        //If the m_Player is null it can be because we show a message coming from the server and that player is not in any of the list
        if (Player != null) {
            //Set friend and ignore icon
            if (MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendList.Exists(f => f.DowPlayer.w_w_w_id == Player.DowPlayer.w_w_w_id)) {
                // Friend status wins, so a player found in both lists shows only the friend icon.
                FriendIcon.SetActive(true);
            }
            else if (MonoSingleton<NordadexManager>.Instance.ServerConnection.IgnoreList.Exists(f => f.DowPlayer.w_w_w_id == Player.DowPlayer.w_w_w_id)) {
                IgnoreIcon.SetActive(true);
            }
        }
    }

    public void OnPlayerIconButtonTriggered() {
        if (SelectUser != null) {
            // The first click fetches the rank. The success or failure handler then raises
            // SelectUser.
            if (m_Ranking == null) {
                MonoSingleton<NordadexManager>.Instance.RestApi.GetUserRankInfo(Player.DowPlayer.w_w_w_id, OnRankingInfoReceivedSuccess, OnRankingInfoReceivedFailed);
            }
            else {
                SelectUser(Player, m_Ranking);
            }
        }
    }
}
