/*
 * Fills a player profile panel with name, rank, match count and karma shown as stars. It uses rank
 * info when present and fixed defaults when it is null. With rank info it also requests the user
 * record to load the avatar. The friend and ignore methods toggle the profile's player on the
 * server connection's lists, so ConfigurePlayer must run first to set that player.
 */
using System;
using TorsaNix.RestApi;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfileComponent : MonoBehaviour {

    [SerializeField]
    private Image m_AvatarImg;

    [SerializeField]
    private TextMeshProUGUI TxtKarma;

    [SerializeField]
    private TextMeshProUGUI TxtRanking;

    [SerializeField]
    private TextMeshProUGUI TxtTotalMatch;

    [SerializeField]
    private TextMeshProUGUI TxtPlayerName;

    private Player m_Player;

    public static int DefaultKarma = 50;
    public static int DefaultRanking = 1500;
    public static int DefaultTotalMatch = 0;

    private const string DEFAULT_AVATAR_PATH = "https://cdn.avatars.example/images/avatars/avatar-neutral.jpg";

    public void ConfigurePlayer(Player aPlayer, FetchRank aRankInfo) {
        m_Player = aPlayer;
        // Without rank info the later write wins, so the rank text ends up showing the unranked
        // label, not the default score.
        if (aRankInfo == null) {
            TxtRanking.text = DefaultRanking.ToString();
            TxtTotalMatch.text = DefaultTotalMatch.ToString();
            TxtKarma.text = ConvertKarmaValue(DefaultKarma).ToString();
            TxtPlayerName.text = aPlayer.Name;
            TxtRanking.text = LocalizationInterface.GetLocalizedText("Menus/Unranked");
        }
        else {
            // The avatar loads later through OnUserInfoReceived; the text fields below are filled
            // without waiting for it.
            MonoSingleton<NordadexManager>.Instance.RestApi.FetchUserInfo(OnUserInfoReceived, null, aRankInfo.Id);
            TxtRanking.text = aRankInfo.Score.ToString();
            TxtTotalMatch.text = aRankInfo.NbGames.ToString();
            // Fewer than 20 games shows the unranked label instead of the score. For example, 19
            // games with a score of 1620 shows as unranked.
            if (aRankInfo.NbGames < 20) {
                TxtRanking.text = LocalizationInterface.GetLocalizedText("Menus/Unranked");
            }
            else {
                TxtRanking.text = aRankInfo.Score.ToString();
            }

            TxtKarma.text = ConvertKarmaValue(aRankInfo.Karma).ToString();
            TxtPlayerName.text = aRankInfo.Name;
        }
    }

    //If the avatar is the default one
    //Then we load the default one from the asset bundle
    //Because the default one always changed
    private void OnUserInfoReceived(User aUser) {
        // Only an avatar that differs from the default path is downloaded. The default one uses
        // the manager's DefaultAvatar sprite.
        if (aUser.Avatar != DEFAULT_AVATAR_PATH) {
            MonoSingleton<NordadexManager>.Instance.FetchPlayerAvatar(aUser.Avatar, aUser.UserId, sprite => {
                m_AvatarImg.sprite = sprite;
            });
        }
        else {
            m_AvatarImg.sprite = MonoSingleton<NordadexManager>.Instance.DefaultAvatar;
        }
    }

    private int ConvertKarmaValue(int aKarma) {
        // aKarma / 20 divides as integers: karma 50 gives 2, then 3 stars; 95 gives 4, then 5; 100
        // gives 5, then 6, which is capped to 5.
        var star = Mathf.CeilToInt(aKarma / 20);
        return Mathf.Min(5, star + 1);
    }

    public void AddFriend() {
        // Toggles friendship by user ID: adds the player when they are not yet a friend and
        // removes them otherwise.
        if (!MonoSingleton<NordadexManager>.Instance.ServerConnection.IsFriend(m_Player.DowPlayer.w_w_w_id)) {
            MonoSingleton<NordadexManager>.Instance.ServerConnection.AddFriend(m_Player.DowPlayer.w_w_w_id);
        }
        else {
            MonoSingleton<NordadexManager>.Instance.ServerConnection.RemoveFriend(m_Player.DowPlayer.w_w_w_id);
        }
    }

    public void Ignore() {
        // Toggles ignore by checking IgnoreList for this Player object, then adding or removing
        // the player by user ID.
        if (!MonoSingleton<NordadexManager>.Instance.ServerConnection.IgnoreList.Contains(m_Player)) {
            MonoSingleton<NordadexManager>.Instance.ServerConnection.AddIgnore(m_Player.DowPlayer.w_w_w_id);
        }
        else {
            MonoSingleton<NordadexManager>.Instance.ServerConnection.RemoveIgnore(m_Player.DowPlayer.w_w_w_id);
        }
    }

}
