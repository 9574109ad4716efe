public sealed partial class SoldeLix : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Dispatches protobuf-net's keyed deserialization. The base TypeModel identifies each type in
	/// this model by an integer key and calls this override with that key, the reader positioned at
	/// the data, and value as the instance to read into, which may be null. The key picks one Read
	/// overload, value is cast to that overload's parameter type, and whatever Read returns is
	/// handed back as object, boxed if it is a value type.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source)
	{
		// Each key from 0 to 245 appears exactly once and names exactly one type, so the number on
		// a case is the type's identity while reading. Moving a type to another case number makes
		// data read under its old key come back as whatever type now holds that number.
		switch (key)
		{
			// A non-null value that is not of the key's type makes the cast throw
			// InvalidCastException before any bytes are read. For a class type, a null value casts
			// to null and reaches Read unchanged, so Read decides how to start.
			case 0: return Read((global::RentaBex.PlayReal.Plugin.Domain.Players.DistantPlayerSeat)value, source);
			case 1: return Read((global::RentaBex.PlayReal.Plugin.Domain.Players.LocalPlayerSeat)value, source);
			case 2: return Read((global::RentaBex.PlayReal.Plugin.Domain.Players.RobotPlayerSeat)value, source);
			// This Message and com.zenmerix.async.Message at key 164 share a simple name. Only the
			// fully qualified name keeps their readers apart, so neither may be shortened to a
			// bare Message.
			case 3: return Read((global::RentaBex.PlayReal.Game.Domain.Message.Message)value, source);
			case 4: return Read((global::RentaBex.PlayReal.Game.Domain.Message.PlayerReadyMessage)value, source);
			// Keys 5 to 11 cover the event classes under Game.Domain.GameState.Events. The
			// Plugin-side IEvent and EventConstants sit much later, at 211 and 213, so types with
			// related names are not kept on neighbouring keys.
			case 5: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent)value, source);
			case 6: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent)value, source);
			case 7: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent)value, source);
			case 8: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange)value, source);
			case 9: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent)value, source);
			case 10: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCardEvent)value, source);
			case 11: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCorporationEvent)value, source);
			// From key 12 the cases move to the com.zenmerix namespaces. The root namespace runs
			// to key 34, game.push takes 35 to 52 and async takes 53 to 207. After that the
			// RentaBex Plugin types resume at 208.
			case 12: return Read((global::com.zenmerix.Player)value, source);
			case 13: return Read((global::com.zenmerix.GameData)value, source);
			case 14: return Read((global::com.zenmerix.PlayerPreferences)value, source);
			case 15: return Read((global::com.zenmerix.Table)value, source);
			case 16: return Read((global::com.zenmerix.Client)value, source);
			case 17: return Read((global::com.zenmerix.Buddy)value, source);
			case 18: return Read((global::com.zenmerix.BuddyList)value, source);
			case 19: return Read((global::com.zenmerix.Avatar)value, source);
			case 20: return Read((global::com.zenmerix.Rank)value, source);
			case 21: return Read((global::com.zenmerix.PlayerRankingUpdate)value, source);
			case 22: return Read((global::com.zenmerix.RankingUpdate)value, source);
			case 23: return Read((global::com.zenmerix.FinalScore)value, source);
			case 24: return Read((global::com.zenmerix.GameRankingInfo)value, source);
			case 25: return Read((global::com.zenmerix.GameOutcome)value, source);
			case 26: return Read((global::com.zenmerix.PlayerAchievement)value, source);
			case 27: return Read((global::com.zenmerix.Achievement)value, source);
			case 28: return Read((global::com.zenmerix.PlayerAchievementUpdate)value, source);
			case 29: return Read((global::com.zenmerix.AchievementUpdate)value, source);
			case 30: return Read((global::com.zenmerix.AccessRights)value, source);
			case 31: return Read((global::com.zenmerix.Invitation)value, source);
			case 32: return Read((global::com.zenmerix.RematchData)value, source);
			// The Read overload is picked at compile time from the cast's target type. The key
			// therefore decides which reader runs, not the runtime type of the object in value; a
			// cast to a base or interface type accepts any object deriving from or implementing
			// it.
			case 33: return Read((global::com.zenmerix.IGameDetails)value, source);
			case 34: return Read((global::com.zenmerix.IPlayer)value, source);
			case 35: return Read((global::com.zenmerix.game.push.Devices)value, source);
			case 36: return Read((global::com.zenmerix.game.push.Device)value, source);
			case 37: return Read((global::com.zenmerix.game.push.DeviceType)value, source);
			case 38: return Read((global::com.zenmerix.game.push.Notification)value, source);
			case 39: return Read((global::com.zenmerix.game.push.PushToDevice)value, source);
			case 40: return Read((global::com.zenmerix.game.push.Error)value, source);
			case 41: return Read((global::com.zenmerix.game.push.RegisterPushObject)value, source);
			case 42: return Read((global::com.zenmerix.game.push.PushObjectRegistration)value, source);
			case 43: return Read((global::com.zenmerix.game.push.UnregisterPushObject)value, source);
			case 44: return Read((global::com.zenmerix.game.push.PushObjectUnregistered)value, source);
			case 45: return Read((global::com.zenmerix.game.push.EnablePushNotification)value, source);
			case 46: return Read((global::com.zenmerix.game.push.PushRegistration)value, source);
			case 47: return Read((global::com.zenmerix.game.push.PushContext)value, source);
			case 48: return Read((global::com.zenmerix.game.push.SteamPushRegistration)value, source);
			case 49: return Read((global::com.zenmerix.game.push.SteamPushContext)value, source);
			case 50: return Read((global::com.zenmerix.game.push.TokenMessage)value, source);
			case 51: return Read((global::com.zenmerix.game.push.InvalidTokenMessage)value, source);
			case 52: return Read((global::com.zenmerix.game.push.TokenChangedMessage)value, source);
			case 53: return Read((global::com.zenmerix.async.Session)value, source);
			case 54: return Read((global::com.zenmerix.async.AutomatchGameData)value, source);
			case 55: return Read((global::com.zenmerix.async.StatusReport)value, source);
			case 56: return Read((global::com.zenmerix.async.NotificationData)value, source);
			case 57: return Read((global::com.zenmerix.async.AsyncBuddy)value, source);
			case 58: return Read((global::com.zenmerix.async.AsyncBuddyList)value, source);
			case 59: return Read((global::com.zenmerix.async.AsyncIgnore)value, source);
			case 60: return Read((global::com.zenmerix.async.AsyncIgnoreList)value, source);
			case 61: return Read((global::com.zenmerix.async.KarmaUpdate)value, source);
			case 62: return Read((global::com.zenmerix.async.Packet)value, source);
			case 63: return Read((global::com.zenmerix.async.AsyncAuthRequest)value, source);
			case 64: return Read((global::com.zenmerix.async.AsyncUnlinkDeviceRequest)value, source);
			case 65: return Read((global::com.zenmerix.async.AsyncDeviceUnlinkedRequest)value, source);
			case 66: return Read((global::com.zenmerix.async.AsyncConnectedRequest)value, source);
			case 67: return Read((global::com.zenmerix.async.AsyncConnectionErrorRequest)value, source);
			case 68: return Read((global::com.zenmerix.async.AsyncDisconnectRequest)value, source);
			case 69: return Read((global::com.zenmerix.async.EngageGameRequest)value, source);
			case 70: return Read((global::com.zenmerix.async.GameEngagedRequest)value, source);
			case 71: return Read((global::com.zenmerix.async.DisengageGameRequest)value, source);
			case 72: return Read((global::com.zenmerix.async.GameDisengagedRequest)value, source);
			case 73: return Read((global::com.zenmerix.async.GameCreatedRequest)value, source);
			case 74: return Read((global::com.zenmerix.async.EngageGameWithFriendsRequest)value, source);
			case 75: return Read((global::com.zenmerix.async.PlayerJoinedRequest)value, source);
			case 76: return Read((global::com.zenmerix.async.AskServerStatisticsRequest)value, source);
			case 77: return Read((global::com.zenmerix.async.ServerStatisticsRequest)value, source);
			case 78: return Read((global::com.zenmerix.async.EstimateGameEngagementDurationRequest)value, source);
			case 79: return Read((global::com.zenmerix.async.GameEngagementDurationEstimationRequest)value, source);
			case 80: return Read((global::com.zenmerix.async.ActionRequiredRequest)value, source);
			case 81: return Read((global::com.zenmerix.async.CommitActionRequest)value, source);
			case 82: return Read((global::com.zenmerix.async.ActionCommitedRequest)value, source);
			case 83: return Read((global::com.zenmerix.async.MulticastDataRequest)value, source);
			case 84: return Read((global::com.zenmerix.async.ClientDataRequest)value, source);
			case 85: return Read((global::com.zenmerix.async.MulticastChatRequest)value, source);
			case 86: return Read((global::com.zenmerix.async.ClientChatRequest)value, source);
			case 87: return Read((global::com.zenmerix.async.ClientChatBlockedRequest)value, source);
			case 88: return Read((global::com.zenmerix.async.GetChatHistoryRequest)value, source);
			case 89: return Read((global::com.zenmerix.async.ChatHistoryEntry)value, source);
			case 90: return Read((global::com.zenmerix.async.ClientChatHistoryRequest)value, source);
			case 91: return Read((global::com.zenmerix.async.PlayerTimeoutRequest)value, source);
			case 92: return Read((global::com.zenmerix.async.ErrorRequest)value, source);
			case 93: return Read((global::com.zenmerix.async.PlayerPresenceUpdateRequest)value, source);
			case 94: return Read((global::com.zenmerix.async.GameOverRequest)value, source);
			case 95: return Read((global::com.zenmerix.async.GameOutcomeRequest)value, source);
			case 96: return Read((global::com.zenmerix.async.GameOutcomeConfirmationRequest)value, source);
			case 97: return Read((global::com.zenmerix.async.GameAbortRequest)value, source);
			case 98: return Read((global::com.zenmerix.async.GameAbortedRequest)value, source);
			case 99: return Read((global::com.zenmerix.async.GameAbortedConfirmationRequest)value, source);
			case 100: return Read((global::com.zenmerix.async.GameForfeitRequest)value, source);
			case 101: return Read((global::com.zenmerix.async.GameForfeitedRequest)value, source);
			case 102: return Read((global::com.zenmerix.async.WaitingMessagesRequest)value, source);
			case 103: return Read((global::com.zenmerix.async.WhatsNewPussycatRequest)value, source);
			case 104: return Read((global::com.zenmerix.async.GameStatusReportRequest)value, source);
			case 105: return Read((global::com.zenmerix.async.AsyncBuddyListRequest)value, source);
			case 106: return Read((global::com.zenmerix.async.AsyncBuddyListContentRequest)value, source);
			case 107: return Read((global::com.zenmerix.async.AsyncBuddyPresencePartialUpdateRequest)value, source);
			case 108: return Read((global::com.zenmerix.async.AsyncBuddyManagementRequest)value, source);
			case 109: return Read((global::com.zenmerix.async.AsyncBuddyAddedRequest)value, source);
			case 110: return Read((global::com.zenmerix.async.AsyncBuddyRemovedRequest)value, source);
			case 111: return Read((global::com.zenmerix.async.SubscribePresenceServiceRequest)value, source);
			case 112: return Read((global::com.zenmerix.async.UnsubscribePresenceServiceRequest)value, source);
			case 113: return Read((global::com.zenmerix.async.RegisterPresenceRequest)value, source);
			case 114: return Read((global::com.zenmerix.async.UnregisterPresenceRequest)value, source);
			case 115: return Read((global::com.zenmerix.async.SwitchedToGameRequest)value, source);
			case 116: return Read((global::com.zenmerix.async.EnterLobbyRequest)value, source);
			case 117: return Read((global::com.zenmerix.async.LobbyEnteredRequest)value, source);
			case 118: return Read((global::com.zenmerix.async.ExitLobbyRequest)value, source);
			case 119: return Read((global::com.zenmerix.async.LobbyExitedRequest)value, source);
			case 120: return Read((global::com.zenmerix.async.LobbyPlayerListRequest)value, source);
			case 121: return Read((global::com.zenmerix.async.AskPlayerInfoRequest)value, source);
			case 122: return Read((global::com.zenmerix.async.LobbyPlayerInfoRequest)value, source);
			case 123: return Read((global::com.zenmerix.async.LobbyCreateGameRequest)value, source);
			case 124: return Read((global::com.zenmerix.async.LobbyGameCreatedRequest)value, source);
			case 125: return Read((global::com.zenmerix.async.LobbyGameListRequest)value, source);
			case 126: return Read((global::com.zenmerix.async.GameList)value, source);
			case 127: return Read((global::com.zenmerix.async.LobbyJoinGameRequest)value, source);
			case 128: return Read((global::com.zenmerix.async.LobbyNewPlayerRequest)value, source);
			case 129: return Read((global::com.zenmerix.async.LobbyJoinDeniedRequest)value, source);
			case 130: return Read((global::com.zenmerix.async.LobbyLeaveGameRequest)value, source);
			case 131: return Read((global::com.zenmerix.async.LobbyPlayerLeftGameRequest)value, source);
			case 132: return Read((global::com.zenmerix.async.PlayerReplacedRequest)value, source);
			case 133: return Read((global::com.zenmerix.async.LeaveSyncGameRequest)value, source);
			case 134: return Read((global::com.zenmerix.async.ResumeSyncGameRequest)value, source);
			case 135: return Read((global::com.zenmerix.async.AnswerInvitationRequest)value, source);
			case 136: return Read((global::com.zenmerix.async.InvitationAnsweredRequest)value, source);
			case 137: return Read((global::com.zenmerix.async.PauseClockRequest)value, source);
			case 138: return Read((global::com.zenmerix.async.ClockPausedRequest)value, source);
			case 139: return Read((global::com.zenmerix.async.ResumeClockRequest)value, source);
			case 140: return Read((global::com.zenmerix.async.ClockResumedRequest)value, source);
			case 141: return Read((global::com.zenmerix.async.GetClocksRequest)value, source);
			case 142: return Read((global::com.zenmerix.async.ClocksStatusRequest)value, source);
			case 143: return Read((global::com.zenmerix.async.AsyncIgnoreListRequest)value, source);
			case 144: return Read((global::com.zenmerix.async.AsyncIgnoreListContentRequest)value, source);
			case 145: return Read((global::com.zenmerix.async.AsyncIgnoreManagementRequest)value, source);
			case 146: return Read((global::com.zenmerix.async.AsyncIgnoreAddedRequest)value, source);
			case 147: return Read((global::com.zenmerix.async.AsyncIgnoreRemovedRequest)value, source);
			case 148: return Read((global::com.zenmerix.async.UserDataUpdateRequiredRequest)value, source);
			case 149: return Read((global::com.zenmerix.async.UpdateUserDataRequest)value, source);
			case 150: return Read((global::com.zenmerix.async.UserDataUpdatedRequest)value, source);
			case 151: return Read((global::com.zenmerix.async.SubscribeToObservableGameListRequest)value, source);
			case 152: return Read((global::com.zenmerix.async.SubscribedToObservableGameListRequest)value, source);
			case 153: return Read((global::com.zenmerix.async.ObservableGameListRequest)value, source);
			case 154: return Read((global::com.zenmerix.async.StartObserveGameRequest)value, source);
			case 155: return Read((global::com.zenmerix.async.StopObserveGameRequest)value, source);
			case 156: return Read((global::com.zenmerix.async.GameObservedRequest)value, source);
			case 157: return Read((global::com.zenmerix.async.GameNotification)value, source);
			case 158: return Read((global::com.zenmerix.async.SmallPlayer)value, source);
			case 159: return Read((global::com.zenmerix.async.GameDetails)value, source);
			case 160: return Read((global::com.zenmerix.async.GameConfiguration)value, source);
			case 161: return Read((global::com.zenmerix.async.GameClock)value, source);
			case 162: return Read((global::com.zenmerix.async.InvitationDetails)value, source);
			case 163: return Read((global::com.zenmerix.async.PlayerPregameData)value, source);
			case 164: return Read((global::com.zenmerix.async.Message)value, source);
			case 165: return Read((global::com.zenmerix.async.TableRequest)value, source);
			case 166: return Read((global::com.zenmerix.async.ChatRequest)value, source);
			case 167: return Read((global::com.zenmerix.async.AuthRequest)value, source);
			case 168: return Read((global::com.zenmerix.async.DisconnectRequest)value, source);
			case 169: return Read((global::com.zenmerix.async.TableListRequest)value, source);
			case 170: return Read((global::com.zenmerix.async.LurkRequest)value, source);
			case 171: return Read((global::com.zenmerix.async.PlayerInfoRequest)value, source);
			case 172: return Read((global::com.zenmerix.async.FindInfoRequest)value, source);
			case 173: return Read((global::com.zenmerix.async.StartGameRequest)value, source);
			case 174: return Read((global::com.zenmerix.async.CompressedTableList)value, source);
			case 175: return Read((global::com.zenmerix.async.CompressedTableListRequest)value, source);
			case 176: return Read((global::com.zenmerix.async.BuddyListRequest)value, source);
			case 177: return Read((global::com.zenmerix.async.YourTurnRequest)value, source);
			case 178: return Read((global::com.zenmerix.async.OKRequest)value, source);
			case 179: return Read((global::com.zenmerix.async.EndMatchRequest)value, source);
			case 180: return Read((global::com.zenmerix.async.NewPlayerRequest)value, source);
			case 181: return Read((global::com.zenmerix.async.LeaveGameRequest)value, source);
			case 182: return Read((global::com.zenmerix.async.ChangeVisibilityRequest)value, source);
			case 183: return Read((global::com.zenmerix.async.InitiateInvitationRequest)value, source);
			case 184: return Read((global::com.zenmerix.async.InvitationRequest)value, source);
			case 185: return Read((global::com.zenmerix.async.InvitationCancelledRequest)value, source);
			case 186: return Read((global::com.zenmerix.async.InvitationDeniedRequest)value, source);
			case 187: return Read((global::com.zenmerix.async.InvitationAcceptedRequest)value, source);
			case 188: return Read((global::com.zenmerix.async.RematchAcceptRequest)value, source);
			case 189: return Read((global::com.zenmerix.async.RematchAcceptedRequest)value, source);
			case 190: return Read((global::com.zenmerix.async.RematchInvitationRequest)value, source);
			case 191: return Read((global::com.zenmerix.async.UserAgentRequest)value, source);
			case 192: return Read((global::com.zenmerix.async.LobbyContentRequest)value, source);
			case 193: return Read((global::com.zenmerix.async.HotswapTableRequest)value, source);
			case 194: return Read((global::com.zenmerix.async.KickRequest)value, source);
			case 195: return Read((global::com.zenmerix.async.RefreshRightsRequest)value, source);
			case 196: return Read((global::com.zenmerix.async.PlayerInfoChangedRequest)value, source);
			case 197: return Read((global::com.zenmerix.async.PingRequest)value, source);
			// Key 198 does not cast inline but calls _198, which checks value for null before
			// casting. Keys 199, 212 and 217 do the same through their helpers below.
			case 198: return _198(value, source);
			case 199: return _199(value, source);
			case 200: return Read((global::com.zenmerix.async.PlayerSession)value, source);
			case 201: return Read((global::com.zenmerix.async.PartnerToken)value, source);
			case 202: return Read((global::com.zenmerix.async.Credentials)value, source);
			case 203: return Read((global::com.zenmerix.async.Address)value, source);
			case 204: return Read((global::com.zenmerix.async.EmbeddedPayload)value, source);
			case 205: return Read((global::com.zenmerix.async.ContactList)value, source);
			case 206: return Read((global::com.zenmerix.async.ContactLists)value, source);
			case 207: return Read((global::com.zenmerix.async.SteamPlayer)value, source);
			// Keys 208 to 211 read IPlayerSeat, IMessage, GameStateBase and IEvent from
			// Plugin.Domain. Because the cast's static type picks the overload, data read under
			// 208 goes through the IPlayerSeat reader even if value holds a LocalPlayerSeat, which
			// has its own key 1.
			case 208: return Read((global::RentaBex.PlayReal.Plugin.Domain.Players.IPlayerSeat)value, source);
			case 209: return Read((global::RentaBex.PlayReal.Plugin.Domain.Message.IMessage)value, source);
			case 210: return Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase)value, source);
			case 211: return Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.IEvent)value, source);
			// Key 212 reads MessageType from Game.Domain.Message, the namespace of the Message
			// type at key 3. It is handled by the helper _212 rather than an inline cast.
			case 212: return _212(value, source);
			case 213: return Read((global::RentaBex.PlayReal.Game.Domain.GameState.Events.EventConstants)value, source);
			case 214: return Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.AchievementEventParam)value, source);
			case 215: return Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation)value, source);
			case 216: return Read((global::RentaBex.PlayReal.Plugin.Domain.GameState.TilePlacementInfo)value, source);
			case 217: return _217(value, source);
			case 218: return _218(value, source);
			case 219: return _219(value, source);
			case 220: return _220(value, source);
			// Right is nested inside AccessRights yet has its own key 221, apart from AccessRights
			// itself at 30. A nested type is a separate entry here, not something read through its
			// outer type's key.
			case 221: return Read((global::com.zenmerix.AccessRights.Right)value, source);
			case 222: return _222(value, source);
			// AutomatchGameData's nested OnlineFeature, Requirement and Property take keys 223 to
			// 225, while its nested Value sits alone at 243. Anyone looking for a nested type
			// cannot rely on it being next to its siblings or its outer type at 54.
			case 223: return Read((global::com.zenmerix.async.AutomatchGameData.OnlineFeature)value, source);
			case 224: return Read((global::com.zenmerix.async.AutomatchGameData.Requirement)value, source);
			case 225: return Read((global::com.zenmerix.async.AutomatchGameData.Property)value, source);
			case 226: return Read((global::com.zenmerix.async.StatusReport.PlayerClock)value, source);
			case 227: return Read((global::com.zenmerix.async.AsyncAuthRequest.UserAgent)value, source);
			case 228: return _228(value, source);
			case 229: return _229(value, source);
			// GameMessages is nested in WaitingMessagesRequest, whose own key is 102. Reading
			// under 230 uses only the GameMessages reader, even when the data sits inside a
			// WaitingMessagesRequest.
			case 230: return Read((global::com.zenmerix.async.WaitingMessagesRequest.GameMessages)value, source);
			case 231: return _231(value, source);
			case 232: return _232(value, source);
			case 233: return _233(value, source);
			case 234: return _234(value, source);
			case 235: return _235(value, source);
			case 236: return _236(value, source);
			case 237: return _237(value, source);
			// Confirmation belongs to InvitationDetails at key 162, but it is read on its own here
			// under 238.
			case 238: return Read((global::com.zenmerix.async.InvitationDetails.Confirmation)value, source);
			case 239: return _239(value, source);
			// GameDetail is nested in TableRequest at key 165. It gets key 240, between
			// helper-routed keys, so numbering here gives no sign of nesting.
			case 240: return Read((global::com.zenmerix.async.TableRequest.GameDetail)value, source);
			case 241: return _241(value, source);
			case 242: return _242(value, source);
			case 243: return Read((global::com.zenmerix.async.AutomatchGameData.Value)value, source);
			case 244: return _244(value, source);
			case 245: return _245(value, source);
			// Any key outside 0 to 245, negative values included, is refused as protobuf-net's
			// own model refuses a key it does not hold.
			default: throw new global::System.ArgumentOutOfRangeException("key");
		}
	}
	/// <summary>
	/// _198 reads a GameStatus for key 198. Unboxing a null object to a value type throws
	/// NullReferenceException, so a null value takes the else branch and Read gets
	/// default(GameStatus) instead. A non-null value must hold a GameStatus or the cast throws
	/// InvalidCastException. Read's result goes back to Deserialize as object.
	/// </summary>
	internal static object _198(object value, ProtoBuf.ProtoReader source)
	{
		if (value != null)
		{
			// This cast only runs once value is known to be non-null, so it cannot hit the null
			// unboxing case.
			return Read(((global::com.zenmerix.async.GameStatus)value), source);
		}

		else
		{
			// default(GameStatus) is the type's zero value, or null if it is a class. Read
			// therefore starts from that value rather than from an instance supplied by the
			// caller.
			return Read(default(global::com.zenmerix.async.GameStatus), source);
		}
	}
	/// <summary>
	/// _199 applies the same null check to ErrorCode under key 199. Traced: Deserialize(199, null,
	/// source) lands here, value is null, so the else branch calls Read(default(ErrorCode),
	/// source). Deserialize(199, someBoxedCode, source) instead casts the value back to ErrorCode
	/// and reads from it.
	/// </summary>
	internal static object _199(object value, ProtoBuf.ProtoReader source)
	{
		if (value != null)
		{
			return Read(((global::com.zenmerix.async.ErrorCode)value), source);
		}

		else
		{
			return Read(default(global::com.zenmerix.async.ErrorCode), source);
		}
	}
	/// <summary>
	/// _212 applies the null guard to MessageType for key 212. It is internal and static, so it
	/// needs no SoldeLix instance, and other code in the assembly can call it directly without
	/// going through the key switch in Deserialize.
	/// </summary>
	internal static object _212(object value, ProtoBuf.ProtoReader source)
	{
		if (value != null)
		{
			return Read(((global::RentaBex.PlayReal.Game.Domain.Message.MessageType)value), source);
		}

		else
		{
			return Read(default(global::RentaBex.PlayReal.Game.Domain.Message.MessageType), source);
		}
	}
	/// <summary>
	/// _217 does the same for GameRankingInfo.RankingUpdateCondition, nested in GameRankingInfo at
	/// key 24 but given its own key 217. A boxed value of any other type makes the cast on the
	/// non-null branch throw InvalidCastException before the reader is touched.
	/// </summary>
	internal static object _217(object value, ProtoBuf.ProtoReader source)
	{
		if (value != null)
		{
			return Read(((global::com.zenmerix.GameRankingInfo.RankingUpdateCondition)value), source);
		}

		else
		{
			return Read(default(global::com.zenmerix.GameRankingInfo.RankingUpdateCondition), source);
		}
	}
}
