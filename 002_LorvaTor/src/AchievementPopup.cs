/*
 * Popup announcing one achievement. InitInfo fills the icon and title, then Start runs a timer
 * that hides the screen after m_TimeActive seconds and, after m_TimeAnimeOut more seconds, tells
 * AchievementManager the showcase is over.
 */
using System.Collections;
using LorvaTor;
using LorvaTor.AchievementModule;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPopup : BaseScreen
{
    [SerializeField] private Image AchievementIcon;
    [SerializeField] private TextMeshProUGUI AchievementTextTotal;
    [SerializeField] private int m_TimeActive;
    [SerializeField] private int m_TimeAnimeOut;

    private void Start()
    {
        // The coroutine runs on the manager, so it keeps running after this popup is hidden or its
        // object is disabled.
        AchievementManager.Instance.StartCoroutine(ShowPopup());
    }

    void Update()
    {
        
    }
    
    public override void InitInfo(object aInitInfo = null)
    {
        // aInitInfo must be a boxed EAchievementList; null or any other type throws on this cast.
        EAchievementList achievementList = (EAchievementList)aInitInfo;
        AchievementIcon.sprite = AchievementManager.Instance.GetAchievementIcon(achievementList);
        AchievementTextTotal.text = AchievementManager.Instance.GetAchievementTitle(achievementList);
    }

    private IEnumerator ShowPopup()
    {
        yield return new WaitForSeconds(m_TimeActive);
        ScreenManager.Instance.HideScreen(this, false);
        yield return new WaitForSeconds(m_TimeAnimeOut);
        AchievementManager.Instance.AchievementShowcaseEnd();
    }
}
