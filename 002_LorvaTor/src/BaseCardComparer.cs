/*
 * Abstract base for CardPreview sort comparers: Modifier, set to 1 here, picks order or rotation,
 * and ChangeModifier advances it.
 */
using System.Collections.Generic;

public abstract class BaseCardComparer : IComparer<CardPreview>
{
    #region Public Properties

    public int Modifier { get; set;}

    #endregion

    #region Constructors

    public BaseCardComparer()
    {
        Modifier = 1;
    }

    #endregion

    #region Public methods

    public virtual int Compare(CardPreview a, CardPreview b)
    {
        return 0;
    }

    public abstract void ChangeModifier();

    #endregion
}
