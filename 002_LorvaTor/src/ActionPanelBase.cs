/*
 * Shows or hides a panel of action elements, and refreshes each element's enabled state and cost
 * every time it is shown; ClosePanel hides the whole action popup screen.
 */
using System.Collections.Generic;
using UnityEngine;

using LorvaTor.ScreenModule;
using LorvaTor.Game.Screen.MainScreen;

public class ActionPanelBase : TogglePanel
{
    [Header("Content")]
    [SerializeField]
    private List<ActionElementBase> m_ActionElements;

    public override void ShowPanel(bool aValue)
    {
        base.ShowPanel(aValue);

        if (aValue)
        {
            UpdateElements();
        }
    }

    private void UpdateElements()
    {
        foreach (ActionElementBase element in m_ActionElements)
        {
            element.UpdateElement();
        }
    }

    public void ClosePanel()
    {
        ActionPopup actionPopup = ScreenManager.Instance.GetScreen(EScreen.ActionPopup) as ActionPopup;
        actionPopup.HideScreen();
    }
}
