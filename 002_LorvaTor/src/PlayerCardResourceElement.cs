/*
 * Groups one player's cards that hold resources under that player's corporation name, icon and
 * colour. For each card it creates a row through CardResourceElement. A row gets a click handler
 * only if it is a valid target for the requested resource change. A clicked row is reported upward
 * with the player ID attached, and the owning screen then calls CheckForHighlight or
 * UnhighlightAll to show the chosen row. Player ID -1 builds a single neutral row with no board
 * data behind it.
 */
using Eppy;
using LorvaTor;
using LorvaTor.Localization;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

    public class PlayerCardResourceElement : MonoBehaviour
    {
        #region Members

        [SerializeField]
        private CardResourceElement m_CardResourceElementPrefab = null;
        [SerializeField]
        private Transform m_CardResourceContainer = null;
        [SerializeField]
        private TextMeshProUGUI m_CorporationName = null;
        [SerializeField]
        private Image m_CorporationIcon = null;
        [SerializeField]
        private List<Image> m_PlayerColorIndicators = null;

        private Action<int, int> m_Callback = null;
        /// <summary>
        /// Previewed on whichever row CheckForHighlight selects. It is 0 for the neutral group, so
        /// its badge reads "0".
        /// </summary>
        private int m_AmountToAdd = 0;
        private List<CardResourceElement> m_CardResourceElements = new List<CardResourceElement>();

        #endregion Members

        #region Properties

        public int PlayerID { get; private set; }
        public List<CardResourceElement> CardResourceElements { get { return m_CardResourceElements; } }

        #endregion Properties

        #region Methods

        public void Initialize(int aPlayerID, EResourceType aResourceToAdd, int aAmountToAdd, int aMinimumAmountNeeded, Action<int, int> aCallback = null, CardInfoTooltipPanel aTooltipPanel = null)
        {
            PlayerID = aPlayerID;
            m_AmountToAdd = aAmountToAdd;

            // For -1 there is no player board. The row uses card ID -1, with aResourceToAdd as its
            // type and aAmountToAdd as its amount. The corporation icon and colour indicators are
            // left unchanged.
            if (PlayerID == -1)
            {
                // if it's a neutral, only the accumulation should be selectable
                CardResourceElement neutralResourceElement = Instantiate(m_CardResourceElementPrefab, m_CardResourceContainer);
                neutralResourceElement.Initialize(-1, new Eppy.Tuple<EResourceType, int>(aResourceToAdd, aAmountToAdd), OnCardElementClick, aTooltipPanel);
                m_CardResourceElements.Add(neutralResourceElement);

                m_CorporationName.text = string.Empty;
            }
            else
            {
                TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
                TM_ResourceData resource = new TM_ResourceData()
                {
                    ResourceType = aResourceToAdd
                };

                // Each entry maps a card ID to the resource type and amount on it. Every card gets
                // a row, including non-matching ones, which are shown but cannot be clicked.
                foreach (KeyValuePair<int, Eppy.Tuple<EResourceType, int>> pair in playerBoard.ResourcesOnCards)
                {
                    CardResourceElement cardResourceElement = Instantiate(m_CardResourceElementPrefab, m_CardResourceContainer);
                    TM_CardData card = GameManager.Instance.DataSet.CardDataSet.GetCardById(pair.Key);

                    // Adding only needs a matching type and at least the minimum amount. Removing
                    // also needs a non-empty card, an unprotected card and an unprotected
                    // resource. For a removal of 2 with minimum 1, a card holding 3 of the type is
                    // clickable when unprotected, while a card holding another type is not. A
                    // change of 0 is never clickable.
                    if (pair.Value.Item1 == aResourceToAdd && pair.Value.Item2 >= aMinimumAmountNeeded)
                    {
                        // The resource-protection check uses only the resource type and the
                        // current local player, not the card. So for a removal it allows either
                        // every card or none.
                        if (aAmountToAdd > 0 ||
                            (aAmountToAdd < 0 && pair.Value.Item2 > 0 && !playerBoard.IsCardProtected(card.CardId) && !playerBoard.IsResourceProtected(resource, GameManager.Instance.Game.GameInfo.CurrentPlayerLocalId)))
                        {
                            cardResourceElement.Initialize(pair.Key, pair.Value, OnCardElementClick, aTooltipPanel);
                        }
                        else
                        {
                            cardResourceElement.Initialize(pair.Key, pair.Value, null, aTooltipPanel);
                        }
                    }
                    else
                    {
                        cardResourceElement.Initialize(pair.Key, pair.Value, null, aTooltipPanel);
                    }

                    m_CardResourceElements.Add(cardResourceElement);
                }

                TM_CorporationDataInfo corporation = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(playerBoard.Corporation);
                m_CorporationIcon.sprite = corporation.PlayerTabIcon;

                m_CorporationName.text = LocalizationInterface.GetLocalizedText(corporation.CorporationNameLocalizationId);

                PlayerColorDefinition playerDefinition = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerBoard.PlayerColor);

                // Every indicator image takes the same main colour of the player's colour
                // definition.
                for (int i = 0; i < m_PlayerColorIndicators.Count; i++)
                {
                    m_PlayerColorIndicators[i].color = playerDefinition.MainColor;
                }
            }

            if (aCallback != null)
            {
                m_Callback = aCallback;
            }
        }

        /// <summary>
        /// Rows are matched by card ID, so passing -1 highlights the neutral row. Every other row
        /// has its preview removed.
        /// </summary>
        public void CheckForHighlight(int aCardID)
        {
            for (int i = 0; i < m_CardResourceElements.Count; i++)
            {
                if (m_CardResourceElements[i].CardID == aCardID)
                {
                    m_CardResourceElements[i].HighlightWithQuantity(true, m_AmountToAdd);
                }
                else
                {
                    m_CardResourceElements[i].HighlightWithQuantity(false);
                }
            }
        }

        public void UnhighlightAll()
        {
            for (int i = 0; i < m_CardResourceElements.Count; i++)
            {
                m_CardResourceElements[i].HighlightWithQuantity(false);
            }
        }

        /// <summary>
        /// Adds the group's player ID, so the screen can tell which player's card was clicked.
        /// </summary>
        private void OnCardElementClick(int aCardID)
        {
            if (m_Callback != null)
            {
                m_Callback(PlayerID, aCardID);
            }
        }

        #endregion Methods
    }
