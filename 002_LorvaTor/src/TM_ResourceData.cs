/*
 * Records a resource type together with a production flag; ResourceType stays None until it is
 * set.
 */
using System;
using UnityEngine;

/// <summary>
/// Resource data
/// </summary>
[Serializable]
public class TM_ResourceData
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/	
	#region public
	public bool IsProduction;

    public EResourceType ResourceType = EResourceType.None;
	#endregion
}
