/*
 * Event data naming a player by ID and the card data involved.
 */
using System;

public class CardPlayedArgs : EventArgs
{
	public int PlayerID;
	public TM_CardData CardData;
}
