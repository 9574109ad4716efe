/*
 * Sorts card previews by the result of CanPlayAction on each card's player action, looked up on
 * that card's own player board.
 */
using LorvaTor;

public class CardPlayabilityComparer : BaseCardComparer
{
    #region Constructors

    public CardPlayabilityComparer()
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
       
        // Each action comes from its own player's board, unlike the chronological comparer, which
        // uses card a's player for both cards.
        var cardAPlayerAction = MonoSingleton<GameManager>.Instance.Game.GameData
            .GetPlayerBoardData(a.PlayerID)
            .PlayerActionBank.GetCardPlayerAction(a.CardData.CardId);

        var cardBPlayerAction = MonoSingleton<GameManager>.Instance.Game.GameData
            .GetPlayerBoardData(b.PlayerID)
            .PlayerActionBank.GetCardPlayerAction(b.CardData.CardId);

        // With the starting Modifier of -1 the operands are swapped, giving descending
        // CanPlayAction order; a non-negative Modifier gives ascending order.
        if (Modifier < 0)
        {
            return cardBPlayerAction.CanPlayAction().CompareTo(cardAPlayerAction.CanPlayAction());
        }
        else
        {
            return cardAPlayerAction.CanPlayAction().CompareTo(cardBPlayerAction.CanPlayAction());
        }
    }

    #endregion
}
