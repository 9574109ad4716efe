/*
 * Builds a list of rows from which the player picks whose resource or production to take, then
 * reports the chosen id through the callback on Confirm. In solo games only the neutral player (id
 * -1) is listed. Otherwise each given player gets a row that is clickable only if the resource can
 * be taken from them. Non-production steals also get a "no one" row (id -2). When no choice is
 * possible, Initialize selects -2 and confirms at once.
 */
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StealResourceScreen : BaseScreen
{
    [SerializeField]
    private PlayerResourceElement m_PlayerResourceElementPrefab;

    [SerializeField]
    private Transform m_ResourceContainer;

    private System.Action<int> m_Callback;
    private int m_SelectedPlayerID;

    private PlayerResourceElement m_OptionalPlayerResource;

    private List<PlayerResourceElement> m_PlayerResourceElements = new List<PlayerResourceElement>();

    /// <summary>
    /// Returns true without hiding the screen or calling the callback.
    /// </summary>
    public override bool OnBackButtonClick()
    {
        return true;
    }

    public void Initialize(List<int> aPlayerIDs, EResourceType aResourceToAdd, bool aIsProduction, int aAmountToAdd, System.Action<int> aCallback, bool aCanAlwaysStealNeutral)
    {
        // Nobody can be selected, so choose no one and confirm right away
        if (MonoSingleton<GameManager>.Instance.Game.GameInfo.IsSoloModeGame() && (!aCanAlwaysStealNeutral && !aPlayerIDs.Contains(-1)) || !aPlayerIDs.Any())
        {
            // The callback is stored before Confirm, because Confirm reads m_Callback to report
            // the -2 choice.
            m_Callback = aCallback;
            OnCardElementSelected(-2);
            Confirm();
            return;
        }

        // If this is a solo mode game, only the neutral player is listed
        if (MonoSingleton<GameManager>.Instance.Game.GameInfo.IsSoloModeGame())
        {
            var instantiatedPlayerResource = Instantiate(m_PlayerResourceElementPrefab, m_ResourceContainer);
            instantiatedPlayerResource.Initialize(-1, aResourceToAdd, 0, aAmountToAdd,
                OnCardElementSelected);
            m_PlayerResourceElements.Add(instantiatedPlayerResource);
        }
        else
        {
            TM_ResourceData data = new TM_ResourceData()
            {
                ResourceType = aResourceToAdd,
                IsProduction = aIsProduction,
            };

            foreach (int playerId in aPlayerIDs)
            {
                var boardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(playerId);

                int resourceAmount = 0;

                var resource = boardData.ResourceBank[aResourceToAdd];
                if (aIsProduction)
                {
                    resourceAmount = resource.ProductionQuantity;
                }
                else
                {
                    resourceAmount = resource.Quantity;
                }

                var instantiatedPlayerResource = Instantiate(m_PlayerResourceElementPrefab, m_ResourceContainer);
                // For production, the target must keep at least its minimum production after the
                // loss. With production 3, amount -2 and minimum 0, 3 - 2 = 1 ≥ 0, so the row is
                // clickable. A protected resource makes the row non-clickable in both branches.
                var minimumProduction = resource.MinimumProduction;
                bool isNotProtected = !boardData.IsResourceProtected(data, MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId);
                if (aIsProduction && resourceAmount - System.Math.Abs(aAmountToAdd) >= minimumProduction && isNotProtected)
                {
                    instantiatedPlayerResource.Initialize(playerId, aResourceToAdd, resourceAmount, aAmountToAdd,
                        OnCardElementSelected);
                }
                else if (!aIsProduction && resourceAmount > 0 && isNotProtected)
                {
                    // The amount is capped at what the player owns. With 2 owned and aAmountToAdd
                    // -5, 2 < 5, so the row shows -2; with 7 owned it shows -5.
                    int amountToSteal = resourceAmount >= System.Math.Abs(aAmountToAdd) ? aAmountToAdd : -resourceAmount;
                    instantiatedPlayerResource.Initialize(playerId, aResourceToAdd, resourceAmount, amountToSteal,
                        OnCardElementSelected);
                }
                else
                {
                    // A null callback leaves the row visible but not interactable.
                    instantiatedPlayerResource.Initialize(playerId, aResourceToAdd, resourceAmount, aAmountToAdd, null);
                }

                m_PlayerResourceElements.Add(instantiatedPlayerResource);
            }
        }

        // Optional Player
        if (!aIsProduction)
        {
            m_OptionalPlayerResource = Instantiate(m_PlayerResourceElementPrefab, m_ResourceContainer);
            m_OptionalPlayerResource.InitializeOptional(OnCardElementSelected);
        }

        // Preselects the first clickable player row, so Confirm without a click reports that
        // player.
        HighlightFirstElement();

        m_Callback = aCallback;
    }

    /// <summary>
    /// Helper method to select the first interactable element.
    /// </summary>
    private void HighlightFirstElement()
    {
        // Only player rows are scanned, so the "no one" row is never preselected. If no row is
        // interactable, m_SelectedPlayerID keeps its previous value.
        for (int i = 0; i < m_PlayerResourceElements.Count; i++)
        {
            if (m_PlayerResourceElements[i].IsInteractable())
            {
                m_SelectedPlayerID = m_PlayerResourceElements[i].PlayerID;
                m_PlayerResourceElements[i].SetHighlight(true);
                break;
            }
        }
    }

    private void OnCardElementSelected(int aPlayerID)
    {
        m_SelectedPlayerID = aPlayerID;
        for (int i = 0; i < m_PlayerResourceElements.Count; i++)
        {
            bool isSelectedElement = (m_PlayerResourceElements[i].PlayerID == aPlayerID);

            m_PlayerResourceElements[i].SetHighlight(isSelectedElement);
        }

        if (m_OptionalPlayerResource != null)
        {
            // The "no one" row lights up only for -2, the id it was given in InitializeOptional.
            bool isSelectedElement = (aPlayerID == -2);

            m_OptionalPlayerResource.SetHighlight(isSelectedElement);
        }
    }

    public void Confirm()
    {
        if (m_Callback != null)
        {
            m_Callback(m_SelectedPlayerID);
        }

        // The screen is hidden after the callback runs, including on the immediate-confirm path in
        // Initialize.
        MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
    }
}
