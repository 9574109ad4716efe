/*
 * Fills the profile labels in Awake from the cached REST rank info. When no rank has been fetched,
 * it uses the static defaults and the player name from the server connection instead. The logout
 * button logs out and then goes back. The achievement button hides this screen and shows the
 * achievement screen.
 */
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.EltaVio;
using LorvaTor.LoggerModule;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LorvaTor.AchievementModule;

public class PlayerProfileScreen : BaseScreen
{
	[SerializeField] private Image m_AvatatImg;
	public static int DefaultKarma = 3;
	public static int DefaultRanking = 1500;
  [SerializeField] private TextMeshProUGUI TxtKarma; 
  [SerializeField] private TextMeshProUGUI TxtRanking;
  [SerializeField] private TextMeshProUGUI TxtTotalMatch;
  [SerializeField] private TextMeshProUGUI TxtPlayerName;
  [SerializeField] private TextMeshProUGUI TxtAchievementCount;
  public static int DefaultTotalMatch = 0;


  protected override void Awake()
  {
    base.Awake();

    TorsaNix.RestApi.FetchRank rank = TM_NordadexManager.Instance.RestApi.RankInfo;
    if (rank == null)
    {
      TxtRanking.text =  DefaultRanking.ToString();
      TxtTotalMatch.text = DefaultTotalMatch.ToString();
      TxtKarma.text = DefaultKarma.ToString();
		  TxtPlayerName.text = LorvaTor.MonoSingleton<LorvaTor.EltaVio.NordadexManager>.Instance.ServerConnection.Player.DowPlayer.name;
    }
    else {

        TxtRanking.text = rank.Score.ToString();
        TxtTotalMatch.text = rank.NbGames.ToString();

       // Players with fewer than 20 games see the localized unranked label, which overwrites the
       // score written just above.
       if(rank.NbGames < 20)
       {
            TxtRanking.text = LorvaTor.Localization.LocalizationInterface.GetLocalizedText("Menus/Unranked");
       }
       else
       {
          TxtRanking.text = rank.Score.ToString();
       }
        // Karma is turned into a display value by dividing by 20, rounding up, adding one and
        // capping at 5. For example, 40 gives 3, 0 gives 1, and 100 gives 6, which is capped to 5.
        TxtKarma.text = Mathf.Min(5, Mathf.CeilToInt(LorvaTor.MonoSingleton<LorvaTor.EltaVio.NordadexManager>.Instance.ServerConnection.Persistence.ConnectedPlayer.karma / 20) + 1).ToString();
        TxtPlayerName.text = rank.Name;
    }
		m_AvatatImg.sprite = TM_NordadexManager.Instance.RestApi.Avatar;
    TxtAchievementCount.text = MonoSingleton<AchievementManager>.Instance.GetNbCompletedAchievements().ToString();

  }

  public void OnLogOutClick()
	{
		AudioInterface.PlaySound(AudioNames.SFX_MENU_CONFIRM);
		MonoSingleton<NordadexManager>.Instance.Logout();
		OnBackButtonClick();
	}

	public void OnAchievementClick()
	{
		MonoSingleton<ScreenManager>.Instance.HideScreen(this, true);
		MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.AchievementScreen);
	}
}
