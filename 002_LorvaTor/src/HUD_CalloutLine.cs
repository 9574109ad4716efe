/*
 * One line of callout text, with a background sized to the text and tinted with a player color. It
 * fades in with DOTween and destroys itself after fading out, or whenever it is disabled.
 */
using System;
using System.Collections;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class HUD_CalloutLine : MonoBehaviour
{
    [SerializeField] private CanvasGroup CanvasGroup;
    [SerializeField] private Image ImgBackground;
    [SerializeField] private Image ImgDarken;
    [SerializeField] private TextMeshProUGUI TxtMessage;

    [SerializeField] private float BackgroundAlpha = 0.5f;
    [SerializeField] private Vector2 BackgroundSizeBuffer = new Vector2(60f, 0f);

    private Action m_Callback;

    public void Initialize(string aMessage)
    {
        // Starting fully transparent keeps the line hidden until Show fades it in.
        CanvasGroup.alpha = 0.0f;
        TxtMessage.text = aMessage;
    }

    public void Show(float aFadeSpeed, EPlayerColor aColor = EPlayerColor.None)
    {
        CanvasGroup.DOFade(1.0f, aFadeSpeed);

        // The background is the text size plus BackgroundSizeBuffer, which by default makes it 60
        // units wider than the text.
        ImgBackground.rectTransform.sizeDelta = TxtMessage.rectTransform.sizeDelta + BackgroundSizeBuffer;

        ImgDarken.gameObject.SetActive(aColor != EPlayerColor.None);

        PlayerColorDefinition colorDefinition = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(aColor);
        // The color's RGB is kept, while the alpha is full for no player color and BackgroundAlpha
        // otherwise.
        ImgBackground.color = new Color(colorDefinition.MainColor.r, colorDefinition.MainColor.g, colorDefinition.MainColor.b, aColor == EPlayerColor.None ? 1.0f : BackgroundAlpha);
    }

    public void Hide(float aFadeSpeed)
    {
        if (gameObject != null)
        {
            StartCoroutine(DestroyIn(aFadeSpeed));
        }
    }

    private void OnDisable()
    {
        if (gameObject != null)
        {
            // Disabling the line, for example by deactivating its container, destroys it rather
            // than keeping it hidden.
            Destroy(gameObject);
        }
    }

    //======================================================================================================
    // Destroy Methods

    private IEnumerator DestroyIn(float aFadeSpeed)
    {
        CanvasGroup.DOFade(0.0f, aFadeSpeed);

        yield return new WaitForSeconds(aFadeSpeed);

        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }
}
