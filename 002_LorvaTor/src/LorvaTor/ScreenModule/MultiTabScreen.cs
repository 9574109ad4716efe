/*
 * A screen that shows one tab's content at a time from a serialized array of tabs. Start hides
 * every content object and selects tab 0, and each tab click swaps which content is active.
 */
using System;
using LorvaTor.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor.ScreenModule
{
    public class MultiTabScreen : BaseScreen
    {
        [SerializeField]
        private SelectableTab[] m_AvailableTabs;
        /// <summary>
        /// -1 means no tab is selected yet, which CurrentTab maps to null, so the first selection
        /// has no previous tab to hide.
        /// </summary>
        private int m_CurrentTabIndex = -1;

        public SelectableTab CurrentTab => m_CurrentTabIndex < 0 || m_CurrentTabIndex >= m_AvailableTabs.Length
                ? null
                : m_AvailableTabs[m_CurrentTabIndex];


        protected virtual void Start()
        {
            foreach (var tab in m_AvailableTabs) 
                tab.Content.SetActive(false);
            
            OnTabButtonClick(0);
        }

        public void OnTabButtonClick(int aTabIndex)
        {
            if (CurrentTab != null)
            {
                CurrentTab.TabHeader.interactable = true;
                CurrentTab.Content.SetActive(false);
            }

            if (aTabIndex < 0 || aTabIndex >= m_AvailableTabs.Length)
            {
                Debug.LogErrorFormat("Trying to display an out of range tab ! Index = {0}, TabCount = {1}", aTabIndex, m_AvailableTabs.Length);
                return;
            }

            m_CurrentTabIndex = aTabIndex;
            // The selected tab's header is made non-interactable so it cannot be clicked again,
            // while the previous header was re-enabled above.
            CurrentTab.TabHeader.interactable = false;
            CurrentTab.Content.SetActive(true);
        }
    }
}
