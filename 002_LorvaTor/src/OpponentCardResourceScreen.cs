/*
 * Lets the player pick one card's resource pile across several players' boards, for adding or
 * removing a given resource. Initialize builds one PlayerCardResourceElement per player ID, all
 * sharing one tooltip panel. It then preselects the first interactable card it finds. Clicks from
 * any group come back through OnCardElementSelected, which keeps exactly one group highlighted.
 * Confirm passes the chosen player and card IDs to the callback and hides the screen.
 */
using LorvaTor;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using UnityEngine;

    public class OpponentCardResourceScreen : BaseScreen
    {
        #region Members

        [SerializeField]
        private PlayerCardResourceElement m_PlayerCardResourceElementPrefab = null;
        [SerializeField]
        private Transform m_CardResourceSelectionContainer = null;
        [SerializeField]
        private CardInfoTooltipPanel m_TooltipPanel = null;

        private Action<int, int> m_Callback = null;
        private List<PlayerCardResourceElement> m_PlayerCardResourceElements = new List<PlayerCardResourceElement>();

        /// <summary>
        /// Confirm reports these two fields. They start at 0 and are replaced by
        /// HighlightFirstCardResource or by a click.
        /// </summary>
        private int m_SelectedCardID = 0;
        private int m_SelectedPlayerID = 0;

        #endregion Members

        #region Methods

        public override bool OnBackButtonClick()
        {
            return true;
        }

        public void Initialize(List<int> aPlayerIDs, EResourceType aResourceToAdd, int aAmountToAdd, int aMinimumAmountNeeded, Action<int, int> aCallback)
        {
            for (int i = 0; i < aPlayerIDs.Count; i++)
            {
                PlayerCardResourceElement resourceElement = Instantiate(m_PlayerCardResourceElementPrefab, m_CardResourceSelectionContainer);
                resourceElement.Initialize(aPlayerIDs[i], aResourceToAdd, aAmountToAdd, aMinimumAmountNeeded, OnCardElementSelected, m_TooltipPanel);
                m_PlayerCardResourceElements.Add(resourceElement);
            }

            // With a single player, a neutral group (player -1) is appended. Its amount to add is
            // 0 and aAmountToAdd is passed as its minimum. It has no tooltip panel, and its one
            // row reports player -1 and card -1 when chosen.
            if (aPlayerIDs.Count == 1)
            {
                m_SelectedPlayerID = -1;

                PlayerCardResourceElement neutralResourceElement = Instantiate(m_PlayerCardResourceElementPrefab, m_CardResourceSelectionContainer);
                neutralResourceElement.Initialize(-1, aResourceToAdd, 0, aAmountToAdd, OnCardElementSelected);
                m_PlayerCardResourceElements.Add(neutralResourceElement);
            }

            HighlightFirstCardResource(aResourceToAdd, aAmountToAdd);
            m_Callback = aCallback;
        }

        private void HighlightFirstCardResource(EResourceType aResourceToAdd, int aAmountToAdd)
        {
            // Scans groups in creation order, then rows within each group. It stops at the first
            // row with a callback, previews aAmountToAdd on it and records it. If none qualifies,
            // nothing is highlighted and the selection keeps its earlier values.
            for (int i = 0; i < m_PlayerCardResourceElements.Count; i++)
            {
                PlayerCardResourceElement playerResourceElement = m_PlayerCardResourceElements[i];

                for (int j = 0; j < playerResourceElement.CardResourceElements.Count; j++)
                {
                    CardResourceElement cardResourceElement = playerResourceElement.CardResourceElements[j];
                    if (cardResourceElement.IsInteractable())
                    {
                        playerResourceElement.CardResourceElements[j].HighlightWithQuantity(true, aAmountToAdd);
                        m_SelectedCardID = cardResourceElement.CardID;
                        m_SelectedPlayerID = playerResourceElement.PlayerID;
                        return;
                    }
                }
            }
        }

        private void OnCardElementSelected(int aPlayerID, int aCardID)
        {
            m_SelectedPlayerID = aPlayerID;
            m_SelectedCardID = aCardID;

            // Only the clicked player's group keeps a highlight, and within it only the clicked
            // card. Every other group is cleared, so at most one row is highlighted across the
            // screen.
            for (int i = 0; i < m_PlayerCardResourceElements.Count; i++)
            {
                if (m_PlayerCardResourceElements[i].PlayerID == aPlayerID)
                {
                    m_PlayerCardResourceElements[i].CheckForHighlight(aCardID);
                }
                else
                {
                    m_PlayerCardResourceElements[i].UnhighlightAll();
                }
            }
        }

        /// <summary>
        /// The callback runs before the screen is hidden, and only if one was given.
        /// </summary>
        public void Confirm()
        {
            if (m_Callback != null)
            {
                m_Callback(m_SelectedPlayerID, m_SelectedCardID);
            }

            GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this, false);
        }

        #endregion Methods
    }
