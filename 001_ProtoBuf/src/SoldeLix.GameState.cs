using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Game.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Plugin.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.Players;

public sealed partial class SoldeLix : TypeModel
{
	#region Events

	/// <summary>
	/// Writes an event as the sub-item of its kind: 1 DraftCardEvent, 2 FinalPlantConversionEvent,
	/// 3 GameActionEvent, 4 PlayerChange, 5 SelectResearchCardsEvent, 6 StartingCardEvent,
	/// 7 StartingCorporationEvent, the way protobuf-net keeps subtypes. Another kind throws.
	/// </summary>
	private static void Write(IEvent value, ProtoWriter writer)
	{
		// The sub-item gets no instance: the caller's own sub-item already holds this event for
		// protobuf-net's recursion check.
		SubItemToken token;
		if (value is DraftCardEvent draftCardEvent)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(draftCardEvent, writer);
		}
		else if (value is FinalPlantConversionEvent finalPlantConversionEvent)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(finalPlantConversionEvent, writer);
		}
		else if (value is GameActionEvent gameActionEvent)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(gameActionEvent, writer);
		}
		else if (value is PlayerChange playerChange)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(playerChange, writer);
		}
		else if (value is SelectResearchCardsEvent selectResearchCardsEvent)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(selectResearchCardsEvent, writer);
		}
		else if (value is StartingCardEvent startingCardEvent)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(startingCardEvent, writer);
		}
		else if (value is StartingCorporationEvent startingCorporationEvent)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(startingCorporationEvent, writer);
		}
		else
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(IEvent), value.GetType());
			return;
		}
		ProtoWriter.EndSubItem(token, writer);
	}

	/// <summary>
	/// Reads an event of the kind its sub-item names (numbers as in Write(IEvent)). A value of that
	/// kind is merged into; one of another kind is replaced. A message naming no kind throws, as
	/// an interface cannot be created.
	/// </summary>
	private static IEvent Read(IEvent value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field < 1 || field > 7)
			{
				reader.SkipField();
				continue;
			}
			SubItemToken token = ProtoReader.StartSubItem(reader);
			switch (field)
			{
			case 1: value = Read(value as DraftCardEvent, reader); break;
			case 2: value = Read(value as FinalPlantConversionEvent, reader); break;
			case 3: value = Read(value as GameActionEvent, reader); break;
			case 4: value = Read(value as PlayerChange, reader); break;
			case 5: value = Read(value as SelectResearchCardsEvent, reader); break;
			case 6: value = Read(value as StartingCardEvent, reader); break;
			case 7: value = Read(value as StartingCorporationEvent, reader); break;
			}
			ProtoReader.EndSubItem(token, reader);
		}
		if (value == null)
		{
			throw new ProtoException("SoldeLix: an event with no kind");
		}
		return value;
	}

	/// <summary>
	/// Writes a DraftCardEvent as fields 1 to 5, the numbers its Read uses. Both card sets are
	/// written unpacked, one header per card.
	/// </summary>
	private static void Write(DraftCardEvent value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(DraftCardEvent))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DraftCardEvent), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.PlayerLocalID, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt64(value.Time, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.ProxyPlayerLocalID, writer);
		WriteInt32List(4, value.AvailableCards, writer);
		WriteInt32List(5, value.SelectedCards, writer);
	}

	/// <summary>
	/// Rebuilds a StartingCardEvent from fields 1 to 5 of its Write: the player, the time, the
	/// selected cards (appended to any list already there), the corporation and the proxy player.
	/// Unknown fields are skipped; an empty message still gives an instance.
	/// </summary>
	private static StartingCardEvent Read(StartingCardEvent value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			// Every field, known or not, first makes sure the instance exists and is noted.
			if (value == null)
			{
				value = new StartingCardEvent();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
			case 1: value.PlayerLocalID = reader.ReadInt32(); break;
			case 2: value.Time = reader.ReadInt64(); break;
			case 3: value.SelectedCards = ReadInt32List(value.SelectedCards, reader); break;
			case 4: value.Corporation = reader.ReadInt32(); break;
			case 5: value.ProxyPlayerLocalID = reader.ReadInt32(); break;
			default: reader.SkipField(); break;
			}
		}
		if (value == null)
		{
			value = new StartingCardEvent();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes a StartingCorporationEvent: 1 player, 2 time, 3 corporation, 4 proxy player.
	/// </summary>
	private static void Write(StartingCorporationEvent value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(StartingCorporationEvent))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(StartingCorporationEvent), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.PlayerLocalID, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt64(value.Time, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.Corporation, writer);
		ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.ProxyPlayerLocalID, writer);
	}

	/// <summary>
	/// Rebuilds a StartingCorporationEvent from the fields of its Write.
	/// </summary>
	private static StartingCorporationEvent Read(StartingCorporationEvent value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new StartingCorporationEvent();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
			case 1: value.PlayerLocalID = reader.ReadInt32(); break;
			case 2: value.Time = reader.ReadInt64(); break;
			case 3: value.Corporation = reader.ReadInt32(); break;
			case 4: value.ProxyPlayerLocalID = reader.ReadInt32(); break;
			default: reader.SkipField(); break;
			}
		}
		if (value == null)
		{
			value = new StartingCorporationEvent();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	#endregion

	#region Parts of events

	/// <summary>
	/// Writes an AchievementEventParam: 1 category, 2 type.
	/// </summary>
	private static void Write(AchievementEventParam value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(AchievementEventParam))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(AchievementEventParam), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.AchievementCategory, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.AchievementType, writer);
	}

	/// <summary>
	/// Rebuilds an AchievementEventParam from the fields of its Write.
	/// </summary>
	private static AchievementEventParam Read(AchievementEventParam value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new AchievementEventParam();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
			case 1: value.AchievementCategory = reader.ReadInt32(); break;
			case 2: value.AchievementType = reader.ReadInt32(); break;
			default: reader.SkipField(); break;
			}
		}
		if (value == null)
		{
			value = new AchievementEventParam();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes a ResourceInformation: 1 resource type, 2 whether it is a production, 3 quantity.
	/// </summary>
	private static void Write(ResourceInformation value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(ResourceInformation))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ResourceInformation), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.ResourceType, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(value.IsProdResource, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.Quantity, writer);
	}

	/// <summary>
	/// Rebuilds a ResourceInformation from the fields of its Write.
	/// </summary>
	private static ResourceInformation Read(ResourceInformation value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new ResourceInformation();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
			case 1: value.ResourceType = reader.ReadInt32(); break;
			case 2: value.IsProdResource = reader.ReadBoolean(); break;
			case 3: value.Quantity = reader.ReadInt32(); break;
			default: reader.SkipField(); break;
			}
		}
		if (value == null)
		{
			value = new ResourceInformation();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes a TilePlacementInfo: 1 tile id, 2 tile location, 3 tile type.
	/// </summary>
	private static void Write(TilePlacementInfo value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(TilePlacementInfo))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(TilePlacementInfo), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.TileID, writer);
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.TileLocationName, writer);
		ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.TileType, writer);
	}

	/// <summary>
	/// Rebuilds a TilePlacementInfo from the fields of its Write.
	/// </summary>
	private static TilePlacementInfo Read(TilePlacementInfo value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new TilePlacementInfo();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
			case 1: value.TileID = reader.ReadInt32(); break;
			case 2: value.TileLocationName = reader.ReadInt32(); break;
			case 3: value.TileType = reader.ReadInt32(); break;
			default: reader.SkipField(); break;
			}
		}
		if (value == null)
		{
			value = new TilePlacementInfo();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	#endregion

	#region Game state and messages

	/// <summary>
	/// Writes a GameStateBase: 1 each event (a sub-item through Write(IEvent), so its kind is
	/// kept), 2 the next players, one header each.
	/// </summary>
	private static void Write(GameStateBase value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(GameStateBase))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(GameStateBase), value.GetType());
		}
		if (value.Events != null)
		{
			foreach (IEvent item in value.Events)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		WriteInt32List(2, value.NextPlayers, writer);
	}

	/// <summary>
	/// Rebuilds a GameStateBase from the fields of its Write; events and next players are
	/// appended to the lists already there.
	/// </summary>
	private static GameStateBase Read(GameStateBase value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new GameStateBase();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
			case 1:
				if (value.Events == null)
				{
					value.Events = new List<IEvent>();
				}
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					value.Events.Add(Read((IEvent)null, reader));
					ProtoReader.EndSubItem(token, reader);
				}
				while (reader.TryReadFieldHeader(1));
				break;
			case 2: value.NextPlayers = ReadInt32List(value.NextPlayers, reader); break;
			default: reader.SkipField(); break;
			}
		}
		if (value == null)
		{
			value = new GameStateBase();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes a message as the sub-item of its kind: 1 Message, 2 PlayerReadyMessage.
	/// </summary>
	private static void Write(IMessage value, ProtoWriter writer)
	{
		SubItemToken token;
		if (value is Message message)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(message, writer);
		}
		else if (value is PlayerReadyMessage playerReadyMessage)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			token = ProtoWriter.StartSubItem(null, writer);
			Write(playerReadyMessage, writer);
		}
		else
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(IMessage), value.GetType());
			return;
		}
		ProtoWriter.EndSubItem(token, writer);
	}

	/// <summary>
	/// Reads a message of the kind its sub-item names, as Read(IEvent) does for events.
	/// </summary>
	private static IMessage Read(IMessage value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1 && field != 2)
			{
				reader.SkipField();
				continue;
			}
			SubItemToken token = ProtoReader.StartSubItem(reader);
			value = field == 1 ? (IMessage)Read(value as Message, reader) : Read(value as PlayerReadyMessage, reader);
			ProtoReader.EndSubItem(token, reader);
		}
		if (value == null)
		{
			throw new ProtoException("SoldeLix: a message with no kind");
		}
		return value;
	}

	/// <summary>
	/// Writes a Message: 1 the game state, 2 the message type.
	/// </summary>
	private static void Write(Message value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(Message))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Message), value.GetType());
		}
		if (value.GameState != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(value.GameState, writer);
			Write(value.GameState, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteInt32((int)value.MessageType, writer);
	}

	/// <summary>
	/// Rebuilds a Message from the fields of its Write; the game state merges into the one there.
	/// </summary>
	private static Message Read(Message value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new Message();
				ProtoReader.NoteObject(value, reader);
			}
			switch (field)
			{
			case 1:
				SubItemToken token = ProtoReader.StartSubItem(reader);
				value.GameState = Read(value.GameState, reader);
				ProtoReader.EndSubItem(token, reader);
				break;
			case 2: value.MessageType = (MessageType)reader.ReadInt32(); break;
			default: reader.SkipField(); break;
			}
		}
		if (value == null)
		{
			value = new Message();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Writes a PlayerReadyMessage: 1 the ready player.
	/// </summary>
	private static void Write(PlayerReadyMessage value, ProtoWriter writer)
	{
		if (value.GetType() != typeof(PlayerReadyMessage))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(PlayerReadyMessage), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(value.PlayerLocalID, writer);
	}

	/// <summary>
	/// Rebuilds a PlayerReadyMessage from the field of its Write.
	/// </summary>
	private static PlayerReadyMessage Read(PlayerReadyMessage value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (value == null)
			{
				value = new PlayerReadyMessage();
				ProtoReader.NoteObject(value, reader);
			}
			if (field == 1)
			{
				value.PlayerLocalID = reader.ReadInt32();
			}
			else
			{
				reader.SkipField();
			}
		}
		if (value == null)
		{
			value = new PlayerReadyMessage();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	#endregion

	#region Seats

	/// <summary>
	/// Writes a seat as the sub-item of its kind: 1 DistantPlayerSeat, 2 LocalPlayerSeat,
	/// 3 RobotPlayerSeat. The seats hold no fields, so the sub-item is empty.
	/// </summary>
	private static void Write(IPlayerSeat value, ProtoWriter writer)
	{
		System.Type type = value.GetType();
		int field = type == typeof(DistantPlayerSeat) ? 1 : type == typeof(LocalPlayerSeat) ? 2 : type == typeof(RobotPlayerSeat) ? 3 : 0;
		if (field == 0)
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(IPlayerSeat), value.GetType());
		}
		ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
		ProtoWriter.EndSubItem(ProtoWriter.StartSubItem(null, writer), writer);
	}

	/// <summary>
	/// Reads a seat of the kind its sub-item names; a seat of that kind already given is kept.
	/// </summary>
	private static IPlayerSeat Read(IPlayerSeat value, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field < 1 || field > 3)
			{
				reader.SkipField();
				continue;
			}
			SubItemToken token = ProtoReader.StartSubItem(reader);
			switch (field)
			{
			case 1: value = Read(value as DistantPlayerSeat, reader); break;
			case 2: value = Read(value as LocalPlayerSeat, reader); break;
			case 3: value = Read(value as RobotPlayerSeat, reader); break;
			}
			ProtoReader.EndSubItem(token, reader);
		}
		if (value == null)
		{
			throw new ProtoException("SoldeLix: a seat with no kind");
		}
		return value;
	}

	#endregion

	#region Lists of ints

	/// <summary>
	/// Writes each int of aList under aField, one header each (unpacked); null writes nothing.
	/// </summary>
	private static void WriteInt32List(int aField, IEnumerable<int> aList, ProtoWriter writer)
	{
		if (aList == null)
		{
			return;
		}
		foreach (int item in aList)
		{
			ProtoWriter.WriteFieldHeader(aField, WireType.Variant, writer);
			ProtoWriter.WriteInt32(item, writer);
		}
	}

	/// <summary>
	/// Reads the ints of the field the reader stands on, packed or unpacked, into aList (a new
	/// list when it is null), and returns that collection.
	/// </summary>
	private static T ReadInt32List<T>(T aList, ProtoReader reader) where T : class, ICollection<int>, new()
	{
		aList = aList ?? new T();
		if (reader.WireType == WireType.String)
		{
			SubItemToken token = ProtoReader.StartSubItem(reader);
			while (ProtoReader.HasSubValue(WireType.Variant, reader))
			{
				aList.Add(reader.ReadInt32());
			}
			ProtoReader.EndSubItem(token, reader);
			return aList;
		}
		int field = reader.FieldNumber;
		do
		{
			aList.Add(reader.ReadInt32());
		}
		while (reader.TryReadFieldHeader(field));
		return aList;
	}

	#endregion
}
