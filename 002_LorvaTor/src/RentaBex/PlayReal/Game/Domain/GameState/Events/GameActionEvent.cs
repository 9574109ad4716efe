using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace RentaBex.PlayReal.Game.Domain.GameState.Events
{
	/// <summary>
	/// One player action and everything it brought: the sub-actions it runs and the passive
	/// effects it triggered, each a GameActionEvent of its own. The type fields are enums kept as
	/// int (ActionType is an EActionType, TurnEndType an EEndTurnType, ...). Its lists are never
	/// null.
	/// </summary>
	[Serializable]
	public class GameActionEvent : BaseEvent
	{
		#region properties
		public int ActionType { get; set; }
		public AchievementEventParam Achievement { get; set; }
		public int TurnEndType { get; set; }
		public List<int> Cards { get; set; } = new List<int>();
		public List<GameActionEvent> SubActionEvents { get; set; } = new List<GameActionEvent>();
		public TilePlacementInfo TilePlacement { get; set; }
		public int StandardProjectType { get; set; }
		public int ConversionType { get; set; }
		public int Quantity { get; set; }
		public int GlobalParameterType { get; set; }
		public ResourceInformation ResourceInfo { get; set; }
		public int TagType { get; set; }
		/// <summary>
		/// Path of the PlayerAction that plays this event.
		/// </summary>
		public string GameActionID { get; set; }
		public List<ResourceInformation> ResourcesToSpend { get; set; } = new List<ResourceInformation>();
		public bool ActionHasBeenHandled { get; set; }
		public int TargetPlayerLocalID { get; set; }
		public bool KeepStolenResource { get; set; }
		public bool IsCardFree { get; set; }
		public List<int> ChosenCards { get; set; } = new List<int>();
		public int TemporaryDiscountType { get; set; }
		/// <summary>
		/// The child action chosen by an action choice; -1 while none is chosen.
		/// </summary>
		public int TargetChildActionID { get; set; } = -1;
		public List<int> VictimsPlayerIDs { get; set; } = new List<int>();
		public List<GameActionEvent> PassiveEffectsTriggered { get; set; } = new List<GameActionEvent>();
		#endregion

		#region methods
		public GameActionEvent() { }

		public GameActionEvent(int aPlayerLocalID, int aProxyPlayerLocalID, int aActionType) : base(aPlayerLocalID, aProxyPlayerLocalID)
		{
			ActionType = aActionType;
		}

		/// <summary>
		/// Takes every field of a GameActionEvent source, copying its lists and parts and the
		/// events nested in it, so the two share nothing.
		/// </summary>
		public override void Copy(IEvent aSource)
		{
			base.Copy(aSource);
			GameActionEvent source = aSource as GameActionEvent;
			if (source == null)
			{
				return;
			}
			ActionType = source.ActionType;
			Achievement = source.Achievement?.CreateCopy();
			TurnEndType = source.TurnEndType;
			Cards = CopyList(source.Cards) ?? new List<int>();
			SubActionEvents = CopyEvents(source.SubActionEvents);
			TilePlacement = source.TilePlacement?.CreateCopy();
			StandardProjectType = source.StandardProjectType;
			ConversionType = source.ConversionType;
			Quantity = source.Quantity;
			GlobalParameterType = source.GlobalParameterType;
			ResourceInfo = source.ResourceInfo?.CreateCopy();
			TagType = source.TagType;
			GameActionID = source.GameActionID;
			ResourcesToSpend = source.ResourcesToSpend == null ? new List<ResourceInformation>() : source.ResourcesToSpend.ConvertAll(r => r?.CreateCopy());
			ActionHasBeenHandled = source.ActionHasBeenHandled;
			TargetPlayerLocalID = source.TargetPlayerLocalID;
			KeepStolenResource = source.KeepStolenResource;
			IsCardFree = source.IsCardFree;
			ChosenCards = CopyList(source.ChosenCards) ?? new List<int>();
			TemporaryDiscountType = source.TemporaryDiscountType;
			TargetChildActionID = source.TargetChildActionID;
			VictimsPlayerIDs = CopyList(source.VictimsPlayerIDs) ?? new List<int>();
			PassiveEffectsTriggered = CopyEvents(source.PassiveEffectsTriggered);
		}

		private static List<GameActionEvent> CopyEvents(List<GameActionEvent> aEvents)
		{
			return aEvents == null ? new List<GameActionEvent>() : aEvents.ConvertAll(e => (GameActionEvent)e?.CreateCopy());
		}
		#endregion
	}
}
