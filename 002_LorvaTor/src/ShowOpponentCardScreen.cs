/*
 * Pops up a read-only preview of an opponent's card, either as a big card or as a blue action
 * card, and hides it again after a timed exposure or a click. InitInfo builds the preview from the
 * first entry of the init info and calls Animate. Animate runs a DOTween sequence: a short delay,
 * a slide-in that also allows closing, a wait, then Close. Close slides the card out and fades it.
 * HideScreen then stops the sequence, runs the completion callback once and asks the HUD screen
 * manager to remove the screen. The _isClosing flag keeps the closing path from running twice.
 */
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

/// <summary>
/// Identifies one card to show and whether it should use the blue action card preview.
/// </summary>
public class OpponentCardData
{
    public int CardID;
    public bool IsBlueCardAction;

    public OpponentCardData(int aCardID, bool aIsBlueCardAction)
    {
        CardID = aCardID;
        IsBlueCardAction = aIsBlueCardAction;
    }
}

public class ShowOpponentCardInitInfo
{
    public int PlayerID;
    public List<OpponentCardData> Cards;
    public string TitleLocID;
    public Action OnComplete;

    public ShowOpponentCardInitInfo(int aPlayerID, List<OpponentCardData> aCards, string aTitleLocID = "", Action aOnComplete = null)
    {
        PlayerID = aPlayerID;
        Cards = aCards;
        TitleLocID = aTitleLocID;
        OnComplete = aOnComplete;
    }

    /// <summary>
    /// Convenience constructor that wraps a single card into a one-item list.
    /// </summary>
    public ShowOpponentCardInitInfo(int aPlayerID, int aCardID, bool aBlueCardAction, string aTitle = "", Action aOnComplete = null)
        : this(aPlayerID, new List<OpponentCardData> { new OpponentCardData(aCardID, aBlueCardAction) }, aTitle, aOnComplete)
    {
    }
}

public class ShowOpponentCardScreen : BaseScreen, IPointerClickHandler
{
    [Header("ShowOpponentCardScreen")]
    [Tooltip("How many seconds we will show the card before hiding it")]
    [SerializeField]
    private ScaledFloat m_ExposureTime = new ScaledFloat(3f, ApplicationManager.CardExposureDurationScaler);

    [Tooltip("Offset on the BigCardPreview RectTransform so it looks centered")]
    public Vector2 m_CardOffset = new Vector2(0, -50);

    [Tooltip("Offset  BlueCardPreview RectTransform so it looks centered")]
    public Vector2 m_BlueCardOffset = new Vector2(-150, 0);

    [Header("Title")]
    [SerializeField]
    private GameObject m_TitleContainer;
    [SerializeField]
    private TextMeshProUGUI m_TitleText;

    [Header("Big Card")]
    public BigCardPreview m_CardPrefab;
    [Tooltip("When card is hiding, will it move Y? ie:-50f will move up")]
    public float m_CardOutOffset;

    [Header("Blue Card")]
    public BlueCardPreview m_BlueCardPrefab;
    [Tooltip("When card is hiding, will it move Y? ie:-50f will move up")]
    public float m_BlueCardOutOffset;

    [Tooltip("When title is being displayed, how far do we offset the card from Card Offset, or Blue Card Offset?")]
    public float m_CardOffsetWithTitle;

    [Header("SFX")]
    public string m_SoundIn = "SFX_INGAME_CARDOPEN";
    public string m_SoundOut;
    public string m_SoundClose = "SFX_INGAME_CARDCLOSE";

    public Transform m_CardContainer;

    protected int _playerID;
    protected bool _isBlueCard;

    protected RectTransform _animTransform;
    protected RectTransform _cardTransform;
    protected CanvasGroup _cardCanvasGroup;
    protected Animator _cardAnimator;

    protected bool _isClosing;
    protected bool _canClose;
    protected Action _OnComplete;

    protected Sequence _sequence;

