/*
 * Sorts card previews by color enum value rotated by Modifier, so each ChangeModifier call shifts
 * which color sorts first.
 */
using System;

public class CardColorComparer : BaseCardComparer
{
    private int totalEnumCount = Enum.GetNames(typeof(ECardColor)).Length;

    #region Constructors

    public CardColorComparer()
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
        // Example with four colors and Modifier 1: colors 0,1,2,3 map to 1,2,3,0, so color 3 sorts
        // first.
        int valueA = ((int)a.CardData.Color + Modifier + totalEnumCount) % totalEnumCount;
        int valueB = ((int)b.CardData.Color + Modifier + totalEnumCount) % totalEnumCount;
        return valueA.CompareTo(valueB);
    }

    #endregion

}
