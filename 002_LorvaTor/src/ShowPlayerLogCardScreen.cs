/*
 * Log variant of the opponent card screen with shorter tweens. Opening slides the card container
 * in from 100 units to its left over 0.6 seconds; closing slides it 25 units left and fades it
 * over 0.25 seconds before hiding the screen.
 */
using DG.Tweening;
using LorvaTor.Audio;

public class ShowPlayerLogCardScreen : ShowOpponentCardScreen
{
    protected override void Animate()
    {
        _canClose = true;
        _animTransform.DOKill();

        if (_cardCanvasGroup != null)
        {
            _cardCanvasGroup.DOKill();
            _cardCanvasGroup.alpha = 1;
        }

        _animTransform = m_CardContainer.GetComponent<UnityEngine.RectTransform>();
        // .From() starts the tween at the offset position and ends it at the current one.
        _animTransform.DOAnchorPosX(_animTransform.anchoredPosition.x - 100f, 0.6f)
            .From()
            .SetEase(Ease.OutQuint)
            .OnComplete(() => 
            {

            });

    }

    protected override void Close()
    {
        // Repeated close requests are ignored while the closing tween runs.
        if (_isClosing)
        {
            return;
        }
        _isClosing = true;

        _animTransform.DOKill();
        _animTransform.DOAnchorPosX(_animTransform.anchoredPosition.x - 25f, 0.25f)
            .SetEase(Ease.InQuint)
            .OnComplete(() =>
            {
                HideScreen();
            });

        if (_cardAnimator != null && _isBlueCard)
        {
            _cardAnimator.SetTrigger("Close");
        }

        if (_cardCanvasGroup != null)
        {
            _cardCanvasGroup.DOFade(0f, 0.25f).SetEase(Ease.InSine);
        }

        if (!string.IsNullOrEmpty(m_SoundOut))
        {
            AudioInterface.PlaySound(m_SoundOut, 1);
        }
    }

    public override void HideScreen()
    {
        if (_sequence != null)
        {
            _sequence.Kill();
        }

        // The completion callback runs at most once, since it is cleared right after.
        if (_OnComplete != null)
        {
            _OnComplete();
        }
        _OnComplete = null;
        _sequence = null;

        LorvaTor.ScreenModule.ScreenManager.Instance.HideScreen(this);
    }
}
