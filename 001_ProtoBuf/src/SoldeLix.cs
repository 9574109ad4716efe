/*
 * Reads and writes game event objects in the protocol buffers format, using protobuf-net's
 * ProtoReader and ProtoWriter inside a TypeModel subclass. Each Read loops over field headers,
 * creates the target object when the caller passes null, and sets members by field number. Each
 * Write first rejects subclasses, then emits only fields that differ from their defaults. Nested
 * messages are framed with StartSubItem and EndSubItem and written by other Write overloads of the
 * same class. The field numbers in a type's Read and its Write must agree, or values will land in
 * the wrong members after a round trip.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class SoldeLix : TypeModel
{
	/// <summary>
	/// Fills a DraftCardEvent from the reader, or a new one when a is null. Field 1 maps to
	/// PlayerLocalID, 2 to Time, 3 to ProxyPlayerLocalID, 4 to AvailableCards and 5 to
	/// SelectedCards. Any other field number is skipped.
	/// </summary>
	private static RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent Read(RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent a, ProtoReader b)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop.
		while ((num = b.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			// Unknown fields still force the object to exist, so input made only of unrecognised
			// fields returns an instance. SkipField then consumes the field's value, so the next
			// header is read from the right place.
			default:
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent draftCardEvent = new RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent();
					// The new instance is handed to the reader before any member is set, and only
					// then assigned to a, so later cases reuse it.
					ProtoReader.NoteObject(draftCardEvent, b);
					a = draftCardEvent;
				}
				b.SkipField();
				break;
			case 1:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent draftCardEvent2 = new RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent();
					ProtoReader.NoteObject(draftCardEvent2, b);
					a = draftCardEvent2;
				}
				// Reads a varint. A missing field leaves PlayerLocalID at whatever the object
				// already held.
				int num2 = b.ReadInt32();
				a.PlayerLocalID = num2;
				break;
			}
			case 2:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent draftCardEvent3 = new RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent();
					ProtoReader.NoteObject(draftCardEvent3, b);
					a = draftCardEvent3;
				}
				long num3 = b.ReadInt64();
				a.Time = num3;
				break;
			}
			case 3:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent draftCardEvent4 = new RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent();
					ProtoReader.NoteObject(draftCardEvent4, b);
					a = draftCardEvent4;
				}
				int num2 = b.ReadInt32();
				a.ProxyPlayerLocalID = num2;
				break;
			}
			case 4:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent draftCardEvent5 = new RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent();
					ProtoReader.NoteObject(draftCardEvent5, b);
					a = draftCardEvent5;
				}
				// Keeps the original set reference in hashSet so the code can later tell whether a
				// new set had to be made. An existing set is added to, not replaced.
				HashSet<int> availableCards = a.AvailableCards;
				HashSet<int> hashSet = availableCards;
				if (availableCards == null)
				{
					availableCards = new HashSet<int>();
				}
				// Accepts both encodings of a repeated int field. In the packed form, bytes 0x22
				// 0x03 0x01 0x02 0x03 (field 4, length-delimited, three bytes) add 1, 2 and 3 in
				// one pass.
				if (b.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(b);
					while (ProtoReader.HasSubValue(WireType.Variant, b))
					{
						availableCards.Add(b.ReadInt32());
					}
					ProtoReader.EndSubItem(token, b);
				}
				else
				{
					// Unpacked form: the first value's header has already been read.
					// TryReadFieldHeader keeps consuming headers only while they repeat field 4,
					// so a different field number stops the loop without being lost.
					int num2 = b.FieldNumber;
					do
					{
						// Repeated card ids collapse because the target is a HashSet, so the input
						// list [5, 5, 7] leaves two entries.
						availableCards.Add(b.ReadInt32());
					}
					while (b.TryReadFieldHeader(num2));
				}
				// Assigns the property only when a fresh set was created. An existing set was
				// already filled in place.
				hashSet = ((hashSet == availableCards) ? null : availableCards);
				if (hashSet != null)
				{
					a.AvailableCards = hashSet;
				}
				break;
			}
			case 5:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent draftCardEvent6 = new RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent();
					ProtoReader.NoteObject(draftCardEvent6, b);
					a = draftCardEvent6;
				}
				HashSet<int> selectedCards = a.SelectedCards;
				HashSet<int> hashSet = selectedCards;
				if (selectedCards == null)
				{
					selectedCards = new HashSet<int>();
				}
				if (b.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(b);
					while (ProtoReader.HasSubValue(WireType.Variant, b))
					{
						selectedCards.Add(b.ReadInt32());
					}
					ProtoReader.EndSubItem(token, b);
				}
				else
				{
					int num2 = b.FieldNumber;
					do
					{
						selectedCards.Add(b.ReadInt32());
					}
					while (b.TryReadFieldHeader(num2));
				}
				hashSet = ((hashSet == selectedCards) ? null : selectedCards);
				if (hashSet != null)
				{
					a.SelectedCards = hashSet;
				}
				break;
			}
			}
		}
		// An empty message reaches here with a still null and gets a default instance, so the
		// method returns null only if the constructor does.
		if (a == null)
		{
			RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent draftCardEvent7 = new RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent();
			ProtoReader.NoteObject(draftCardEvent7, b);
			a = draftCardEvent7;
		}
		return a;
	}

	/// <summary>
	/// Writes a FinalPlantConversionEvent as fields 1 to 4, matching the Read below.
	/// </summary>
	private static void Write(RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent a, ProtoWriter b)
	{
		// Only the exact type is accepted. A subclass instance throws through
		// ThrowUnexpectedSubtype, because this writer knows only these four members.
		if (a.GetType() != typeof(RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent), a.GetType());
		}
		int playerLocalID = a.PlayerLocalID;
		// Zero is the default and is omitted. A reader that sees no field 1 leaves PlayerLocalID
		// at its initial value.
		if (playerLocalID != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(playerLocalID, b);
		}
		long time = a.Time;
		if (time != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(time, b);
		}
		List<int> greeneryTilePositions = a.GreeneryTilePositions;
		// Writes each element under its own field 3 header (unpacked). A null list and an empty
		// list therefore produce identical output.
		if (greeneryTilePositions != null)
		{
			List<int> list = greeneryTilePositions;
			foreach (int item in list)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
				ProtoWriter.WriteInt32(item, b);
			}
		}
		int proxyPlayerLocalID = a.ProxyPlayerLocalID;
		if (proxyPlayerLocalID != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
			ProtoWriter.WriteInt32(proxyPlayerLocalID, b);
		}
	}

	/// <summary>
	/// Reads the fields written by the Write above: 1 PlayerLocalID, 2 Time, 3
	/// GreeneryTilePositions, 4 ProxyPlayerLocalID. Unknown fields are skipped.
	/// </summary>
	private static RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent Read(RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent a, ProtoReader b)
	{
		int num;
		while ((num = b.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			default:
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent finalPlantConversionEvent = new RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent();
					ProtoReader.NoteObject(finalPlantConversionEvent, b);
					a = finalPlantConversionEvent;
				}
				b.SkipField();
				break;
			case 1:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent finalPlantConversionEvent2 = new RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent();
					ProtoReader.NoteObject(finalPlantConversionEvent2, b);
					a = finalPlantConversionEvent2;
				}
				int num2 = b.ReadInt32();
				a.PlayerLocalID = num2;
				break;
			}
			case 2:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent finalPlantConversionEvent3 = new RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent();
					ProtoReader.NoteObject(finalPlantConversionEvent3, b);
					a = finalPlantConversionEvent3;
				}
				long num3 = b.ReadInt64();
				a.Time = num3;
				break;
			}
			case 3:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent finalPlantConversionEvent4 = new RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent();
					ProtoReader.NoteObject(finalPlantConversionEvent4, b);
					a = finalPlantConversionEvent4;
				}
				// Appends to any list already on the object. Reading [4, 9] into an instance
				// holding [1] gives [1, 4, 9], and duplicates are kept, unlike the HashSet case.
				List<int> greeneryTilePositions = a.GreeneryTilePositions;
				List<int> list = greeneryTilePositions;
				if (greeneryTilePositions == null)
				{
					greeneryTilePositions = new List<int>();
				}
				// Packed input is one length-delimited block of varints. Unpacked input is read
				// element by element while the next header repeats the same field number.
				if (b.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(b);
					while (ProtoReader.HasSubValue(WireType.Variant, b))
					{
						greeneryTilePositions.Add(b.ReadInt32());
					}
					ProtoReader.EndSubItem(token, b);
				}
				else
				{
					int num2 = b.FieldNumber;
					do
					{
						greeneryTilePositions.Add(b.ReadInt32());
					}
					while (b.TryReadFieldHeader(num2));
				}
				// Only a list created here is stored back. A pre-existing list was modified in
				// place.
				list = ((list == greeneryTilePositions) ? null : greeneryTilePositions);
				if (list != null)
				{
					a.GreeneryTilePositions = list;
				}
				break;
			}
			case 4:
			{
				if (a == null)
				{
					RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent finalPlantConversionEvent5 = new RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent();
					ProtoReader.NoteObject(finalPlantConversionEvent5, b);
					a = finalPlantConversionEvent5;
				}
				int num2 = b.ReadInt32();
				a.ProxyPlayerLocalID = num2;
				break;
			}
			}
		}
		if (a == null)
		{
			RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent finalPlantConversionEvent6 = new RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent();
			ProtoReader.NoteObject(finalPlantConversionEvent6, b);
			a = finalPlantConversionEvent6;
		}
		return a;
	}

	/// <summary>
	/// Writes a GameActionEvent as fields 1 to 26. Scalars are omitted at their defaults, and
	/// nested objects and events are written as length-prefixed sub-items.
	/// </summary>
	private static void Write(RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent a, ProtoWriter b)
	{
		if (a.GetType() != typeof(RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent), a.GetType());
		}
		int playerLocalID = a.PlayerLocalID;
		if (playerLocalID != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
			ProtoWriter.WriteInt32(playerLocalID, b);
		}
		long time = a.Time;
		if (time != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
			ProtoWriter.WriteInt64(time, b);
		}
		int actionType = a.ActionType;
		if (actionType != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
			ProtoWriter.WriteInt32(actionType, b);
		}
		// Nested messages get a wire-type String header, then StartSubItem and EndSubItem wrap the
		// overload call so the nested bytes are length-prefixed.
		RentaBex.PlayReal.Plugin.Domain.GameState.AchievementEventParam achievement = a.Achievement;
		if (achievement != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, b);
			SubItemToken token = ProtoWriter.StartSubItem(achievement, b);
			Write(achievement, b);
			ProtoWriter.EndSubItem(token, b);
		}
		int turnEndType = a.TurnEndType;
		if (turnEndType != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
			ProtoWriter.WriteInt32(turnEndType, b);
		}
		List<int> cards = a.Cards;
		if (cards != null)
		{
			List<int> list = cards;
			foreach (int item in list)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
				ProtoWriter.WriteInt32(item, b);
			}
		}
		// Child events are written recursively, one field 7 sub-item per element. A cycle between
		// events is not checked here.
		List<RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> subActionEvents = a.SubActionEvents;
		if (subActionEvents != null)
		{
			List<RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> list2 = subActionEvents;
			foreach (RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent item2 in list2)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, b);
				SubItemToken token2 = ProtoWriter.StartSubItem(item2, b);
				// The cast to IEvent selects the interface overload of Write rather than this
				// method, so the exact-type check above is not applied directly to each child.
				Write((RentaBex.PlayReal.Plugin.Domain.GameState.IEvent)item2, b);
				ProtoWriter.EndSubItem(token2, b);
			}
		}
		RentaBex.PlayReal.Plugin.Domain.GameState.TilePlacementInfo tilePlacement = a.TilePlacement;
		if (tilePlacement != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, b);
			SubItemToken token3 = ProtoWriter.StartSubItem(tilePlacement, b);
			Write(tilePlacement, b);
			ProtoWriter.EndSubItem(token3, b);
		}
		int standardProjectType = a.StandardProjectType;
		if (standardProjectType != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, b);
			ProtoWriter.WriteInt32(standardProjectType, b);
		}
		int conversionType = a.ConversionType;
		if (conversionType != 0)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
			ProtoWriter.WriteInt32(conversionType, b);
		}
		int quantity = a.Quantity;
		if (quantity != 0)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, b);
			ProtoWriter.WriteInt32(quantity, b);
		}
		int globalParameterType = a.GlobalParameterType;
		if (globalParameterType != 0)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, b);
			ProtoWriter.WriteInt32(globalParameterType, b);
		}
		RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation resourceInfo = a.ResourceInfo;
		if (resourceInfo != null)
		{
			ProtoWriter.WriteFieldHeader(13, WireType.String, b);
			SubItemToken token4 = ProtoWriter.StartSubItem(resourceInfo, b);
			Write(resourceInfo, b);
			ProtoWriter.EndSubItem(token4, b);
		}
		int tagType = a.TagType;
		if (tagType != 0)
		{
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, b);
			ProtoWriter.WriteInt32(tagType, b);
		}
		// Only null is skipped. An empty string is still written as field 15 with length 0.
		string gameActionID = a.GameActionID;
		if (gameActionID != null)
		{
			ProtoWriter.WriteFieldHeader(15, WireType.String, b);
			ProtoWriter.WriteString(gameActionID, b);
		}
		List<RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation> resourcesToSpend = a.ResourcesToSpend;
		if (resourcesToSpend != null)
		{
			List<RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation> list3 = resourcesToSpend;
			foreach (RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation item3 in list3)
			{
				ProtoWriter.WriteFieldHeader(16, WireType.String, b);
				SubItemToken token5 = ProtoWriter.StartSubItem(item3, b);
				Write(item3, b);
				ProtoWriter.EndSubItem(token5, b);
			}
		}
		// Booleans are written only when true, so false and absent read back the same.
		bool actionHasBeenHandled = a.ActionHasBeenHandled;
		if (actionHasBeenHandled)
		{
			ProtoWriter.WriteFieldHeader(17, WireType.Variant, b);
			ProtoWriter.WriteBoolean(actionHasBeenHandled, b);
		}
		int targetPlayerLocalID = a.TargetPlayerLocalID;
		if (targetPlayerLocalID != 0)
		{
			ProtoWriter.WriteFieldHeader(18, WireType.Variant, b);
			ProtoWriter.WriteInt32(targetPlayerLocalID, b);
		}
		bool keepStolenResource = a.KeepStolenResource;
		if (keepStolenResource)
		{
			ProtoWriter.WriteFieldHeader(19, WireType.Variant, b);
			ProtoWriter.WriteBoolean(keepStolenResource, b);
		}
		bool isCardFree = a.IsCardFree;
		if (isCardFree)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.Variant, b);
			ProtoWriter.WriteBoolean(isCardFree, b);
		}
		List<int> chosenCards = a.ChosenCards;
		if (chosenCards != null)
		{
			List<int> list4 = chosenCards;
			foreach (int item4 in list4)
			{
				ProtoWriter.WriteFieldHeader(21, WireType.Variant, b);
				ProtoWriter.WriteInt32(item4, b);
			}
		}
		int temporaryDiscountType = a.TemporaryDiscountType;
		if (temporaryDiscountType != 0)
		{
			ProtoWriter.WriteFieldHeader(22, WireType.Variant, b);
			ProtoWriter.WriteInt32(temporaryDiscountType, b);
		}
		int targetChildActionID = a.TargetChildActionID;
		// This field's default is -1, not 0. A value of 0 is written as field 23, while -1 is
		// omitted and left to the reader's initial value.
		if (targetChildActionID != -1)
		{
			ProtoWriter.WriteFieldHeader(23, WireType.Variant, b);
			ProtoWriter.WriteInt32(targetChildActionID, b);
		}
		// Each victim id gets its own field 24 header. Order and duplicates are kept on the wire.
		List<int> victimsPlayerIDs = a.VictimsPlayerIDs;
		if (victimsPlayerIDs != null)
		{
			List<int> list5 = victimsPlayerIDs;
			foreach (int item5 in list5)
			{
				ProtoWriter.WriteFieldHeader(24, WireType.Variant, b);
				ProtoWriter.WriteInt32(item5, b);
			}
		}
		// Same recursive sub-item handling as SubActionEvents, under field 25.
		List<RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> passiveEffectsTriggered = a.PassiveEffectsTriggered;
		if (passiveEffectsTriggered != null)
		{
			List<RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> list6 = passiveEffectsTriggered;
			foreach (RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent item6 in list6)
			{
				ProtoWriter.WriteFieldHeader(25, WireType.String, b);
				SubItemToken token6 = ProtoWriter.StartSubItem(item6, b);
				Write((RentaBex.PlayReal.Plugin.Domain.GameState.IEvent)item6, b);
				ProtoWriter.EndSubItem(token6, b);
			}
		}
		// The last field. Field numbers are emitted in ascending order throughout this method.
		int proxyPlayerLocalID = a.ProxyPlayerLocalID;
		if (proxyPlayerLocalID != 0)
		{
			ProtoWriter.WriteFieldHeader(26, WireType.Variant, b);
			ProtoWriter.WriteInt32(proxyPlayerLocalID, b);
		}
	}
}
