/*
 * Shows a frame rate averaged over about one second of real time, and shows or hides it by setting
 * the CanvasGroup's alpha, interactable and raycast blocking together.
 */
using TMPro;
using UnityEngine;

public class DebugFPSCounter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI FPSText;
    [SerializeField]
    private CanvasGroup CanvasGroup;

    private float m_ShowFPSTimer;
    private int m_FrameCount = 0;

    private void Update()
    {
        m_FrameCount++;
        // Unscaled time keeps the average correct when Time.timeScale is slowed or paused.
        m_ShowFPSTimer += Time.unscaledDeltaTime;

        if (m_ShowFPSTimer > 1.0f)
        {

            float avgFrameRate = m_ShowFPSTimer / m_FrameCount;
            // Example: 61 frames over 1.02 s gives 0.0167 s per frame, displayed as "60".
            float FPS = 1 / avgFrameRate;

            FPSText.text = FPS.ToString("0");
            m_ShowFPSTimer = 0.0f;
            m_FrameCount = 0;
        }
    }

    public bool IsFPSActive()
    {
        // Interactable stands for visibility because both toggles set it together with alpha.
        return CanvasGroup.interactable;
    }

    public void ForceFPSToggle(bool aValue)
    {
        CanvasGroup.interactable = CanvasGroup.blocksRaycasts = aValue;
        CanvasGroup.alpha = aValue ? 1f : 0f;
    }

    [Debug(EDebugType.Toggle, EDebugCategory.MainMenu, "Toggle FPS Counter", "IsFPSActive")]
    public void ToggleFPSCounter(bool aValue)
    {
        CanvasGroup.interactable = CanvasGroup.blocksRaycasts = aValue;
        CanvasGroup.alpha = aValue ? 1f : 0f;
    }
}
