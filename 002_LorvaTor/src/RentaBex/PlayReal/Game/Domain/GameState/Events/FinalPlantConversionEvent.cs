using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// The board tiles where a player turns plants into greeneries at the game's end; null until
	/// the player has chosen. An event read back (save, relay) starts with none, since an empty
	/// list is not written.
	/// </summary>
	[Serializable]
	public class FinalPlantConversionEvent : BaseEvent
	{
		public List<int> GreeneryTilePositions { get; set; }

		public FinalPlantConversionEvent() { GreeneryTilePositions = new List<int>(); }

		public FinalPlantConversionEvent(int aPlayerLocalID, int aProxyPlayerLocalID) : base(aPlayerLocalID, aProxyPlayerLocalID) { }

		public override void Copy(IEvent aSource)
		{
			base.Copy(aSource);
			if (aSource is FinalPlantConversionEvent source)
			{
				GreeneryTilePositions = CopyList(source.GreeneryTilePositions);
			}
		}
	}
}
