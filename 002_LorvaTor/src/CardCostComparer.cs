/// <summary>
/// Sorts card previews by card cost. Modifier starts at -1, so the first sort puts the highest cost
/// first, and ChangeModifier negates it to put the lowest cost first.
/// </summary>
public class CardCostComparer : BaseCardComparer
{
    #region Constructors

    public CardCostComparer()
    {
        Modifier = -1;
    }

    #endregion

    #region Public methods

    public override void ChangeModifier()
    {
        this.Modifier *= -1;
    }

    public override int Compare(CardPreview a, CardPreview b)
    {
        if (Modifier > 0)
        {
            return a.CardData.Cost.CompareTo(b.CardData.Cost);
        }
        else
        {
            return b.CardData.Cost.CompareTo(a.CardData.Cost);
        }
    }

    #endregion
}
