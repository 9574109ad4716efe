/*
 * Ends the game by zooming the camera out and then showing the result screen with the player
 * scores. IsAnimationDone reports once the result screen has been requested.
 */
using System;
using UnityEngine;
using LorvaTor;
using LorvaTor.ScreenModule;

public class EndGamePhase : TM_Phase
{
    private HUDScreenManager m_HUDScreenManager;
    private PerspectiveCameraController m_CameraController;
    public bool IsAnimationDone { get; private set; }

    [SerializeField]
    private float m_ZoomOutSpeed = 1f;

    protected override void InitializeData(IServiceProvider aServiceProvider)
    {
        base.InitializeData(aServiceProvider);

        TM_Game lGame = aServiceProvider.GetCurrentGame();

        m_CameraController = lGame.CameraController;
        m_HUDScreenManager = lGame.HUD.HUDScreenManager;

        IsAnimationDone = false;
    }

    protected override void CleanData()
    {
        base.CleanData();
        m_CameraController = null;
        m_HUDScreenManager = null;
        IsAnimationDone = false;
    }

    protected override void BeginState(IServiceProvider aServiceProvider)
    {
        base.BeginState(aServiceProvider);

        ZoomOut();
    }

    private void ZoomOut()
    {
        // Without a camera controller the results are shown at once. Otherwise they wait for the
        // zoom-out callback, and zoom is locked so the view stays zoomed out.
        if(m_CameraController != null)
        {
            m_CameraController.CompleteZoomOut(m_ZoomOutSpeed, AnimateResults);
            m_CameraController.LockZoom(true);
        }
        else
        {
            AnimateResults();
        }
    }

    private void AnimateResults()
    {
        m_HUDScreenManager.ShowScreen(EScreen.ResultScreen, String.Empty, GetCurrentGame().ScoreManager.GetPlayerScores());
        // Set right after ShowScreen returns, not after any animation of the result screen itself.
        IsAnimationDone = true;
    }
}
