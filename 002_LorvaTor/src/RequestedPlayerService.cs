/*
 * Holds a single settable player ID with no other logic.
 */
using UnityEngine;

public class RequestedPlayerService
{
	public int PlayerID { get; set; }
}
