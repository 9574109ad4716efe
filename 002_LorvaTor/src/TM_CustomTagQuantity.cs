/*
 * Pairs a tag type with a count, so a custom player's starting tags are stored as serializable
 * list entries.
 */
using System;
using UnityEngine;

/// <summary>
/// Custom tag quantity
/// </summary>
[Serializable]
public class TM_CustomTagQuantity
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/	
	#region public
	public ETagType TagType;

	public int Quantity;
	#endregion
}
