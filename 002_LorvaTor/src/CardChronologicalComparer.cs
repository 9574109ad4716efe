/// <summary>
/// Sorts card previews by used-card order, reading both cards from card a's player board. A
/// positive Modifier gives ascending order and a negative one descending, and ChangeModifier
/// negates it to switch.
/// </summary>
public class CardChronologicalComparer : BaseCardComparer
{
    #region Constructors

    public CardChronologicalComparer()
    {
    }

    #endregion

    #region Public methods

    public override void ChangeModifier()
    {
        this.Modifier *= -1;
    }

    public override int Compare(CardPreview a, CardPreview b)
    {
        var playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(a.PlayerID);
        int aCardOrder = playerBoardData.GetUsedCardOrder(a.CardId);
        int bCardOrder = playerBoardData.GetUsedCardOrder(b.CardId);

        if (Modifier > 0)
        {
            return aCardOrder.CompareTo(bCardOrder);
        }
        else
        {
            return bCardOrder.CompareTo(aCardOrder);
        }
    }

    #endregion
}
