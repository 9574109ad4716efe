/*
 * Pairs a resource type with a minimum production value; the resource databank uses ProductionMin
 * as that resource's starting production.
 */
using System;
using UnityEngine;

/// <summary>
/// Player resource limit
/// </summary>
[Serializable]
public class TM_PlayerResourceLimit
{
    /***********************************************************************/
    /*********************************PUBLIC************************************/	
    #region public
    public EResourceType Resource;

    public int ProductionMin;
    #endregion
}
