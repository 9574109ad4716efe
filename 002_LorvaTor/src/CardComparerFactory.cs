/*
 * Lazily creates one comparer per sorting method and caches it in a static dictionary, so every
 * caller shares that instance and its Modifier state across sorts and screens.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CardComparerFactory
{
    #region Private Fields
    /// <summary>
    /// Static and never cleared here, so entries live as long as the app domain.
    /// </summary>
    private static Dictionary<ESortingMethod, BaseCardComparer> m_CardComparers = new Dictionary<ESortingMethod, BaseCardComparer>();

    #endregion

    #region Getter Methods
    public static BaseCardComparer GetCardComparer(ESortingMethod aSortingMethod)
    {
        // A cached comparer is returned as is, keeping any Modifier that an earlier caller
        // changed.
        if (m_CardComparers.ContainsKey(aSortingMethod))
        {
            return m_CardComparers[aSortingMethod];
        }

        BaseCardComparer toReturn = null;
        if (toReturn == null)
        {
            switch (aSortingMethod)
            {

                case ESortingMethod.Cost:
                    toReturn = new CardCostComparer();
                    break;
                case ESortingMethod.CardColor:
                    toReturn = new CardColorComparer();
                    break;
                case ESortingMethod.Tags:
                    toReturn = new CardTagComparer();
                    break;
                case ESortingMethod.Playability:
                    toReturn = new CardPlayabilityComparer();
                    break;
                case ESortingMethod.Chronological:
                    toReturn = new CardChronologicalComparer();
                    break;
                // An unmapped method logs an error and caches null, so later calls for it return
                // null without logging again.
                default:
                    Debug.LogError("[CardComparerFactory] - No comparer for sorting method of type " + aSortingMethod);
                    break;
            }

            m_CardComparers.Add(aSortingMethod, toReturn);
        }
        return toReturn;
    }
    #endregion
}
