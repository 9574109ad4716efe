/*
 * Sorts card preview lists with the shared comparers and remembers the last method and Modifier.
 * InitializeSort applies a stored Modifier directly, while SortCards toggles or rotates the
 * Modifier when the same method is picked twice in a row. SaveSortConfiguration then writes the
 * remembered values to the player's board data and, in some cases, to the user configuration.
 */
using System.Collections.Generic;
using LorvaTor;

public class CardSorter
{
    /// <summary>
    /// Last applied values; the method holds the enum's default until the first sort records one.
    /// </summary>
    private int m_CurrentModifier;
    private ESortingMethod m_CurrentSortingMethod;

    /// <summary>
    /// Used to have sorting based on the Player sorting
    /// </summary>
    public void InitializeSort(ref List<CardPreview> aCards, ESortingMethod aSortingMethod, int aSortingModifier)
    {
        var comparer = CardComparerFactory.GetCardComparer(aSortingMethod);
        if (comparer != null)
        {
            comparer.Modifier = aSortingModifier;
            SortCards(ref aCards, aSortingMethod, comparer);
        }
    }

    /// <summary>
    /// Used to sort cards to apply a filter
    /// </summary>
    public void SortCards(ref List<CardPreview> aCards, ESortingMethod aSortingMethod)
    {
        var comparer = CardComparerFactory.GetCardComparer(aSortingMethod);
        if (comparer != null)
        {
            // Picking the same method again reverses cost, playability or chronological order, or
            // rotates color or tag order; a different method keeps whatever Modifier its cached
            // comparer already holds.
            if (m_CurrentSortingMethod == aSortingMethod)
            {
                comparer.ChangeModifier();
            }

            SortCards(ref aCards, aSortingMethod, comparer);
        }
    }
    private void SortCards(ref List<CardPreview> aCards, ESortingMethod aSortingMethod, BaseCardComparer aCardComparer)
    {
        // List.Sort is unstable, so cards that compare equal may change relative order between
        // sorts.
        aCards.Sort(aCardComparer);
        m_CurrentModifier = aCardComparer.Modifier;
        m_CurrentSortingMethod = aSortingMethod;
    }

    /// <summary>
    /// Used to save the configuration of the filter used by the player
    /// </summary>
    public void SaveSortConfiguration(EViewCardsScreenState state, int playerId)
    {
        // Nothing is saved until a sort has recorded a method other than None.
        if (m_CurrentSortingMethod != ESortingMethod.None)
        {
            // User configuration is written only for online games or when the local player is a
            // TM_AIAgent; board data is written in either case.
            if (GameManager.Instance.Game.GameInfo.IsOnline ||
                (GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(playerId).PlayingAgent is TM_AIAgent))
            {
                if (state == EViewCardsScreenState.ViewHandCards)
                {
                    ApplicationManager.Instance.Configuration.UserData.CardSortingMethod = m_CurrentSortingMethod;
                    ApplicationManager.Instance.Configuration.UserData.CardSortingModifier = m_CurrentModifier;
                }
                else
                {
                    ApplicationManager.Instance.Configuration.UserData.PlayedCardSortingMethod = m_CurrentSortingMethod;
                    ApplicationManager.Instance.Configuration.UserData.PlayedCardSortingModifier = m_CurrentModifier;
                }
            }
            var playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerId);
            // The hand view has its own method and modifier slots; every other state shares the
            // played-card slots.
            if (state == EViewCardsScreenState.ViewHandCards)
            {
                playerBoardData.CardSortingMethod = m_CurrentSortingMethod;
                playerBoardData.CardSortingModifier = m_CurrentModifier;
            }
            else
            {
                playerBoardData.PlayedCardSortingMethod = m_CurrentSortingMethod;
                playerBoardData.PlayedCardSortingModifier = m_CurrentModifier;
            }
        }
    }
}