    public override void InitInfo(object aInitInfo = null)
    {
        base.InitInfo(aInitInfo);

        var initInfo = aInitInfo as ShowOpponentCardInitInfo;

        // The init info must be a ShowOpponentCardInitInfo with at least one card, since only
        // Cards[0] is read.
        var cardID = initInfo.Cards[0].CardID;
        _isBlueCard = initInfo.Cards[0].IsBlueCardAction;

        _playerID = initInfo.PlayerID;
        _OnComplete = initInfo.OnComplete;

        // Both flags are reset so that clicks are ignored until the intro callback sets _canClose,
        // and so that Close is not blocked by an earlier run.
        _isClosing = false;
        _canClose = false;

        bool isTitleActive = !string.IsNullOrEmpty(initInfo.TitleLocID);

        if (_isBlueCard)
        {
            var cardPreview = Instantiate(m_BlueCardPrefab, m_CardContainer);
            cardPreview.Initialize(_playerID, cardID);
            // Close later animates the transform, animator and canvas group recorded here. The
            // blue preview takes its Animator from its own object, while the big card takes it
            // from a child.
            _cardTransform = cardPreview.GetComponent<RectTransform>();
            _cardTransform.anchoredPosition = m_BlueCardOffset;
            _cardAnimator = cardPreview.GetComponent<Animator>();
            _cardCanvasGroup = cardPreview.GetComponentInChildren<CanvasGroup>();
        }
        else
        {
            var cardPreview = Instantiate(m_CardPrefab, m_CardContainer);
            cardPreview.Initialize(_playerID, cardID);
            cardPreview.HideInteractives();
            cardPreview.HideFlavor();
            _cardTransform = cardPreview.GetComponent<RectTransform>();
            _cardTransform.anchoredPosition = m_CardOffset;
            _cardAnimator = cardPreview.GetComponentInChildren<Animator>();
            _cardCanvasGroup = cardPreview.GetComponentInChildren<CanvasGroup>();
        }

        if (m_TitleText != null && isTitleActive)
        {
            m_TitleText.text = LocalizationInterface.GetLocalizedText(initInfo.TitleLocID);
        }

        if (m_TitleContainer != null)
        {
            m_TitleContainer.SetActive(isTitleActive);
        }

        Animate();
    }

    public void OnPointerClick(PointerEventData pointerEventData)
    {
        // Clicks during the 0.3 second intro delay, or after closing has started, are ignored.
        if (_canClose && !_isClosing)
        {
            Close();
            if (!string.IsNullOrEmpty(m_SoundClose))
            {
                AudioInterface.PlaySound(m_SoundClose);
            }
        }
    }

    protected virtual void Animate()
    {
        // The whole container is animated rather than the card itself. It stays hidden until the
        // intro callback so the card does not appear before its slide-in.
        _animTransform = m_CardContainer.GetComponent<RectTransform>();
        _animTransform.gameObject.SetActive(false);
        _animTransform.DOKill();

        if (_cardCanvasGroup != null)
        {
            _cardCanvasGroup.DOKill();
            _cardCanvasGroup.alpha = 1f;
        }

        _sequence = DOTween.Sequence();
        _sequence.AppendInterval(0.3f);
        _sequence.AppendCallback(() =>
        {
            _canClose = true;
            _animTransform.gameObject.SetActive(true);
            if (!string.IsNullOrEmpty(m_SoundIn))
            {
                AudioInterface.PlaySound(m_SoundIn);
            }
            float soundDuration = ApplicationManager.FeedbackDurationScaler(0.6f);
            // From() makes the tween start 50 units below the current anchored Y and move up to
            // it, for example from -50 to 0, over the scaled 0.6 seconds.
            _animTransform.DOAnchorPosY(_animTransform.anchoredPosition.y - 50, soundDuration).From().SetEase(Ease.OutQuint);
        });

        // The auto-close fires after the exposure time plus 0.4 seconds, counted from the end of
        // the intro callback.
        _sequence.AppendInterval(m_ExposureTime + 0.4f);
        _sequence.AppendCallback(() =>
        {
            Close();
        });

        _sequence.Play();
    }

    protected virtual void Close()
    {
        // Both the timer callback and a click can reach Close; only the first one runs.
        if (_isClosing)
        {
            return;
        }

        _isClosing = true;
        if (_cardAnimator != null)
        {
            _cardAnimator.SetTrigger("Close");
        }

        _animTransform.DOKill();

        float hideDuration = ApplicationManager.FeedbackDurationScaler(0.35f);

        // The slide-out ends the screen only when there is no canvas group. Otherwise the fade's
        // completion calls HideScreen, so HideScreen is reached once either way.
        _animTransform.DOAnchorPosY(_animTransform.anchoredPosition.y + (_isBlueCard ? m_BlueCardOutOffset : m_CardOutOffset), hideDuration).SetEase(Ease.InQuint).OnComplete(() =>
        {
            if (_cardCanvasGroup == null)
            {
                HideScreen();
            }
        });

        if (_cardCanvasGroup != null)
        {
            _cardCanvasGroup.DOFade(0f, ApplicationManager.FeedbackDurationScaler(0.25f)).SetEase(Ease.InSine).OnComplete(HideScreen);
        }

        if (!string.IsNullOrEmpty(m_SoundOut))
        {
            AudioInterface.PlaySound(m_SoundOut);
        }
    }

    public override void HideScreen()
    {
        // Kill(false) stops the sequence without completing it, so its pending auto-close callback
        // never runs after a manual close.
        if (_sequence != null)
        {
            _sequence.Kill(false);
        }

        if (_OnComplete != null)
        {
            _OnComplete();
        }

        // Clearing the callback after invoking it means a later HideScreen call does not run it
        // again.
        _OnComplete = null;
        _sequence = null;

        GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
    }
}
