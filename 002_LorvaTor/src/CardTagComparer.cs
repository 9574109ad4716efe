/*
 * Sorts card previews by their highest tag after rotating tag enum values by Modifier; cards with
 * no tags sort before any tagged card.
 */
using System;

public class CardTagComparer : BaseCardComparer
{
    /// <summary>
    /// One enum name is left out of the count, so the rotation runs over count minus one values.
    /// </summary>
    private int totalEnumCount = Enum.GetNames(typeof(ETagType)).Length-1;

    #region Constructors

    public CardTagComparer()
    {
    }

    #endregion

    #region Public methods

    public override void ChangeModifier()
    {
        Modifier--;
        Modifier = (Modifier + totalEnumCount) % totalEnumCount;
    }

    public override int Compare(CardPreview a, CardPreview b)
    {
        if(a.CardData.Tags.Count == 0)
        {
            if (b.CardData.Tags.Count == 0)
                return 0;
            else
                return -1;
        }
        if(b.CardData.Tags.Count == 0)
        {
            return 1;
        }

        int AValue = CalculateTagValue(a.CardData.Tags);
        int BValue = CalculateTagValue(b.CardData.Tags);

        return AValue.CompareTo(BValue);
    }

    #endregion

    #region Private methods

    private int CalculateTagValue(System.Collections.Generic.List<ETagType> aTags)
    {
        int maxValue = 0;

        for (int i = 0; i < aTags.Count; i++)
        {
            // Example with totalEnumCount 5 and Modifier 2: tags 1 and 4 map to 3 and 1, so the
            // card scores 3.
            int value = ((int)aTags[i] + Modifier + totalEnumCount) % totalEnumCount;
            if (value > maxValue)
            {
                maxValue = value;
            }
        }

        return maxValue;
    }

    #endregion
}
