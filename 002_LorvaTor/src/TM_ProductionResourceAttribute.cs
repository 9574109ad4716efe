using System;

/// <summary>
/// Production resource attribute
/// </summary>
public class TM_ProductionResourceAttribute : Attribute
{
    /***********************************************************************/
    /**********************************PUBLIC***********************************/	
    #region public
    /// <summary>
    /// Constructor
    /// </summary>
    public TM_ProductionResourceAttribute()
    {
        // Nothing to do
    }
    #endregion
}
