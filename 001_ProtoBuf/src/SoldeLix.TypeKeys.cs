/*
 * Maps each type that this protobuf-net model handles to an integer key, and adds small read
 * helpers that take and return object. TypeModel calls GetKeyImpl with a Type, and the answer
 * comes from one exact lookup in the static knownTypes table, with -1 for a type the table lacks.
 * Some concrete types share the key of a listed interface or base type, so LocalPlayerSeat and
 * IPlayerSeat both resolve to 208. Each _NNN helper is numbered after the key of the type it casts
 * to and forwards to an overload named Read. The table is the only state: it is built once during
 * static initialization and is only read after that.
 */
#pragma warning disable 1591, 0612

using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;


public sealed partial class SoldeLix : TypeModel
{
    /// <summary>
    /// Lists 246 entries: twelve subtype entries at the top, then keys 12 through 245 with one type
    /// each. The capacity of 246 equals that count, so filling the table never has to grow it. Type
    /// keys must be unique. The collection initializer calls Add, which throws on a repeated type,
    /// so a duplicate would fail the static initializer and leave the whole class unusable. Values
    /// may repeat, and here they do for 208, 209 and 211.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes = new Dictionary<Type, int>(246)
    {
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.Players.DistantPlayerSeat), 208},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.Players.LocalPlayerSeat), 208},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.Players.RobotPlayerSeat), 208},
        {typeof(global::RentaBex.PlayReal.Game.Domain.Message.Message), 209},
        {typeof(global::RentaBex.PlayReal.Game.Domain.Message.PlayerReadyMessage), 209},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.DraftCardEvent), 211},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.FinalPlantConversionEvent), 211},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent), 211},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange), 211},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.SelectResearchCardsEvent), 211},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCardEvent), 211},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.StartingCorporationEvent), 211},
        {typeof(global::com.zenmerix.Player), 12},
        {typeof(global::com.zenmerix.GameData), 13},
        {typeof(global::com.zenmerix.PlayerPreferences), 14},
        {typeof(global::com.zenmerix.Table), 15},
        {typeof(global::com.zenmerix.Client), 16},
        {typeof(global::com.zenmerix.Buddy), 17},
        {typeof(global::com.zenmerix.BuddyList), 18},
        {typeof(global::com.zenmerix.Avatar), 19},
        {typeof(global::com.zenmerix.Rank), 20},
        {typeof(global::com.zenmerix.PlayerRankingUpdate), 21},
        {typeof(global::com.zenmerix.RankingUpdate), 22},
        {typeof(global::com.zenmerix.FinalScore), 23},
        {typeof(global::com.zenmerix.GameRankingInfo), 24},
        {typeof(global::com.zenmerix.GameOutcome), 25},
        {typeof(global::com.zenmerix.PlayerAchievement), 26},
        {typeof(global::com.zenmerix.Achievement), 27},
        {typeof(global::com.zenmerix.PlayerAchievementUpdate), 28},
        {typeof(global::com.zenmerix.AchievementUpdate), 29},
        {typeof(global::com.zenmerix.AccessRights), 30},
        {typeof(global::com.zenmerix.Invitation), 31},
        {typeof(global::com.zenmerix.RematchData), 32},
        {typeof(global::com.zenmerix.IGameDetails), 33},
        {typeof(global::com.zenmerix.IPlayer), 34},
        {typeof(global::com.zenmerix.game.push.Devices), 35},
        {typeof(global::com.zenmerix.game.push.Device), 36},
        {typeof(global::com.zenmerix.game.push.DeviceType), 37},
        {typeof(global::com.zenmerix.game.push.Notification), 38},
        {typeof(global::com.zenmerix.game.push.PushToDevice), 39},
        {typeof(global::com.zenmerix.game.push.Error), 40},
        {typeof(global::com.zenmerix.game.push.RegisterPushObject), 41},
        {typeof(global::com.zenmerix.game.push.PushObjectRegistration), 42},
        {typeof(global::com.zenmerix.game.push.UnregisterPushObject), 43},
        {typeof(global::com.zenmerix.game.push.PushObjectUnregistered), 44},
        {typeof(global::com.zenmerix.game.push.EnablePushNotification), 45},
        {typeof(global::com.zenmerix.game.push.PushRegistration), 46},
        {typeof(global::com.zenmerix.game.push.PushContext), 47},
        {typeof(global::com.zenmerix.game.push.SteamPushRegistration), 48},
        {typeof(global::com.zenmerix.game.push.SteamPushContext), 49},
        {typeof(global::com.zenmerix.game.push.TokenMessage), 50},
        {typeof(global::com.zenmerix.game.push.InvalidTokenMessage), 51},
        {typeof(global::com.zenmerix.game.push.TokenChangedMessage), 52},
        {typeof(global::com.zenmerix.async.Session), 53},
        {typeof(global::com.zenmerix.async.AutomatchGameData), 54},
        {typeof(global::com.zenmerix.async.StatusReport), 55},
        {typeof(global::com.zenmerix.async.NotificationData), 56},
        {typeof(global::com.zenmerix.async.AsyncBuddy), 57},
        {typeof(global::com.zenmerix.async.AsyncBuddyList), 58},
        {typeof(global::com.zenmerix.async.AsyncIgnore), 59},
        {typeof(global::com.zenmerix.async.AsyncIgnoreList), 60},
        {typeof(global::com.zenmerix.async.KarmaUpdate), 61},
        {typeof(global::com.zenmerix.async.Packet), 62},
        {typeof(global::com.zenmerix.async.AsyncAuthRequest), 63},
        {typeof(global::com.zenmerix.async.AsyncUnlinkDeviceRequest), 64},
        {typeof(global::com.zenmerix.async.AsyncDeviceUnlinkedRequest), 65},
        {typeof(global::com.zenmerix.async.AsyncConnectedRequest), 66},
        {typeof(global::com.zenmerix.async.AsyncConnectionErrorRequest), 67},
        {typeof(global::com.zenmerix.async.AsyncDisconnectRequest), 68},
        {typeof(global::com.zenmerix.async.EngageGameRequest), 69},
        {typeof(global::com.zenmerix.async.GameEngagedRequest), 70},
        {typeof(global::com.zenmerix.async.DisengageGameRequest), 71},
        {typeof(global::com.zenmerix.async.GameDisengagedRequest), 72},
        {typeof(global::com.zenmerix.async.GameCreatedRequest), 73},
        {typeof(global::com.zenmerix.async.EngageGameWithFriendsRequest), 74},
        {typeof(global::com.zenmerix.async.PlayerJoinedRequest), 75},
        {typeof(global::com.zenmerix.async.AskServerStatisticsRequest), 76},
        {typeof(global::com.zenmerix.async.ServerStatisticsRequest), 77},
        {typeof(global::com.zenmerix.async.EstimateGameEngagementDurationRequest), 78},
        {typeof(global::com.zenmerix.async.GameEngagementDurationEstimationRequest), 79},
        {typeof(global::com.zenmerix.async.ActionRequiredRequest), 80},
        {typeof(global::com.zenmerix.async.CommitActionRequest), 81},
        {typeof(global::com.zenmerix.async.ActionCommitedRequest), 82},
        {typeof(global::com.zenmerix.async.MulticastDataRequest), 83},
        {typeof(global::com.zenmerix.async.ClientDataRequest), 84},
        {typeof(global::com.zenmerix.async.MulticastChatRequest), 85},
        {typeof(global::com.zenmerix.async.ClientChatRequest), 86},
        {typeof(global::com.zenmerix.async.ClientChatBlockedRequest), 87},
        {typeof(global::com.zenmerix.async.GetChatHistoryRequest), 88},
        {typeof(global::com.zenmerix.async.ChatHistoryEntry), 89},
        {typeof(global::com.zenmerix.async.ClientChatHistoryRequest), 90},
        {typeof(global::com.zenmerix.async.PlayerTimeoutRequest), 91},
        {typeof(global::com.zenmerix.async.ErrorRequest), 92},
        {typeof(global::com.zenmerix.async.PlayerPresenceUpdateRequest), 93},
        {typeof(global::com.zenmerix.async.GameOverRequest), 94},
        {typeof(global::com.zenmerix.async.GameOutcomeRequest), 95},
        {typeof(global::com.zenmerix.async.GameOutcomeConfirmationRequest), 96},
        {typeof(global::com.zenmerix.async.GameAbortRequest), 97},
        {typeof(global::com.zenmerix.async.GameAbortedRequest), 98},
        {typeof(global::com.zenmerix.async.GameAbortedConfirmationRequest), 99},
        {typeof(global::com.zenmerix.async.GameForfeitRequest), 100},
        {typeof(global::com.zenmerix.async.GameForfeitedRequest), 101},
        {typeof(global::com.zenmerix.async.WaitingMessagesRequest), 102},
        {typeof(global::com.zenmerix.async.WhatsNewPussycatRequest), 103},
        {typeof(global::com.zenmerix.async.GameStatusReportRequest), 104},
        {typeof(global::com.zenmerix.async.AsyncBuddyListRequest), 105},
        {typeof(global::com.zenmerix.async.AsyncBuddyListContentRequest), 106},
        {typeof(global::com.zenmerix.async.AsyncBuddyPresencePartialUpdateRequest), 107},
        {typeof(global::com.zenmerix.async.AsyncBuddyManagementRequest), 108},
        {typeof(global::com.zenmerix.async.AsyncBuddyAddedRequest), 109},
        {typeof(global::com.zenmerix.async.AsyncBuddyRemovedRequest), 110},
        {typeof(global::com.zenmerix.async.SubscribePresenceServiceRequest), 111},
        {typeof(global::com.zenmerix.async.UnsubscribePresenceServiceRequest), 112},
        {typeof(global::com.zenmerix.async.RegisterPresenceRequest), 113},
        {typeof(global::com.zenmerix.async.UnregisterPresenceRequest), 114},
        {typeof(global::com.zenmerix.async.SwitchedToGameRequest), 115},
        {typeof(global::com.zenmerix.async.EnterLobbyRequest), 116},
        {typeof(global::com.zenmerix.async.LobbyEnteredRequest), 117},
        {typeof(global::com.zenmerix.async.ExitLobbyRequest), 118},
        {typeof(global::com.zenmerix.async.LobbyExitedRequest), 119},
        {typeof(global::com.zenmerix.async.LobbyPlayerListRequest), 120},
        {typeof(global::com.zenmerix.async.AskPlayerInfoRequest), 121},
        {typeof(global::com.zenmerix.async.LobbyPlayerInfoRequest), 122},
        {typeof(global::com.zenmerix.async.LobbyCreateGameRequest), 123},
        {typeof(global::com.zenmerix.async.LobbyGameCreatedRequest), 124},
        {typeof(global::com.zenmerix.async.LobbyGameListRequest), 125},
        {typeof(global::com.zenmerix.async.GameList), 126},
        {typeof(global::com.zenmerix.async.LobbyJoinGameRequest), 127},
        {typeof(global::com.zenmerix.async.LobbyNewPlayerRequest), 128},
        {typeof(global::com.zenmerix.async.LobbyJoinDeniedRequest), 129},
        {typeof(global::com.zenmerix.async.LobbyLeaveGameRequest), 130},
        {typeof(global::com.zenmerix.async.LobbyPlayerLeftGameRequest), 131},
        {typeof(global::com.zenmerix.async.PlayerReplacedRequest), 132},
        {typeof(global::com.zenmerix.async.LeaveSyncGameRequest), 133},
        {typeof(global::com.zenmerix.async.ResumeSyncGameRequest), 134},
        {typeof(global::com.zenmerix.async.AnswerInvitationRequest), 135},
        {typeof(global::com.zenmerix.async.InvitationAnsweredRequest), 136},
        {typeof(global::com.zenmerix.async.PauseClockRequest), 137},
        {typeof(global::com.zenmerix.async.ClockPausedRequest), 138},
        {typeof(global::com.zenmerix.async.ResumeClockRequest), 139},
        {typeof(global::com.zenmerix.async.ClockResumedRequest), 140},
        {typeof(global::com.zenmerix.async.GetClocksRequest), 141},
        {typeof(global::com.zenmerix.async.ClocksStatusRequest), 142},
        {typeof(global::com.zenmerix.async.AsyncIgnoreListRequest), 143},
        {typeof(global::com.zenmerix.async.AsyncIgnoreListContentRequest), 144},
        {typeof(global::com.zenmerix.async.AsyncIgnoreManagementRequest), 145},
        {typeof(global::com.zenmerix.async.AsyncIgnoreAddedRequest), 146},
        {typeof(global::com.zenmerix.async.AsyncIgnoreRemovedRequest), 147},
        {typeof(global::com.zenmerix.async.UserDataUpdateRequiredRequest), 148},
        {typeof(global::com.zenmerix.async.UpdateUserDataRequest), 149},
        {typeof(global::com.zenmerix.async.UserDataUpdatedRequest), 150},
        {typeof(global::com.zenmerix.async.SubscribeToObservableGameListRequest), 151},
        {typeof(global::com.zenmerix.async.SubscribedToObservableGameListRequest), 152},
        {typeof(global::com.zenmerix.async.ObservableGameListRequest), 153},
        {typeof(global::com.zenmerix.async.StartObserveGameRequest), 154},
        {typeof(global::com.zenmerix.async.StopObserveGameRequest), 155},
        {typeof(global::com.zenmerix.async.GameObservedRequest), 156},
        {typeof(global::com.zenmerix.async.GameNotification), 157},
        {typeof(global::com.zenmerix.async.SmallPlayer), 158},
        {typeof(global::com.zenmerix.async.GameDetails), 159},
        {typeof(global::com.zenmerix.async.GameConfiguration), 160},
        {typeof(global::com.zenmerix.async.GameClock), 161},
        {typeof(global::com.zenmerix.async.InvitationDetails), 162},
        {typeof(global::com.zenmerix.async.PlayerPregameData), 163},
        {typeof(global::com.zenmerix.async.Message), 164},
        {typeof(global::com.zenmerix.async.TableRequest), 165},
        {typeof(global::com.zenmerix.async.ChatRequest), 166},
        {typeof(global::com.zenmerix.async.AuthRequest), 167},
        {typeof(global::com.zenmerix.async.DisconnectRequest), 168},
        {typeof(global::com.zenmerix.async.TableListRequest), 169},
        {typeof(global::com.zenmerix.async.LurkRequest), 170},
        {typeof(global::com.zenmerix.async.PlayerInfoRequest), 171},
        {typeof(global::com.zenmerix.async.FindInfoRequest), 172},
        {typeof(global::com.zenmerix.async.StartGameRequest), 173},
        {typeof(global::com.zenmerix.async.CompressedTableList), 174},
        {typeof(global::com.zenmerix.async.CompressedTableListRequest), 175},
        {typeof(global::com.zenmerix.async.BuddyListRequest), 176},
        {typeof(global::com.zenmerix.async.YourTurnRequest), 177},
        {typeof(global::com.zenmerix.async.OKRequest), 178},
        {typeof(global::com.zenmerix.async.EndMatchRequest), 179},
        {typeof(global::com.zenmerix.async.NewPlayerRequest), 180},
        {typeof(global::com.zenmerix.async.LeaveGameRequest), 181},
        {typeof(global::com.zenmerix.async.ChangeVisibilityRequest), 182},
        {typeof(global::com.zenmerix.async.InitiateInvitationRequest), 183},
        {typeof(global::com.zenmerix.async.InvitationRequest), 184},
        {typeof(global::com.zenmerix.async.InvitationCancelledRequest), 185},
        {typeof(global::com.zenmerix.async.InvitationDeniedRequest), 186},
        {typeof(global::com.zenmerix.async.InvitationAcceptedRequest), 187},
        {typeof(global::com.zenmerix.async.RematchAcceptRequest), 188},
        {typeof(global::com.zenmerix.async.RematchAcceptedRequest), 189},
        {typeof(global::com.zenmerix.async.RematchInvitationRequest), 190},
        {typeof(global::com.zenmerix.async.UserAgentRequest), 191},
        {typeof(global::com.zenmerix.async.LobbyContentRequest), 192},
        {typeof(global::com.zenmerix.async.HotswapTableRequest), 193},
        {typeof(global::com.zenmerix.async.KickRequest), 194},
        {typeof(global::com.zenmerix.async.RefreshRightsRequest), 195},
        {typeof(global::com.zenmerix.async.PlayerInfoChangedRequest), 196},
        {typeof(global::com.zenmerix.async.PingRequest), 197},
        {typeof(global::com.zenmerix.async.GameStatus), 198},
        {typeof(global::com.zenmerix.async.ErrorCode), 199},
        {typeof(global::com.zenmerix.async.PlayerSession), 200},
        {typeof(global::com.zenmerix.async.PartnerToken), 201},
        {typeof(global::com.zenmerix.async.Credentials), 202},
        {typeof(global::com.zenmerix.async.Address), 203},
        {typeof(global::com.zenmerix.async.EmbeddedPayload), 204},
        {typeof(global::com.zenmerix.async.ContactList), 205},
        {typeof(global::com.zenmerix.async.ContactLists), 206},
        {typeof(global::com.zenmerix.async.SteamPlayer), 207},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.Players.IPlayerSeat), 208},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.Message.IMessage), 209},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase), 210},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.GameState.IEvent), 211},
        {typeof(global::RentaBex.PlayReal.Game.Domain.Message.MessageType), 212},
        {typeof(global::RentaBex.PlayReal.Game.Domain.GameState.Events.EventConstants), 213},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.GameState.AchievementEventParam), 214},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation), 215},
        {typeof(global::RentaBex.PlayReal.Plugin.Domain.GameState.TilePlacementInfo), 216},
        {typeof(global::com.zenmerix.GameRankingInfo.RankingUpdateCondition), 217},
        {typeof(global::com.zenmerix.Achievement.Type), 218},
        {typeof(global::com.zenmerix.Achievement.Unicity), 219},
        {typeof(global::com.zenmerix.Achievement.Status), 220},
        {typeof(global::com.zenmerix.AccessRights.Right), 221},
        {typeof(global::com.zenmerix.game.push.Devices.Type), 222},
        {typeof(global::com.zenmerix.async.AutomatchGameData.OnlineFeature), 223},
        {typeof(global::com.zenmerix.async.AutomatchGameData.Requirement), 224},
        {typeof(global::com.zenmerix.async.AutomatchGameData.Property), 225},
        {typeof(global::com.zenmerix.async.StatusReport.PlayerClock), 226},
        {typeof(global::com.zenmerix.async.AsyncAuthRequest.UserAgent), 227},
        {typeof(global::com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError), 228},
        {typeof(global::com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus), 229},
        {typeof(global::com.zenmerix.async.WaitingMessagesRequest.GameMessages), 230},
        {typeof(global::com.zenmerix.async.AsyncBuddyManagementRequest.Operation), 231},
        {typeof(global::com.zenmerix.async.LobbyJoinDeniedRequest.JoinError), 232},
        {typeof(global::com.zenmerix.async.AsyncIgnoreManagementRequest.Operation), 233},
        {typeof(global::com.zenmerix.async.GameObservedRequest.Status), 234},
        {typeof(global::com.zenmerix.async.GameNotification.Event), 235},
        {typeof(global::com.zenmerix.async.GameConfiguration.GameMode), 236},
        {typeof(global::com.zenmerix.async.GameConfiguration.Observers), 237},
        {typeof(global::com.zenmerix.async.InvitationDetails.Confirmation), 238},
        {typeof(global::com.zenmerix.async.TableRequest.Type), 239},
        {typeof(global::com.zenmerix.async.TableRequest.GameDetail), 240},
        {typeof(global::com.zenmerix.async.BuddyListRequest.Action), 241},
        {typeof(global::com.zenmerix.async.BuddyListRequest.Kind), 242},
        {typeof(global::com.zenmerix.async.AutomatchGameData.Value), 243},
        {typeof(global::com.zenmerix.async.AutomatchGameData.Requirement.Function), 244},
        {typeof(global::com.zenmerix.async.AutomatchGameData.Requirement.Type), 245},
    };
    /// <summary>
    /// Gives TypeModel the key of a type from knownTypes, or -1 when this model does not know the
    /// type, so that TypeModel refuses it.
    /// </summary>
    protected override int GetKeyImpl(Type value)
    {
        // Receives the key when TryGetValue succeeds. When it fails the method returns the literal
        // -1 instead, so the zero that the out parameter gets on a miss is never used.
        int key;
        // The lookup matches the Type exactly. typeof(LocalPlayerSeat) gives 208 and
        // typeof(string) gives -1. A null argument makes the Dictionary lookup throw
        // ArgumentNullException rather than return -1.
        return knownTypes.TryGetValue(value, out key) ? key : -1;
    }
    /// <summary>
    /// Helpers from here share one pattern. A non-null value is cast to the numbered type and
    /// passed to Read. A null value is replaced with default of that type, so Read always gets a
    /// typed argument. The result is returned as object. An argument of any other runtime type
    /// makes the cast throw InvalidCastException before Read runs. _218 matches key 218,
    /// Achievement.Type.
    /// </summary>
    internal static object _218(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.Achievement.Type)value, reader); return Read(default(global::com.zenmerix.Achievement.Type), reader); }
    /// <summary>
    /// Matches key 219, Achievement.Unicity, and picks its Read overload through that static type.
    /// </summary>
    internal static object _219(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.Achievement.Unicity)value, reader); return Read(default(global::com.zenmerix.Achievement.Unicity), reader); }
    /// <summary>
    /// Matches key 220, Achievement.Status.
    /// </summary>
    internal static object _220(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.Achievement.Status)value, reader); return Read(default(global::com.zenmerix.Achievement.Status), reader); }
    /// <summary>
    /// Matches key 222, Devices.Type in the push namespace. It is a different type from the
    /// Achievement.Type handled by _218, so each has its own helper.
    /// </summary>
    internal static object _222(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.game.push.Devices.Type)value, reader); return Read(default(global::com.zenmerix.game.push.Devices.Type), reader); }
    /// <summary>
    /// Matches key 228, the ConnectionError type nested in AsyncConnectionErrorRequest.
    /// </summary>
    internal static object _228(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError)value, reader); return Read(default(global::com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError), reader); }
    /// <summary>
    /// Matches key 229, PlayerTimeoutRequest.PlayerStatus.
    /// </summary>
    internal static object _229(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus)value, reader); return Read(default(global::com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus), reader); }
    /// <summary>
    /// Matches key 231, AsyncBuddyManagementRequest.Operation. A separate helper handles the same
    /// short name under the ignore request at 233.
    /// </summary>
    internal static object _231(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.AsyncBuddyManagementRequest.Operation)value, reader); return Read(default(global::com.zenmerix.async.AsyncBuddyManagementRequest.Operation), reader); }
    /// <summary>
    /// Matches key 232, LobbyJoinDeniedRequest.JoinError.
    /// </summary>
    internal static object _232(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.LobbyJoinDeniedRequest.JoinError)value, reader); return Read(default(global::com.zenmerix.async.LobbyJoinDeniedRequest.JoinError), reader); }
    /// <summary>
    /// Matches key 233, AsyncIgnoreManagementRequest.Operation. Its cast target is distinct from
    /// the one in _231, so passing one helper the other's value fails at the cast.
    /// </summary>
    internal static object _233(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.AsyncIgnoreManagementRequest.Operation)value, reader); return Read(default(global::com.zenmerix.async.AsyncIgnoreManagementRequest.Operation), reader); }
    /// <summary>
    /// Matches key 234, GameObservedRequest.Status.
    /// </summary>
    internal static object _234(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.GameObservedRequest.Status)value, reader); return Read(default(global::com.zenmerix.async.GameObservedRequest.Status), reader); }
    /// <summary>
    /// Matches key 235, GameNotification.Event.
    /// </summary>
    internal static object _235(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.GameNotification.Event)value, reader); return Read(default(global::com.zenmerix.async.GameNotification.Event), reader); }
    /// <summary>
    /// Matches key 236, GameConfiguration.GameMode.
    /// </summary>
    internal static object _236(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.GameConfiguration.GameMode)value, reader); return Read(default(global::com.zenmerix.async.GameConfiguration.GameMode), reader); }
    /// <summary>
    /// Matches key 237, GameConfiguration.Observers, the second type nested in GameConfiguration
    /// that has a helper here.
    /// </summary>
    internal static object _237(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.GameConfiguration.Observers)value, reader); return Read(default(global::com.zenmerix.async.GameConfiguration.Observers), reader); }
    /// <summary>
    /// Matches key 239, TableRequest.Type.
    /// </summary>
    internal static object _239(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.TableRequest.Type)value, reader); return Read(default(global::com.zenmerix.async.TableRequest.Type), reader); }
    /// <summary>
    /// Matches key 241, BuddyListRequest.Action.
    /// </summary>
    internal static object _241(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.BuddyListRequest.Action)value, reader); return Read(default(global::com.zenmerix.async.BuddyListRequest.Action), reader); }
    /// <summary>
    /// Matches key 242, BuddyListRequest.Kind.
    /// </summary>
    internal static object _242(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.BuddyListRequest.Kind)value, reader); return Read(default(global::com.zenmerix.async.BuddyListRequest.Kind), reader); }
    /// <summary>
    /// Matches key 244, the Function type nested two levels inside AutomatchGameData.Requirement.
    /// </summary>
    internal static object _244(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.AutomatchGameData.Requirement.Function)value, reader); return Read(default(global::com.zenmerix.async.AutomatchGameData.Requirement.Function), reader); }
    /// <summary>
    /// Matches key 245, the last key in knownTypes and the most deeply named Type here.
    /// </summary>
    internal static object _245(object value, ProtoReader reader) { if (value!=null) return Read((global::com.zenmerix.async.AutomatchGameData.Requirement.Type)value, reader); return Read(default(global::com.zenmerix.async.AutomatchGameData.Requirement.Type), reader); }
    /// <summary>
    /// Public constructor with no arguments that adds no setup of its own. The key table is static
    /// and already filled before any instance is made, so every instance looks up the same table.
    /// </summary>
    public SoldeLix() { }
}
#pragma warning restore 1591, 0612
