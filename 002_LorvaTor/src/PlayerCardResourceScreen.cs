using Eppy;
using LorvaTor;
using LorvaTor.ScreenModule;
using System;
using System.Collections.Generic;
using UnityEngine;

    /// <summary>
    /// Chooses a card on one player's board. Confirm returns the selected card ID, or -1 if nothing
    /// was chosen.
    /// </summary>
    public class PlayerCardResourceScreen : BaseScreen
    {
        #region Members

        [SerializeField]
        private CardResourceElement m_CardResourceElement = null;
        [SerializeField]
        private Transform m_CardResourceContainer = null;
        [SerializeField]
        private CardInfoTooltipPanel m_TooltipPanel = null;

        private bool m_ChooseCard = false;
        private int m_AmountToAdd = 0;
        private TM_PlayerBoardData m_PlayerBoardData = null;
        private Action<int> m_Callback = null;
        private int m_SelectedCardID = -1;
        private int m_CardIDToIgnore = -1;
        private List<CardResourceElement> m_CardResourceElements = new List<CardResourceElement>();

        #endregion Members

        #region Methods

        public override bool OnBackButtonClick()
        {
            return true;
        }

        /// <summary>
        /// Initializes the dialog
        /// </summary>
        /// <param name="aPlayerID"> Uses the player id to calculate the resources on cards. </param>
        /// <param name="aCardID"> The card we will take the resource from (only if aPlayerID is the id of a player). </param>
        /// <param name="aCardIDToIgnore"> The card we need to ignore (in case of a card reward). </param>
        /// <param name="aResourceToAdd"> The resource to add (which determines the resources on the opponents card). </param>
        /// <param name="aResourceQuantity"> The amount of the resources that we will add/remove. </param>
        /// <param name="aMinimumResourcesNeeded"> The minimum amount a card must hold to be selectable. </param>
        /// <param name="aCallback"> Calls the method with the cardId you selected. </param>
        public void Initialize(int aPlayerID, int aCardID, int aCardIDToIgnore, EResourceType aResourceToAdd, int aResourceQuantity, int aMinimumResourcesNeeded, Action<int> aCallback)
        {
            // GetCardResources fetches this board again, so both reads must use the same player
            // ID.
            m_PlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);

            // In case we receive an added resource card
            if (aCardID == -1)
            {
                m_ChooseCard = true;
            }

            m_AmountToAdd = aResourceQuantity;
            // This is set before GetCardResources, which reads it to decide whether to remove that
            // card.
            m_CardIDToIgnore = aCardIDToIgnore;
            Dictionary<int, Eppy.Tuple<EResourceType, int>> cardResources = GetCardResources(aPlayerID, aCardID, aResourceToAdd, aResourceQuantity);
            ConfigureCardResources(cardResources, aResourceToAdd, aCardID, aResourceQuantity, aMinimumResourcesNeeded);

            if (aCallback != null)
            {
                m_Callback = aCallback;
            }
        }

        private Dictionary<int, Eppy.Tuple<EResourceType, int>> GetCardResources(int aPlayerID, int aCardID, EResourceType aResourceToAdd, int aResourceQuantity)
        {
            m_PlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);

            // Adds the card to add a resource only if it's the other player's
            if (!m_ChooseCard)
            {
                // The board's dictionary is copied first, so adding the fixed target card does not
                // change the board data.
                Dictionary<int, Eppy.Tuple<EResourceType, int>> dictionary = new Dictionary<int, Eppy.Tuple<EResourceType, int>>(m_PlayerBoardData.ResourcesOnCards);

                if (!dictionary.ContainsKey(aCardID))
                {
                    // If the target card holds nothing yet, it is listed with 0 of aResourceToAdd
                    // so it can still be shown and highlighted.
                    dictionary.Add(aCardID, new Eppy.Tuple<EResourceType, int>(aResourceToAdd, 0));
                }
                return dictionary;
            }

            if (m_CardIDToIgnore != -1)
            {
                // The dictionary is copied before the ignored card is removed, so the board data
                // stays the same.
                Dictionary<int, Eppy.Tuple<EResourceType, int>> dictionary = new Dictionary<int, Eppy.Tuple<EResourceType, int>>(m_PlayerBoardData.ResourcesOnCards);

                if (dictionary.ContainsKey(m_CardIDToIgnore))
                {
                    dictionary.Remove(m_CardIDToIgnore);
                }

                return dictionary;
            }

            // When nothing is ignored, the board's own dictionary is returned without copying, so
            // it is only read here.
            return m_PlayerBoardData.ResourcesOnCards;
        }

        /// <summary>
        /// Configures the cards for resources specified
        /// </summary>
        /// <param name="aCardResources"> Resources of the cards from the player</param>
        /// <param name="aResourceToAdd"> Resource we select to add</param>
        /// <param name="aCardIDToHighlight"> Highlights this specific card ID</param>
        /// <param name="aQuantity"> The quantity that will be added</param>
        private void ConfigureCardResources(Dictionary<int, Eppy.Tuple<EResourceType, int>> aCardResources, EResourceType aResourceToAdd, int aCardIDToHighlight, int aQuantity, 
                                            int aMinimumAmountNeeded)
        {
            Action<int> cardAction = null;

            // When the card is fixed, cardAction stays null, so even rows that pass the checks
            // cannot be clicked.
            if (m_ChooseCard)
            {
                cardAction = OnCardSelected;
            }

            foreach (KeyValuePair<int, Eppy.Tuple<EResourceType, int>> pair in aCardResources)
            {
                CardResourceElement cardResourceElement = UnityEngine.Object.Instantiate(m_CardResourceElement, m_CardResourceContainer);
                TM_CardData card = GameManager.Instance.DataSet.CardDataSet.GetCardById(pair.Key);

                // EResourceType.None means any type fits, so each card is matched against the
                // resource it holds itself.
                EResourceType resourceType = aResourceToAdd == EResourceType.None ? card.HeldResource : aResourceToAdd;

                if (pair.Value.Item1 == resourceType && pair.Value.Item2 >= aMinimumAmountNeeded)
                {
                    // Unlike the opponent screen, no resource-protection check is made here, only
                    // card protection. A quantity of 0 leaves every row non-interactable.
                    if (m_AmountToAdd > 0 || (m_AmountToAdd < 0 && pair.Value.Item2 > 0 && !m_PlayerBoardData.IsCardProtected(card.CardId)))
                    {
                        cardResourceElement.Initialize(pair.Key, pair.Value, cardAction, m_TooltipPanel);
                    }
                    else
                    {
                        cardResourceElement.Initialize(pair.Key, pair.Value, null, m_TooltipPanel);
                    }
                }
                else
                {
                    cardResourceElement.Initialize(pair.Key, pair.Value, null, m_TooltipPanel);
                }

                m_CardResourceElements.Add(cardResourceElement);

                // Only the first match is highlighted. In choose mode, this is the first card of
                // the right type that is also selectable.
                if (m_SelectedCardID == -1)
                {
                    // && binds tighter than ||, so this reads as (fixed mode and the target card)
                    // or (choose mode and the card is selectable).
                    if (!m_ChooseCard && pair.Key == aCardIDToHighlight || m_ChooseCard && cardResourceElement.IsInteractable())
                    {
                        cardResourceElement.HighlightWithQuantity(true, m_AmountToAdd);
                        m_SelectedCardID = pair.Key;
                    }
                }
            }
        }

        /// <summary>
        /// Only rows in choose mode have this callback, so selection can change only there.
        /// </summary>
        private void OnCardSelected(int aCardID)
        {
            m_SelectedCardID = aCardID;

            for (int i = 0; i < m_CardResourceElements.Count; i++)
            {
                if (m_CardResourceElements[i].CardID == m_SelectedCardID)
                {
                    m_CardResourceElements[i].HighlightWithQuantity(true, m_AmountToAdd);
                }
                else
                {
                    m_CardResourceElements[i].HighlightWithQuantity(false);
                }
            }
        }

        public void Confirm()
        {
            if (m_Callback != null)
            {
                m_Callback(m_SelectedCardID);
            }

            GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this, false);
        }

        #endregion Methods
    }
