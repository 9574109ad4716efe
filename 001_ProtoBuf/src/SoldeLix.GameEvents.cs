/*
 * Converts game event objects to and from the Protocol Buffers wire format through protobuf-net's
 * ProtoReader and ProtoWriter, with one static Read or Write overload per event type in this part
 * of SoldeLix. Each Read loops over field headers and creates its target object only when the
 * first field arrives and the caller passed null. It then overwrites a scalar or appends to a
 * list, so passing an existing instance merges new data into it. Nested messages are bracketed by
 * StartSubItem and EndSubItem and handed to the Read overload for their own type, including
 * recursive GameActionEvent lists. Each Write checks the exact runtime type, then emits fields in
 * ascending number order and skips values equal to their default marker. The field numbers a Write
 * emits must stay equal to those its matching Read tests, or values land in the wrong members.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class SoldeLix : TypeModel {
    /// <summary>
    /// Reads a GameActionEvent message until ReadFieldHeader returns 0, which marks the end of the
    /// current message or sub-item. When value is non-null its members are updated in place:
    /// scalars take the last value read, lists get items appended, and nested objects are merged
    /// through their own Read. Unknown field numbers are skipped, not rejected. The result is never
    /// null, because input with no fields at all still yields a fresh instance.
    /// </summary>
    private static global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent Read(global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent value, global::ProtoBuf.ProtoReader reader) {
    	int field;
    	// ReadFieldHeader returns the field number and records the wire type that the next Read
    	// call and the WireType checks rely on. Each branch must therefore consume exactly one
    	// value, or one run of repeated values, before the loop continues.
    	while ((field = reader.ReadFieldHeader()) > 0) {
    		// number holds each int32 value read, and in the repeated branches it holds the field
    		// number passed to TryReadFieldHeader.
    		int number;
    		if (field == 1) {
    			// The object is created on demand in every branch instead of once before the loop,
    			// so a caller-supplied value is never replaced. NoteObject registers the new
    			// instance with the reader before any member is filled in.
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.PlayerLocalID = number;
    			continue;
    		}
    		if (field == 2) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// Time is a 64-bit varint, so values beyond the int range, such as 3000000000,
    			// decode unchanged.
    			long time = reader.ReadInt64();
    			value.Time = time;
    			continue;
    		}
    		if (field == 3) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			// The action type is kept as the int the class holds, so a value not defined in
    			// EActionType is kept as-is rather than rejected.
    			value.ActionType = number;
    			continue;
    		}
    		if (field == 4) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// The current Achievement, possibly null, is passed as the target so nested fields
    			// merge into it. A second field 4 in the same stream therefore merges with the
    			// first instead of replacing it.
    			global::RentaBex.PlayReal.Plugin.Domain.GameState.AchievementEventParam existingAchievement = value.Achievement;
    			// StartSubItem reads the length prefix and limits the reader to that span, so the
    			// nested Read stops at its end. EndSubItem then returns the reader to the outer
    			// message.
    			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    			global::RentaBex.PlayReal.Plugin.Domain.GameState.AchievementEventParam achievement = Read(existingAchievement, reader);
    			global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    			// A null result leaves the existing Achievement untouched.
    			if (achievement != null) {
    				value.Achievement = achievement;
    			}
    			continue;
    		}
    		if (field == 5) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.TurnEndType = number;
    			continue;
    		}
    		if (field == 6) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// New numbers are appended to the existing Cards list. For example, reading a
    			// stream holding [3, 7] into an instance whose Cards is [1] yields [1, 3, 7]. A
    			// fresh list is made only when the property is null.
    			global::System.Collections.Generic.List<int> list = value.Cards;
    			global::System.Collections.Generic.List<int> original = list;
    			if (list == null) {
    				list = new global::System.Collections.Generic.List<int>();
    			}
    			// Both encodings of a repeated int32 are accepted. Unpacked, each element has its
    			// own field-6 header: after 3 is read, TryReadFieldHeader(6) consumes the next
    			// header only if it is also field 6 and then reads 7. It stops at the first other
    			// field and leaves that header for the outer loop. Packed data, wire type String,
    			// is one length-prefixed block of varints, read until HasSubValue finds the block
    			// exhausted.
    			if (reader.WireType != global::ProtoBuf.WireType.String) {
    				number = reader.FieldNumber;
    				do {
    					list.Add(reader.ReadInt32());
    				} while (reader.TryReadFieldHeader(number));
    			}
    			else {
    				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    				while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
    					list.Add(reader.ReadInt32());
    				}
    				global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    			}
    			// The setter runs only when a new list had to be created, because an existing list
    			// was already modified in place.
    			if (original != list) {
    				value.Cards = list;
    			}
    			continue;
    		}
    		if (field == 7) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// SubActionEvents holds nested GameActionEvents. Each field-7 occurrence is its
    			// own length-prefixed message, so this branch reads entries one sub-item at a time
    			// and gathers consecutive ones with TryReadFieldHeader(7).
    			global::System.Collections.Generic.List<global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> list = value.SubActionEvents;
    			global::System.Collections.Generic.List<global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> original = list;
    			if (list == null) {
    				list = new global::System.Collections.Generic.List<global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent>();
    			}
    			number = reader.FieldNumber;
    			do {
    				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    				// Each entry is read with a null target through the IEvent overload, so every
    				// occurrence becomes a new object. The explicit cast throws
    				// InvalidCastException if that overload returns a different event type. A null
    				// result passes through the cast and is added as a null entry.
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent item = (global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent)Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.IEvent)null, reader);
    				global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    				list.Add(item);
    			} while (reader.TryReadFieldHeader(number));
    			if (original != list) {
    				value.SubActionEvents = list;
    			}
    			continue;
    		}
    		if (field == 8) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// Same merge rule as Achievement: the existing TilePlacement is the target, and a
    			// null result leaves it unchanged.
    			global::RentaBex.PlayReal.Plugin.Domain.GameState.TilePlacementInfo existingPlacement = value.TilePlacement;
    			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    			global::RentaBex.PlayReal.Plugin.Domain.GameState.TilePlacementInfo placement = Read(existingPlacement, reader);
    			global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    			if (placement != null) {
    				value.TilePlacement = placement;
    			}
    			continue;
    		}
    		if (field == 9) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.StandardProjectType = number;
    			continue;
    		}
    		if (field == 10) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.ConversionType = number;
    			continue;
    		}
    		if (field == 11) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.Quantity = number;
    			continue;
    		}
    		if (field == 12) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.GlobalParameterType = number;
    			continue;
    		}
    		if (field == 13) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// Field 13 holds a single ResourceInformation that merges into ResourceInfo. Field
    			// 16 instead fills the ResourcesToSpend list with new objects.
    			global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation existingResource = value.ResourceInfo;
    			global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    			global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation resource = Read(existingResource, reader);
    			global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    			if (resource != null) {
    				value.ResourceInfo = resource;
    			}
    			continue;
    		}
    		if (field == 14) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.TagType = number;
    			continue;
    		}
    		if (field == 15) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// An empty string is still assigned; only a null result leaves GameActionID as it
    			// was.
    			string actionId = reader.ReadString();
    			if (actionId != null) {
    				value.GameActionID = actionId;
    			}
    			continue;
    		}
    		if (field == 16) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			global::System.Collections.Generic.List<global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation> list = value.ResourcesToSpend;
    			global::System.Collections.Generic.List<global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation> original = list;
    			if (list == null) {
    				list = new global::System.Collections.Generic.List<global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation>();
    			}
    			number = reader.FieldNumber;
    			do {
    				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    				// Each spend entry starts from a null target, so unlike field 13 nothing is
    				// merged, and every field-16 occurrence becomes a new list element.
    				global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation item = Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation)null, reader);
    				global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    				list.Add(item);
    			} while (reader.TryReadFieldHeader(number));
    			if (original != list) {
    				value.ResourcesToSpend = list;
    			}
    			continue;
    		}
    		// flag is declared once here and shared by the three boolean branches below, each of
    		// which reads its value with ReadBoolean.
    		bool flag;
    		if (field == 17) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			flag = reader.ReadBoolean();
    			value.ActionHasBeenHandled = flag;
    			continue;
    		}
    		if (field == 18) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.TargetPlayerLocalID = number;
    			continue;
    		}
    		if (field == 19) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			flag = reader.ReadBoolean();
    			value.KeepStolenResource = flag;
    			continue;
    		}
    		if (field == 20) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			flag = reader.ReadBoolean();
    			value.IsCardFree = flag;
    			continue;
    		}
    		if (field == 21) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// ChosenCards follows the same append and packed-or-unpacked rules as Cards, under
    			// field number 21.
    			global::System.Collections.Generic.List<int> list = value.ChosenCards;
    			global::System.Collections.Generic.List<int> original = list;
    			if (list == null) {
    				list = new global::System.Collections.Generic.List<int>();
    			}
    			if (reader.WireType != global::ProtoBuf.WireType.String) {
    				number = reader.FieldNumber;
    				do {
    					list.Add(reader.ReadInt32());
    				} while (reader.TryReadFieldHeader(number));
    			}
    			else {
    				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    				while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
    					list.Add(reader.ReadInt32());
    				}
    				global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    			}
    			if (original != list) {
    				value.ChosenCards = list;
    			}
    			continue;
    		}
    		if (field == 22) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.TemporaryDiscountType = number;
    			continue;
    		}
    		if (field == 23) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.TargetChildActionID = number;
    			continue;
    		}
    		if (field == 24) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// VictimsPlayerIDs uses the same int-list handling as Cards, so ids already in the
    			// list are kept and the new ones are added after them.
    			global::System.Collections.Generic.List<int> list = value.VictimsPlayerIDs;
    			global::System.Collections.Generic.List<int> original = list;
    			if (list == null) {
    				list = new global::System.Collections.Generic.List<int>();
    			}
    			if (reader.WireType != global::ProtoBuf.WireType.String) {
    				number = reader.FieldNumber;
    				do {
    					list.Add(reader.ReadInt32());
    				} while (reader.TryReadFieldHeader(number));
    			}
    			else {
    				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    				while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
    					list.Add(reader.ReadInt32());
    				}
    				global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    			}
    			if (original != list) {
    				value.VictimsPlayerIDs = list;
    			}
    			continue;
    		}
    		if (field == 25) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			// Triggered passive effects are full GameActionEvents, and they can carry their
    			// own SubActionEvents or PassiveEffectsTriggered. Reading therefore recurses as
    			// deep as the data nests.
    			global::System.Collections.Generic.List<global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> list = value.PassiveEffectsTriggered;
    			global::System.Collections.Generic.List<global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent> original = list;
    			if (list == null) {
    				list = new global::System.Collections.Generic.List<global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent>();
    			}
    			number = reader.FieldNumber;
    			do {
    				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent item = (global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent)Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.IEvent)null, reader);
    				global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    				list.Add(item);
    			} while (reader.TryReadFieldHeader(number));
    			if (original != list) {
    				value.PassiveEffectsTriggered = list;
    			}
    			continue;
    		}
    		if (field == 26) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			// ProxyPlayerLocalID is field 26 in this message, while PlayerChange and
    			// SelectResearchCardsEvent use other numbers for it, because field numbers are
    			// defined per message type.
    			value.ProxyPlayerLocalID = number;
    			continue;
    		}
    		// An unknown field still forces creation of the object, so a message holding only
    		// unrecognised fields returns an instance. SkipField then consumes the value according
    		// to the wire type from its header.
    		if (value == null) {
    			global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    			global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    			value = created;
    		}
    		reader.SkipField();
    	}
    	// Reached when the message had no fields at all, for example a zero-length sub-item. The
    	// caller still receives a default instance rather than null.
    	if (value == null) {
    		global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent();
    		global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    		value = created;
    	}
    	return value;
    }

    /// <summary>
    /// Writes a PlayerChange as fields 1 to 4 in ascending order and omits each field that holds
    /// its skip value, so an object with every skip value writes zero bytes. value must not be
    /// null, because GetType is called on it first.
    /// </summary>
    private static void Write(global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange value, global::ProtoBuf.ProtoWriter writer) {
    	// Only the exact PlayerChange type is accepted. An instance of a derived type makes
    	// ThrowUnexpectedSubtype throw, so subclasses cannot be written by this method.
    	if (value.GetType() != typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange)) {
    		global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange), value.GetType());
    	}
    	int playerLocalId = value.PlayerLocalID;
    	// Zero is not written, so when read back an omitted id leaves whatever the target instance
    	// already holds.
    	if (playerLocalId != 0) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt32(playerLocalId, writer);
    	}
    	long time = value.Time;
    	// A Time of 0 is skipped like the ids, so a zero timestamp is indistinguishable from an
    	// absent one after reading.
    	if (time != 0L) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt64(time, writer);
    	}
    	int proxyPlayerLocalId = value.ProxyPlayerLocalID;
    	if (proxyPlayerLocalId != 0) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt32(proxyPlayerLocalId, writer);
    	}
    	int lastPlayingPlayerLocalId = value.LastPlayingPlayerLocalID;
    	// -1 is the skip value here rather than 0, so an id of 0 is written: it encodes as header
    	// byte 0x20, which is (4 << 3) | 0, followed by 0x00. A negative id such as -2 takes a
    	// ten-byte sign-extended varint, as any negative int32 does.
    	if (lastPlayingPlayerLocalId != -1) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt32(lastPlayingPlayerLocalId, writer);
    	}
    }

    /// <summary>
    /// Reads the fields that the PlayerChange Write emits, using the same numbers 1 to 4. It
    /// follows the same lazy-creation, skip-unknown and never-null rules as the GameActionEvent
    /// reader. LastPlayingPlayerLocalID changes only when field 4 is present, so a -1 that was
    /// never sent comes back as the instance's existing value.
    /// </summary>
    private static global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange Read(global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange value, global::ProtoBuf.ProtoReader reader) {
    	int field;
    	while ((field = reader.ReadFieldHeader()) > 0) {
    		int number;
    		if (field == 1) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.PlayerLocalID = number;
    			continue;
    		}
    		if (field == 2) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			long time = reader.ReadInt64();
    			value.Time = time;
    			continue;
    		}
    		if (field == 3) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.ProxyPlayerLocalID = number;
    			continue;
    		}
    		if (field == 4) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.LastPlayingPlayerLocalID = number;
    			continue;
    		}
    		if (value == null) {
    			global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange();
    			global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    			value = created;
    		}
    		reader.SkipField();
    	}
    	if (value == null) {
    		global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange();
    		global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    		value = created;
    	}
    	return value;
    }

    /// <summary>
    /// Writes a SelectResearchCardsEvent with the exact-type check, then fields 1 to 4 in ascending
    /// order. value must not be null.
    /// </summary>
    private static void Write(global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent value, global::ProtoBuf.ProtoWriter writer) {
    	if (value.GetType() != typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent)) {
    		global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent), value.GetType());
    	}
    	int playerLocalId = value.PlayerLocalID;
    	if (playerLocalId != 0) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt32(playerLocalId, writer);
    	}
    	long time = value.Time;
    	if (time != 0L) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt64(time, writer);
    	}
    	// SelectedCards is written unpacked, with one field-3 header per element. A null list and
    	// an empty list both write nothing, so the two cannot be told apart after a round trip.
    	global::System.Collections.Generic.List<int> selectedCards = value.SelectedCards;
    	if (selectedCards != null) {
    		// For example, [4, 9] becomes 0x18 0x04 0x18 0x09, since the field-3 varint header is
    		// (3 << 3) | 0 = 24.
    		foreach (int card in selectedCards) {
    			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
    			global::ProtoBuf.ProtoWriter.WriteInt32(card, writer);
    		}
    	}
    	// ProxyPlayerLocalID is field 4 in this type, so the matching Read must test field 4 for
    	// it, not 26 as in GameActionEvent.
    	int proxyPlayerLocalId = value.ProxyPlayerLocalID;
    	if (proxyPlayerLocalId != 0) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt32(proxyPlayerLocalId, writer);
    	}
    }

    /// <summary>
    /// Mirrors the matching Write: fields 1 to 4, with SelectedCards accepted either unpacked, as
    /// Write emits it, or packed. Cards are appended to any existing SelectedCards list, so reading
    /// the same bytes twice into one instance doubles the entries.
    /// </summary>
    private static global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent Read(global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent value, global::ProtoBuf.ProtoReader reader) {
    	int field;
    	while ((field = reader.ReadFieldHeader()) > 0) {
    		int number;
    		if (field == 1) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.PlayerLocalID = number;
    			continue;
    		}
    		if (field == 2) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			long time = reader.ReadInt64();
    			value.Time = time;
    			continue;
    		}
    		if (field == 3) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			global::System.Collections.Generic.List<int> list = value.SelectedCards;
    			global::System.Collections.Generic.List<int> original = list;
    			if (list == null) {
    				list = new global::System.Collections.Generic.List<int>();
    			}
    			// Write emits this list unpacked, so data from the Write above always takes the
    			// first path. The packed path lets the reader accept either encoding of field 3.
    			if (reader.WireType != global::ProtoBuf.WireType.String) {
    				number = reader.FieldNumber;
    				do {
    					list.Add(reader.ReadInt32());
    				} while (reader.TryReadFieldHeader(number));
    			}
    			else {
    				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
    				while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader)) {
    					list.Add(reader.ReadInt32());
    				}
    				global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
    			}
    			if (original != list) {
    				value.SelectedCards = list;
    			}
    			continue;
    		}
    		if (field == 4) {
    			if (value == null) {
    				global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent();
    				global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    				value = created;
    			}
    			number = reader.ReadInt32();
    			value.ProxyPlayerLocalID = number;
    			continue;
    		}
    		// Unknown fields are skipped after the object is created, so newer fields added by a
    		// writer do not break this reader.
    		if (value == null) {
    			global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent();
    			global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    			value = created;
    		}
    		reader.SkipField();
    	}
    	// An empty message yields a new default SelectResearchCardsEvent instead of null.
    	if (value == null) {
    		global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent created = new global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent();
    		global::ProtoBuf.ProtoReader.NoteObject(created, reader);
    		value = created;
    	}
    	return value;
    }

    /// <summary>
    /// Writes a StartingCardEvent: fields 1 to 3 use the same layout as SelectResearchCardsEvent,
    /// then Corporation is field 4 and ProxyPlayerLocalID is field 5. value must not be null, and
    /// derived types are rejected by the exact-type check.
    /// </summary>
    private static void Write(global::RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCardEvent value, global::ProtoBuf.ProtoWriter writer) {
    	if (value.GetType() != typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCardEvent)) {
    		global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCardEvent), value.GetType());
    	}
    	int playerLocalId = value.PlayerLocalID;
    	if (playerLocalId != 0) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt32(playerLocalId, writer);
    	}
    	long time = value.Time;
    	if (time != 0L) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt64(time, writer);
    	}
    	global::System.Collections.Generic.List<int> selectedCards = value.SelectedCards;
    	if (selectedCards != null) {
    		// Each card gets its own field-3 header in list order, so the reader sees them as an
    		// unpacked repeated field.
    		foreach (int card in selectedCards) {
    			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
    			global::ProtoBuf.ProtoWriter.WriteInt32(card, writer);
    		}
    	}
    	int corporation = value.Corporation;
    	// The unset Corporation, -1, is omitted and reads back as the class's default.
    	if (corporation != -1) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
    		// A corporation of 5 takes two bytes, 0x20 0x05. A negative value other than -1 takes
    		// eleven: the header byte plus a ten-byte varint.
    		global::ProtoBuf.ProtoWriter.WriteInt32(corporation, writer);
    	}
    	int proxyPlayerLocalId = value.ProxyPlayerLocalID;
    	// Zero is omitted, so after reading, a proxy id of 0 leaves the target's existing value in
    	// place.
    	if (proxyPlayerLocalId != 0) {
    		global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
    		global::ProtoBuf.ProtoWriter.WriteInt32(proxyPlayerLocalId, writer);
    	}
    }

}
