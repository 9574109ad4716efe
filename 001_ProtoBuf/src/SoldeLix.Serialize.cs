/*
 * Writes one object through a protobuf-net ProtoWriter by turning an integer type key into a call
 * to the Write overload for that exact type. The base TypeModel resolves a value's type to a key
 * and then calls this Serialize override with that key, the boxed value and the writer. That makes
 * this switch the single dispatch point between the untyped base API and the strongly typed
 * writers. Keys 0 to 245 each name one type, grouped roughly by namespace, with nested types
 * numbered after all outer ones. The only state involved is the writer passed in; this code stores
 * nothing in the model.
 */
using System;
using ProtoBuf.Meta;

	public sealed partial class SoldeLix : ProtoBuf.Meta.TypeModel {
		/// <summary>
		/// Serialize does no work of its own beyond picking an overload: the key decides the cast,
		/// and the cast decides which Write method runs, so the value's runtime type is never
		/// inspected here. Overload resolution happens at compile time on the static type, so every
		/// case must cast value from object before calling Write; without the cast the call could
		/// not reach the typed overloads. Everything produced goes to dest, in whatever order the
		/// chosen Write emits it.
		/// </summary>
		protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) {
			// The switch has no default branch: a key outside 0 to 245, including any negative
			// key, matches no case, and the method returns without writing or throwing. Case order
			// in the source does not affect dispatch; what matters is that each key stays paired
			// with the same type the model used to produce that key.
			switch(key) {
				// A value that is not of the cast's type makes the cast throw InvalidCastException
				// before Write is reached, so nothing is written for that call. For a reference
				// type, a null value passes the cast and reaches Write as null, while unboxing
				// null to a value type throws NullReferenceException. Example: key 0 with a
				// LocalPlayerSeat instance fails here unless that instance is also a
				// DistantPlayerSeat.
				case 0: Write((RentaBex.PlayReal.Plugin.Domain.Players.DistantPlayerSeat)value, dest);break;
				case 1: Write((RentaBex.PlayReal.Plugin.Domain.Players.LocalPlayerSeat)value, dest);break;
				case 2: Write((RentaBex.PlayReal.Plugin.Domain.Players.RobotPlayerSeat)value, dest);break;
				// Two unrelated types are named Message: this one and com.zenmerix.async.Message at
				// key 164. Every case spells out the full namespace so such pairs stay distinct.
				// Shortening the names with using directives would make these pairs ambiguous.
				case 3: Write((RentaBex.PlayReal.Game.Domain.Message.Message)value, dest);break;
				case 4: Write((RentaBex.PlayReal.Game.Domain.Message.PlayerReadyMessage)value, dest);break;
				// Keys 5 to 11 are the types from the GameState.Events namespace. Key 8,
				// PlayerChange, is the only one in this run whose name does not end in Event, but
				// it is dispatched in exactly the same way.
				case 5: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent)value, dest);break;
				case 6: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent)value, dest);break;
				case 7: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent)value, dest);break;
				case 8: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange)value, dest);break;
				case 9: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent)value, dest);break;
				case 10: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCardEvent)value, dest);break;
				case 11: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCorporationEvent)value, dest);break;
				// Keys 12 to 34 are the com.zenmerix account, buddy, ranking, achievement, rights
				// and invitation types. The game's own seats, messages and events take 0 to 11.
				case 12: Write((com.zenmerix.Player)value, dest);break;
				case 13: Write((com.zenmerix.GameData)value, dest);break;
				case 14: Write((com.zenmerix.PlayerPreferences)value, dest);break;
				case 15: Write((com.zenmerix.Table)value, dest);break;
				case 16: Write((com.zenmerix.Client)value, dest);break;
				case 17: Write((com.zenmerix.Buddy)value, dest);break;
				case 18: Write((com.zenmerix.BuddyList)value, dest);break;
				case 19: Write((com.zenmerix.Avatar)value, dest);break;
				case 20: Write((com.zenmerix.Rank)value, dest);break;
				case 21: Write((com.zenmerix.PlayerRankingUpdate)value, dest);break;
				case 22: Write((com.zenmerix.RankingUpdate)value, dest);break;
				case 23: Write((com.zenmerix.FinalScore)value, dest);break;
				case 24: Write((com.zenmerix.GameRankingInfo)value, dest);break;
				case 25: Write((com.zenmerix.GameOutcome)value, dest);break;
				case 26: Write((com.zenmerix.PlayerAchievement)value, dest);break;
				case 27: Write((com.zenmerix.Achievement)value, dest);break;
				case 28: Write((com.zenmerix.PlayerAchievementUpdate)value, dest);break;
				case 29: Write((com.zenmerix.AchievementUpdate)value, dest);break;
				case 30: Write((com.zenmerix.AccessRights)value, dest);break;
				case 31: Write((com.zenmerix.Invitation)value, dest);break;
				case 32: Write((com.zenmerix.RematchData)value, dest);break;
				// Keys 33 and 34 cast to IGameDetails and IPlayer, while key 159 casts to
				// com.zenmerix.async.GameDetails. Differing namespaces and names keep these as
				// separate cases, each calling its own Write overload.
				case 33: Write((com.zenmerix.IGameDetails)value, dest);break;
				case 34: Write((com.zenmerix.IPlayer)value, dest);break;
				// Keys 35 to 52 cover the com.zenmerix.game.push namespace. Its Devices type at
				// key 35 has a nested Type handled at key 222, far below, because nested types are
				// numbered after every outer type.
				case 35: Write((com.zenmerix.game.push.Devices)value, dest);break;
				case 36: Write((com.zenmerix.game.push.Device)value, dest);break;
				case 37: Write((com.zenmerix.game.push.DeviceType)value, dest);break;
				case 38: Write((com.zenmerix.game.push.Notification)value, dest);break;
				case 39: Write((com.zenmerix.game.push.PushToDevice)value, dest);break;
				case 40: Write((com.zenmerix.game.push.Error)value, dest);break;
				case 41: Write((com.zenmerix.game.push.RegisterPushObject)value, dest);break;
				case 42: Write((com.zenmerix.game.push.PushObjectRegistration)value, dest);break;
				case 43: Write((com.zenmerix.game.push.UnregisterPushObject)value, dest);break;
				case 44: Write((com.zenmerix.game.push.PushObjectUnregistered)value, dest);break;
				case 45: Write((com.zenmerix.game.push.EnablePushNotification)value, dest);break;
				case 46: Write((com.zenmerix.game.push.PushRegistration)value, dest);break;
				case 47: Write((com.zenmerix.game.push.PushContext)value, dest);break;
				case 48: Write((com.zenmerix.game.push.SteamPushRegistration)value, dest);break;
				case 49: Write((com.zenmerix.game.push.SteamPushContext)value, dest);break;
				case 50: Write((com.zenmerix.game.push.TokenMessage)value, dest);break;
				case 51: Write((com.zenmerix.game.push.InvalidTokenMessage)value, dest);break;
				case 52: Write((com.zenmerix.game.push.TokenChangedMessage)value, dest);break;
				// Keys 53 to 207 are the com.zenmerix.async namespace, the largest block, and run
				// without gaps. Several of its types reappear as outer types of nested cases from
				// 223 onward, for example AutomatchGameData at 54 with its Requirement at 224.
				case 53: Write((com.zenmerix.async.Session)value, dest);break;
				case 54: Write((com.zenmerix.async.AutomatchGameData)value, dest);break;
				case 55: Write((com.zenmerix.async.StatusReport)value, dest);break;
				case 56: Write((com.zenmerix.async.NotificationData)value, dest);break;
				case 57: Write((com.zenmerix.async.AsyncBuddy)value, dest);break;
				case 58: Write((com.zenmerix.async.AsyncBuddyList)value, dest);break;
				case 59: Write((com.zenmerix.async.AsyncIgnore)value, dest);break;
				case 60: Write((com.zenmerix.async.AsyncIgnoreList)value, dest);break;
				case 61: Write((com.zenmerix.async.KarmaUpdate)value, dest);break;
				case 62: Write((com.zenmerix.async.Packet)value, dest);break;
				case 63: Write((com.zenmerix.async.AsyncAuthRequest)value, dest);break;
				case 64: Write((com.zenmerix.async.AsyncUnlinkDeviceRequest)value, dest);break;
				case 65: Write((com.zenmerix.async.AsyncDeviceUnlinkedRequest)value, dest);break;
				case 66: Write((com.zenmerix.async.AsyncConnectedRequest)value, dest);break;
				case 67: Write((com.zenmerix.async.AsyncConnectionErrorRequest)value, dest);break;
				case 68: Write((com.zenmerix.async.AsyncDisconnectRequest)value, dest);break;
				case 69: Write((com.zenmerix.async.EngageGameRequest)value, dest);break;
				case 70: Write((com.zenmerix.async.GameEngagedRequest)value, dest);break;
				case 71: Write((com.zenmerix.async.DisengageGameRequest)value, dest);break;
				case 72: Write((com.zenmerix.async.GameDisengagedRequest)value, dest);break;
				case 73: Write((com.zenmerix.async.GameCreatedRequest)value, dest);break;
				case 74: Write((com.zenmerix.async.EngageGameWithFriendsRequest)value, dest);break;
				case 75: Write((com.zenmerix.async.PlayerJoinedRequest)value, dest);break;
				case 76: Write((com.zenmerix.async.AskServerStatisticsRequest)value, dest);break;
				case 77: Write((com.zenmerix.async.ServerStatisticsRequest)value, dest);break;
				case 78: Write((com.zenmerix.async.EstimateGameEngagementDurationRequest)value, dest);break;
				case 79: Write((com.zenmerix.async.GameEngagementDurationEstimationRequest)value, dest);break;
				case 80: Write((com.zenmerix.async.ActionRequiredRequest)value, dest);break;
				case 81: Write((com.zenmerix.async.CommitActionRequest)value, dest);break;
				case 82: Write((com.zenmerix.async.ActionCommitedRequest)value, dest);break;
				case 83: Write((com.zenmerix.async.MulticastDataRequest)value, dest);break;
				case 84: Write((com.zenmerix.async.ClientDataRequest)value, dest);break;
				case 85: Write((com.zenmerix.async.MulticastChatRequest)value, dest);break;
				case 86: Write((com.zenmerix.async.ClientChatRequest)value, dest);break;
				// Because a C# switch on an int selects by case constant, moving a whole line
				// within this block changes nothing. Changing the number on a line does change
				// behaviour, because a value sent with that key would then be cast to whatever
				// type the new number names.
				case 87: Write((com.zenmerix.async.ClientChatBlockedRequest)value, dest);break;
				case 88: Write((com.zenmerix.async.GetChatHistoryRequest)value, dest);break;
				case 89: Write((com.zenmerix.async.ChatHistoryEntry)value, dest);break;
				case 90: Write((com.zenmerix.async.ClientChatHistoryRequest)value, dest);break;
				case 91: Write((com.zenmerix.async.PlayerTimeoutRequest)value, dest);break;
				case 92: Write((com.zenmerix.async.ErrorRequest)value, dest);break;
				case 93: Write((com.zenmerix.async.PlayerPresenceUpdateRequest)value, dest);break;
				case 94: Write((com.zenmerix.async.GameOverRequest)value, dest);break;
				case 95: Write((com.zenmerix.async.GameOutcomeRequest)value, dest);break;
				case 96: Write((com.zenmerix.async.GameOutcomeConfirmationRequest)value, dest);break;
				case 97: Write((com.zenmerix.async.GameAbortRequest)value, dest);break;
				case 98: Write((com.zenmerix.async.GameAbortedRequest)value, dest);break;
				case 99: Write((com.zenmerix.async.GameAbortedConfirmationRequest)value, dest);break;
				case 100: Write((com.zenmerix.async.GameForfeitRequest)value, dest);break;
				case 101: Write((com.zenmerix.async.GameForfeitedRequest)value, dest);break;
				case 102: Write((com.zenmerix.async.WaitingMessagesRequest)value, dest);break;
				case 103: Write((com.zenmerix.async.WhatsNewPussycatRequest)value, dest);break;
				case 104: Write((com.zenmerix.async.GameStatusReportRequest)value, dest);break;
				case 105: Write((com.zenmerix.async.AsyncBuddyListRequest)value, dest);break;
				case 106: Write((com.zenmerix.async.AsyncBuddyListContentRequest)value, dest);break;
				case 107: Write((com.zenmerix.async.AsyncBuddyPresencePartialUpdateRequest)value, dest);break;
				case 108: Write((com.zenmerix.async.AsyncBuddyManagementRequest)value, dest);break;
				case 109: Write((com.zenmerix.async.AsyncBuddyAddedRequest)value, dest);break;
				case 110: Write((com.zenmerix.async.AsyncBuddyRemovedRequest)value, dest);break;
				case 111: Write((com.zenmerix.async.SubscribePresenceServiceRequest)value, dest);break;
				case 112: Write((com.zenmerix.async.UnsubscribePresenceServiceRequest)value, dest);break;
				case 113: Write((com.zenmerix.async.RegisterPresenceRequest)value, dest);break;
				case 114: Write((com.zenmerix.async.UnregisterPresenceRequest)value, dest);break;
				case 115: Write((com.zenmerix.async.SwitchedToGameRequest)value, dest);break;
				case 116: Write((com.zenmerix.async.EnterLobbyRequest)value, dest);break;
				case 117: Write((com.zenmerix.async.LobbyEnteredRequest)value, dest);break;
				case 118: Write((com.zenmerix.async.ExitLobbyRequest)value, dest);break;
				case 119: Write((com.zenmerix.async.LobbyExitedRequest)value, dest);break;
				case 120: Write((com.zenmerix.async.LobbyPlayerListRequest)value, dest);break;
				case 121: Write((com.zenmerix.async.AskPlayerInfoRequest)value, dest);break;
				case 122: Write((com.zenmerix.async.LobbyPlayerInfoRequest)value, dest);break;
				case 123: Write((com.zenmerix.async.LobbyCreateGameRequest)value, dest);break;
				case 124: Write((com.zenmerix.async.LobbyGameCreatedRequest)value, dest);break;
				case 125: Write((com.zenmerix.async.LobbyGameListRequest)value, dest);break;
				case 126: Write((com.zenmerix.async.GameList)value, dest);break;
				case 127: Write((com.zenmerix.async.LobbyJoinGameRequest)value, dest);break;
				case 128: Write((com.zenmerix.async.LobbyNewPlayerRequest)value, dest);break;
				case 129: Write((com.zenmerix.async.LobbyJoinDeniedRequest)value, dest);break;
				case 130: Write((com.zenmerix.async.LobbyLeaveGameRequest)value, dest);break;
				case 131: Write((com.zenmerix.async.LobbyPlayerLeftGameRequest)value, dest);break;
				case 132: Write((com.zenmerix.async.PlayerReplacedRequest)value, dest);break;
				case 133: Write((com.zenmerix.async.LeaveSyncGameRequest)value, dest);break;
				case 134: Write((com.zenmerix.async.ResumeSyncGameRequest)value, dest);break;
				case 135: Write((com.zenmerix.async.AnswerInvitationRequest)value, dest);break;
				case 136: Write((com.zenmerix.async.InvitationAnsweredRequest)value, dest);break;
				case 137: Write((com.zenmerix.async.PauseClockRequest)value, dest);break;
				case 138: Write((com.zenmerix.async.ClockPausedRequest)value, dest);break;
				case 139: Write((com.zenmerix.async.ResumeClockRequest)value, dest);break;
				case 140: Write((com.zenmerix.async.ClockResumedRequest)value, dest);break;
				case 141: Write((com.zenmerix.async.GetClocksRequest)value, dest);break;
				case 142: Write((com.zenmerix.async.ClocksStatusRequest)value, dest);break;
				case 143: Write((com.zenmerix.async.AsyncIgnoreListRequest)value, dest);break;
				case 144: Write((com.zenmerix.async.AsyncIgnoreListContentRequest)value, dest);break;
				case 145: Write((com.zenmerix.async.AsyncIgnoreManagementRequest)value, dest);break;
				case 146: Write((com.zenmerix.async.AsyncIgnoreAddedRequest)value, dest);break;
				case 147: Write((com.zenmerix.async.AsyncIgnoreRemovedRequest)value, dest);break;
				case 148: Write((com.zenmerix.async.UserDataUpdateRequiredRequest)value, dest);break;
				case 149: Write((com.zenmerix.async.UpdateUserDataRequest)value, dest);break;
				case 150: Write((com.zenmerix.async.UserDataUpdatedRequest)value, dest);break;
				case 151: Write((com.zenmerix.async.SubscribeToObservableGameListRequest)value, dest);break;
				case 152: Write((com.zenmerix.async.SubscribedToObservableGameListRequest)value, dest);break;
				case 153: Write((com.zenmerix.async.ObservableGameListRequest)value, dest);break;
				case 154: Write((com.zenmerix.async.StartObserveGameRequest)value, dest);break;
				case 155: Write((com.zenmerix.async.StopObserveGameRequest)value, dest);break;
				case 156: Write((com.zenmerix.async.GameObservedRequest)value, dest);break;
				case 157: Write((com.zenmerix.async.GameNotification)value, dest);break;
				case 158: Write((com.zenmerix.async.SmallPlayer)value, dest);break;
				case 159: Write((com.zenmerix.async.GameDetails)value, dest);break;
				case 160: Write((com.zenmerix.async.GameConfiguration)value, dest);break;
				case 161: Write((com.zenmerix.async.GameClock)value, dest);break;
				case 162: Write((com.zenmerix.async.InvitationDetails)value, dest);break;
				case 163: Write((com.zenmerix.async.PlayerPregameData)value, dest);break;
				// Trace for key 164: Serialize(164, value, dest) casts value to
				// com.zenmerix.async.Message and calls the Write overload taking that type. The
				// game's own Message has its own case at key 3. Each key only ever casts to its
				// one type, so a value sent under the other of the two keys meets the wrong cast.
				case 164: Write((com.zenmerix.async.Message)value, dest);break;
				case 165: Write((com.zenmerix.async.TableRequest)value, dest);break;
				case 166: Write((com.zenmerix.async.ChatRequest)value, dest);break;
				case 167: Write((com.zenmerix.async.AuthRequest)value, dest);break;
				case 168: Write((com.zenmerix.async.DisconnectRequest)value, dest);break;
				case 169: Write((com.zenmerix.async.TableListRequest)value, dest);break;
				case 170: Write((com.zenmerix.async.LurkRequest)value, dest);break;
				case 171: Write((com.zenmerix.async.PlayerInfoRequest)value, dest);break;
				case 172: Write((com.zenmerix.async.FindInfoRequest)value, dest);break;
				case 173: Write((com.zenmerix.async.StartGameRequest)value, dest);break;
				case 174: Write((com.zenmerix.async.CompressedTableList)value, dest);break;
				case 175: Write((com.zenmerix.async.CompressedTableListRequest)value, dest);break;
				case 176: Write((com.zenmerix.async.BuddyListRequest)value, dest);break;
				case 177: Write((com.zenmerix.async.YourTurnRequest)value, dest);break;
				case 178: Write((com.zenmerix.async.OKRequest)value, dest);break;
				case 179: Write((com.zenmerix.async.EndMatchRequest)value, dest);break;
				case 180: Write((com.zenmerix.async.NewPlayerRequest)value, dest);break;
				case 181: Write((com.zenmerix.async.LeaveGameRequest)value, dest);break;
				case 182: Write((com.zenmerix.async.ChangeVisibilityRequest)value, dest);break;
				case 183: Write((com.zenmerix.async.InitiateInvitationRequest)value, dest);break;
				case 184: Write((com.zenmerix.async.InvitationRequest)value, dest);break;
				case 185: Write((com.zenmerix.async.InvitationCancelledRequest)value, dest);break;
				case 186: Write((com.zenmerix.async.InvitationDeniedRequest)value, dest);break;
				case 187: Write((com.zenmerix.async.InvitationAcceptedRequest)value, dest);break;
				case 188: Write((com.zenmerix.async.RematchAcceptRequest)value, dest);break;
				case 189: Write((com.zenmerix.async.RematchAcceptedRequest)value, dest);break;
				case 190: Write((com.zenmerix.async.RematchInvitationRequest)value, dest);break;
				case 191: Write((com.zenmerix.async.UserAgentRequest)value, dest);break;
				case 192: Write((com.zenmerix.async.LobbyContentRequest)value, dest);break;
				case 193: Write((com.zenmerix.async.HotswapTableRequest)value, dest);break;
				case 194: Write((com.zenmerix.async.KickRequest)value, dest);break;
				case 195: Write((com.zenmerix.async.RefreshRightsRequest)value, dest);break;
				case 196: Write((com.zenmerix.async.PlayerInfoChangedRequest)value, dest);break;
				case 197: Write((com.zenmerix.async.PingRequest)value, dest);break;
				case 198: Write((com.zenmerix.async.GameStatus)value, dest);break;
				case 199: Write((com.zenmerix.async.ErrorCode)value, dest);break;
				case 200: Write((com.zenmerix.async.PlayerSession)value, dest);break;
				case 201: Write((com.zenmerix.async.PartnerToken)value, dest);break;
				case 202: Write((com.zenmerix.async.Credentials)value, dest);break;
				case 203: Write((com.zenmerix.async.Address)value, dest);break;
				case 204: Write((com.zenmerix.async.EmbeddedPayload)value, dest);break;
				case 205: Write((com.zenmerix.async.ContactList)value, dest);break;
				case 206: Write((com.zenmerix.async.ContactLists)value, dest);break;
				case 207: Write((com.zenmerix.async.SteamPlayer)value, dest);break;
				// Keys 208 to 216 return to the RentaBex.PlayReal namespaces after the
				// com.zenmerix block. If one object satisfies both a cast here and one at 0 to 11,
				// the key alone decides which of the two Write overloads runs, since nothing in
				// this method compares the value's runtime type.
				case 208: Write((RentaBex.PlayReal.Plugin.Domain.Players.IPlayerSeat)value, dest);break;
				case 209: Write((RentaBex.PlayReal.Plugin.Domain.Message.IMessage)value, dest);break;
				case 210: Write((RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase)value, dest);break;
				case 211: Write((RentaBex.PlayReal.Plugin.Domain.GameState.IEvent)value, dest);break;
				case 212: Write((RentaBex.PlayReal.Game.Domain.Message.MessageType)value, dest);break;
				case 213: Write((RentaBex.PlayReal.Game.Domain.GameState.Events.EventConstants)value, dest);break;
				case 214: Write((RentaBex.PlayReal.Plugin.Domain.GameState.AchievementEventParam)value, dest);break;
				case 215: Write((RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation)value, dest);break;
				case 216: Write((RentaBex.PlayReal.Plugin.Domain.GameState.TilePlacementInfo)value, dest);break;
				// From key 217 to the end, every case names a type nested inside another type that
				// already has its own key, such as GameRankingInfo at 24 for
				// RankingUpdateCondition here. The nested type's key is independent of its outer
				// type's key and needs its own case to be written at all.
				case 217: Write((com.zenmerix.GameRankingInfo.RankingUpdateCondition)value, dest);break;
				// Simple names repeat among the nested types. Type appears under Achievement,
				// Devices, TableRequest and Requirement, and Operation appears under both
				// AsyncBuddyManagementRequest and AsyncIgnoreManagementRequest, so each cast keeps
				// its outer type in order to select the right overload.
				case 218: Write((com.zenmerix.Achievement.Type)value, dest);break;
				case 219: Write((com.zenmerix.Achievement.Unicity)value, dest);break;
				case 220: Write((com.zenmerix.Achievement.Status)value, dest);break;
				case 221: Write((com.zenmerix.AccessRights.Right)value, dest);break;
				case 222: Write((com.zenmerix.game.push.Devices.Type)value, dest);break;
				case 223: Write((com.zenmerix.async.AutomatchGameData.OnlineFeature)value, dest);break;
				case 224: Write((com.zenmerix.async.AutomatchGameData.Requirement)value, dest);break;
				case 225: Write((com.zenmerix.async.AutomatchGameData.Property)value, dest);break;
				case 226: Write((com.zenmerix.async.StatusReport.PlayerClock)value, dest);break;
				case 227: Write((com.zenmerix.async.AsyncAuthRequest.UserAgent)value, dest);break;
				case 228: Write((com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError)value, dest);break;
				case 229: Write((com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus)value, dest);break;
				case 230: Write((com.zenmerix.async.WaitingMessagesRequest.GameMessages)value, dest);break;
				case 231: Write((com.zenmerix.async.AsyncBuddyManagementRequest.Operation)value, dest);break;
				case 232: Write((com.zenmerix.async.LobbyJoinDeniedRequest.JoinError)value, dest);break;
				case 233: Write((com.zenmerix.async.AsyncIgnoreManagementRequest.Operation)value, dest);break;
				case 234: Write((com.zenmerix.async.GameObservedRequest.Status)value, dest);break;
				case 235: Write((com.zenmerix.async.GameNotification.Event)value, dest);break;
				case 236: Write((com.zenmerix.async.GameConfiguration.GameMode)value, dest);break;
				case 237: Write((com.zenmerix.async.GameConfiguration.Observers)value, dest);break;
				case 238: Write((com.zenmerix.async.InvitationDetails.Confirmation)value, dest);break;
				case 239: Write((com.zenmerix.async.TableRequest.Type)value, dest);break;
				case 240: Write((com.zenmerix.async.TableRequest.GameDetail)value, dest);break;
				case 241: Write((com.zenmerix.async.BuddyListRequest.Action)value, dest);break;
				case 242: Write((com.zenmerix.async.BuddyListRequest.Kind)value, dest);break;
				// AutomatchGameData owns the most nested cases, at 223 to 225 and at 243, so one
				// outer type's keys need not be contiguous. Its Requirement type has two more of
				// its own at 244 and 245, the only types here nested two levels deep.
				case 243: Write((com.zenmerix.async.AutomatchGameData.Value)value, dest);break;
				case 244: Write((com.zenmerix.async.AutomatchGameData.Requirement.Function)value, dest);break;
				// Key 245 is the last case. Adding a type means adding a case whose key and cast
				// match the key the model resolves for that type; without it, a value sent with
				// that key matches no case and is silently not written here.
				case 245: Write((com.zenmerix.async.AutomatchGameData.Requirement.Type)value, dest);break;
			}
		}
	}
