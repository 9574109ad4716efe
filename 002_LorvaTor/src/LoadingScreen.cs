/*
 * Captures a camera's view into a RawImage and fades that image out. RenderScreenToRawImage
 * renders the camera once into a new RenderTexture sized to its pixels. FadeScreenOut fires the
 * animator trigger and stores a callback, which OnFadeComplete runs after hiding the screen.
 */
using DG.Tweening;
using LorvaTor;
using LorvaTor.ScreenModule;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : BaseScreen
{
    [SerializeField]
    private RawImage m_RawImage;
    [SerializeField]
    private Animator m_RawImageAnimator;
    [SerializeField]
    private GameObject m_LoadingCalloutLine;

    private RenderTexture m_Rt;

    private Action m_Callback;

    public void FadeScreenOut(Action aCallback)
    {
        m_RawImageAnimator.SetTrigger("FadeOut");
        // A second call before OnFadeComplete replaces the stored callback.
        m_Callback = aCallback;
    }

    public void OnFadeComplete() {
        MonoSingleton<ScreenManager>.Instance.HideScreen(this);
        if (m_Callback != null) {
            m_Callback();
        }
    }

    private void OnDestroy()
    {
        if (m_Rt != null)
        {
            // Releases the texture owned by this screen before the base cleanup.
            m_Rt.Release();
        }
        base.OnDestroy();
    }

    public void RenderScreenToRawImage(Camera aCamera)
    {
        m_RawImage.gameObject.SetActive(false);

        int width = Mathf.FloorToInt(aCamera.pixelWidth);
        int height = Mathf.FloorToInt(aCamera.pixelHeight);
        // Each capture releases the previous texture so only one is held.
        if (m_Rt != null)
        {
            m_Rt.Release();
        }
        m_Rt = new RenderTexture(width, height, 24);

        aCamera.targetTexture = m_Rt;
        aCamera.Render();
        m_RawImage.texture = m_Rt;
        // Clearing the target sends the camera's output back to the screen after the single
        // capture.
        aCamera.targetTexture = null;

        m_RawImage.gameObject.SetActive(true);

        m_LoadingCalloutLine.SetActive(true);
    }
}
