/*
 * Animates one player's bar in the race. Each Grow adds a category's points to a running total,
 * moves the slider to that total divided by the highest score, and counts the displayed number up
 * over the same duration. The counter value lives in m_ScoreValue, which Update copies into the
 * score text while it is non-negative. Each Grow also fades in a reward badge showing the added
 * points and the category icon, and HideReward fades it out. FillWithColor ends the race by
 * sliding the fill bar and then fading in a solid image in the player's color.
 */
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.LoggerModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Logger = LorvaTor.LoggerModule.Logger;

public class PlayerResultHorseRace : BasePlayerResult
{
    [Header("Bar")]
    [SerializeField]
    private Slider ScoreSlider;
    [SerializeField]
    private Image FillBar;
    [SerializeField]
    private Image ColorBar;
    [SerializeField]
    private Image Deco;
    [SerializeField]
    private TextMeshProUGUI Score;
    [SerializeField]
    private Image FilledImage;
    [SerializeField]
    private GameObject ParticleSystem;

    [Header("Reward")]
    [SerializeField]
    private CanvasGroup Reward;
    [SerializeField]
    private Image Icon;
    [SerializeField]
    private TextMeshProUGUI Value; 

    private EScoreType m_CurrentType;
    private PlayerScoreData m_ScoreData;

    private int m_CurrentScore;
    private int m_HighestScore;

    private PlayerColorDefinition m_Color;

    /// <summary>
    /// -1 means no counter tween is running, so Update leaves Score.text alone.
    /// </summary>
    private int m_ScoreValue = -1;

    [SerializeField]
    private float FadeSpeed = 0.2f;

    private void Awake()
    {
        Reward.alpha = 0;
    }

    private void Update()
    {
        if(m_ScoreValue >= 0)
        {
            Score.text = m_ScoreValue.ToString();
        }
    }

    public void Initialize(PlayerScoreData aPlayerScoreData, PlayerColorDefinition aColor)
    {
        gameObject.SetActive(true);
        m_Color = aColor;
        m_ScoreData = aPlayerScoreData;
        ColorBar.color = aColor.MainColor;
        Deco.color = aColor.MainColor;
        FilledImage.enabled = false;
        Score.text = "0";
    }

    public void SetHighestScore(int aHighestScore)
    {
        m_HighestScore = aHighestScore;
    }

    public void Grow(EScoreType aType, float aDuration, Ease aEasing)
    {
        var type = aType;
        var addedScore = m_ScoreData.GetScorePerType(type);
        m_CurrentScore += addedScore;
        // Totals are cumulative: with a highest score of 80, 20 terraforming points and then 20
        // award points give 40 / 80 = 0.5.
        var normalizedScore = m_CurrentScore / (float)m_HighestScore;

        Logger.Log("Horse Race(" + m_ScoreData.PlayerLocalId + ") : " + type + " = " + normalizedScore, ELogType.EndGame);

        if (aDuration > 0)
        {
            ParticleSystem.SetActive(true);

            // The sound only starts if it is not already playing, so staggered rows share one
            // sound.
            if (AudioInterface.IsPlaying("SFX_ENDGAME_TRINCREASE") == false)
                AudioInterface.PlaySound("SFX_ENDGAME_TRINCREASE");

            ScoreSlider.DOValue(normalizedScore, aDuration).SetEase(aEasing);

            // The counter starts from the displayed text, which must hold an integer; Initialize
            // writes "0" and the instant branch writes whole numbers.
            m_ScoreValue = int.Parse(Score.text);

            DOTween.To(() => m_ScoreValue, x => m_ScoreValue = x, m_CurrentScore, aDuration).SetEase(aEasing).OnComplete(() => m_ScoreValue = -1);
        }
        else
        {
            // Stops Update from overwriting the text with a counter value left by an earlier
            // tween.
            m_ScoreValue = -1;
            ScoreSlider.value = normalizedScore;
            Score.text = m_CurrentScore.ToString();
        }

        ShowReward(aType, addedScore);
    }

    private void ShowReward(EScoreType aType, int aAddedScore)
    {
        Reward.DOFade(1, FadeSpeed);
        Value.text = aAddedScore.ToString();
        Icon.sprite = MonoSingleton<GameManager>.Instance.DataSet.ScreenResourceDataSet.GetScoreCategoryIcon(aType);
    }

    public void HideReward()
    {
        Reward.DOFade(0, FadeSpeed);
    }

    public void FillWithColor(float aDuration, Ease aEasing)
    {
        // Once the slide ends, OnFillComplete starts the color fade, so the full effect lasts
        // aDuration plus FadeDuration.
        FillBar.rectTransform.DOAnchorPosX(1, aDuration).SetEase(aEasing).OnComplete(OnFillComplete);
    }

    void OnFillComplete()
    {
        FilledImage.enabled = true;
        FilledImage.color = new Color(m_Color.MainColor.r, m_Color.MainColor.g, m_Color.MainColor.b, 0);
        FilledImage.DOFade(1, FadeDuration);
    }
}
