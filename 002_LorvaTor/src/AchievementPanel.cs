/*
 * Shows one achievement tile with its icon and completed state, and sends clicks on its button to
 * the screen's selection callback and to its own highlight. Initialize keeps the listeners it adds
 * in a list so that ResetCallbacks removes exactly those. OnDisable and each new Initialize call
 * clear them first, so listeners do not stack.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.AchievementModule;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour
{
    [SerializeField] private Image Icon = default;
    [SerializeField] private GameObject ImgCompleted = default;
    [SerializeField] private GameObject ImgNotCompleted = default;
    [SerializeField] private GameObject ImgSelected = default;
    [SerializeField] private Button m_SelectButton = default;

    private List<UnityAction> m_SelectCallbackList = new List<UnityAction>();

    public EAchievementList AchievementID { get; private set; }

    private void OnDisable()
    {
        ResetCallbacks();
    }

    private void ResetCallbacks()
    {
        if (m_SelectButton != null)
        {
            m_SelectCallbackList.ForEach(callback => m_SelectButton.onClick.RemoveListener(callback));
        }
        m_SelectCallbackList.Clear();
    }

    public void Initialize(AchievementProgression aAchievementProgression, Action<AchievementPanel> aSelectionCallback)
    {
        ResetCallbacks();
        
        AchievementID = aAchievementProgression.AchievementID;

        Icon.sprite = AchievementManager.Instance.GetAchievementIcon(AchievementID);
        ImgCompleted.SetActive(aAchievementProgression.AchievementActivated);
        ImgNotCompleted.SetActive(!aAchievementProgression.AchievementActivated);

        // The external callback runs first, then this panel updates its own selected image.
        m_SelectCallbackList.Add(() => aSelectionCallback(this));
        m_SelectCallbackList.Add(() => OnPanelSelected(this));

        m_SelectCallbackList.ForEach(callback => m_SelectButton.onClick.AddListener(callback));
    }

    /// <summary>
    /// Fires the same listeners as a real click on the button.
    /// </summary>
    public void Select()
    {
        m_SelectButton.onClick.Invoke();
    }

    /// <summary>
    /// Shows the selected image only when aPanel is this panel, so calling it on the old panel with
    /// the new one hides the old highlight.
    /// </summary>
    public void OnPanelSelected(AchievementPanel aPanel)
    {
        ImgSelected.SetActive(this == aPanel);
    }
}
