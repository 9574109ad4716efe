/*
 * Specializes the server connection handler for this game by supplying a TM_GameInfo as the shared
 * game info, filtering the started-games list, decoding incoming data requests, and driving
 * invitation popups and private-lobby joins. Player-ready messages, whether sent locally or
 * received from the server, all reach listeners through TriggerOnPlayerReadyMessageReceived.
 * Invitation handling depends on login state, visible screens and the current game phase. Invites
 * that cannot be shown yet are queued again so a later check can retry them. On disconnect the
 * handler resets login state and shows one logout popup, but only when no game is running.
 */
using RentaBex.PlayReal.Game.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.Message;
using LorvaTor.LoggerModule;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DowGamesAsync = com.zenmerix.async;

namespace LorvaTor.EltaVio
{
	public class TM_ServerConnectionHandler : ServerConnectionHandler
	{
		//================= Events =================

		/// <summary>
		/// Invoked when a <see cref="PlayerReadyMessage" /> request arrives
		/// </summary>
		public Action<PlayerReadyMessage> OnPlayerReadyMessageReceived;


		/// <summary>
		/// Local sends and decoded network messages both pass through here, so subscribers see one
		/// callback path; the null check covers the case with no subscribers.
		/// </summary>
		void TriggerOnPlayerReadyMessageReceived(PlayerReadyMessage aMessage)
		{
			if(OnPlayerReadyMessageReceived != null)
			{
				OnPlayerReadyMessageReceived(aMessage);
			}
		}


		//================= private properties =================
		/// <summary>
		/// target game to join when we receive an invitation answer
		/// </summary>
		private long m_PrivateGameIdToJoin = -1;

		//================= public properties =================
		public TM_GameInfo GameInfo { get { return (TM_GameInfo)base.GameInfo; } }

		//================= methods =================
		protected override GameInfo CreateGameInfo()
		{
			return new TM_GameInfo();
		}
		
		/// <summary>
		/// Sends a player ready message to the next players,
		/// or handles it locally when the game is not online.
		/// </summary>
		/// <param name="aMessage">The player ready message to send</param>
		public void SendPlayerReadyMessage(PlayerReadyMessage aMessage)
		{
			// An offline game has no remote players, so the message loops straight back to local
			// listeners instead of going to the server.
			if(GameInfo.IsOnline)
			{
				LoggerModule.Logger.Log("Sending Player ready message to other players: " + GameInfo.GameState.Base.NextPlayers, ELogType.OnlineDebug);
				// The recipients are the NextPlayers from the current base game state, addressed
				// under the current game's id.
				ServerConnection.MultiCastDataRequest(Persistence.CurrentGameDetails.game_id, GameInfo.GameState.Base.NextPlayers, aMessage);
			}
			else
			{
				TriggerOnPlayerReadyMessageReceived(aMessage);
			}
		}

		/// <summary>
		/// Get the started games list
		/// </summary>
		public override List<DowGamesAsync.StatusReport> GetStartedGamesList()
		{
			var startedGamesList = base.GetStartedGamesList();
			// Walks backwards so that RemoveAt(i) only shifts entries that were already visited.
			for(int i = startedGamesList.Count - 1; i >= 0; i--)
			{
				//Dow game server continues to propose us games we forfeits...
				if(startedGamesList[i].forfeiters.Exists((fId) => fId == startedGamesList[i].players.Find((p) => p.w_w_w_id == NordadexManager.Instance.ServerConnection.Player.DowPlayer.w_w_w_id).id)
				   || ApplicationManager.Instance.Configuration.GameToIgnore.Contains(startedGamesList[i].game_id))
				{
					// Removes games whose forfeiters include the local player's id in that game,
					// found by matching w_w_w_id in players, and games listed in the configured
					// GameToIgnore; continue skips the status check for the removed index.
					startedGamesList.RemoveAt(i);
					continue;
				}
				// Only In_Progress games survive, so a game whose status is Ready is removed here
				// too.
				if(startedGamesList[i].status != DowGamesAsync.GameStatus.In_Progress)
				{
					startedGamesList.RemoveAt(i);
					continue;
				}
			}
			return startedGamesList;
		}

		public override void ReceiveMessage(DowGamesAsync.ClientDataRequest aRequest)
		{
			// Data is handled only when it is non-empty, a current game exists and the request
			// targets that game's id; everything else is dropped silently.
			if(aRequest.data != null && aRequest.data.Length > 0 && Persistence.CurrentGameDetails != null && aRequest.game_id == Persistence.CurrentGameDetails.game_id)
			{
				var stream = new System.IO.MemoryStream(aRequest.data);
				// The payload is decoded as IMessage and then dispatched on its concrete type; any
				// other message type is ignored.
				var message = DeserializeProtoBufData<IMessage>(aRequest.data);

				if(message is RentaBex.PlayReal.Game.Domain.Message.Message)
				{
					var gameMessage = (RentaBex.PlayReal.Game.Domain.Message.Message)message;
					// The message's game state replaces the local base state before its type is
					// handled, so type handlers see the new state.
					GameInfo.GameState.Base = gameMessage.GameState;
					ReceiveMessageType(gameMessage.MessageType);
				}
				else if(message is PlayerReadyMessage)
				{
					TriggerOnPlayerReadyMessageReceived(message as PlayerReadyMessage);
				}
			}
		}

		protected override void CheckPendingGameInvite()
		{
			// Invites stay queued until the player is logged in, is in the main lobby and the main
			// menu has been shown.
			if(!IsLoggedIn || !_IsInMainLobby || !MainMenuScreen.HasBeenShown || InviteGameList.Count == 0)
			{
				return;
			}

			// Only one invite is taken per call; a null entry is consumed and dropped.
			var inviteGame = InviteGameList.Dequeue();
			if(inviteGame == null)
			{
				return;
			}

			var gameSetup = ByteConverter.ByteArrayToObject<GameConfigurationData>(inviteGame.configuration.data);
			// An invite whose configuration has an older save version is dropped for good rather
			// than queued again.
			if(gameSetup.GameSaveVersion < MonoSingleton<SaveGameManager>.Instance.GameSaveVersioning.CurrentSaveVersion)
			{
				Debug.LogWarningFormat("Legacy game invitation ({0}) has been ignored.", inviteGame.configuration.name);
				return;
			}

			// When a popup cannot be shown now, the invite goes to the back of the queue for a
			// later check.
			if(!IsAllowedToShowInvitePopup())
			{
				InviteGameList.Enqueue(inviteGame);
				return;
			}

			// Invites arriving during the Initialization, Production or PlayerOrder phases are
			// deferred by queuing them again.
			if(MonoSingleton<GameManager>.Instance.Game != null)
			{
				var gameState = MonoSingleton<GameManager>.Instance.Game.GameFlow.CurrentPhase;
				if(gameState == EStateMachine.Initialization || gameState == EStateMachine.Production || gameState == EStateMachine.PlayerOrder)
				{
					InviteGameList.Enqueue(inviteGame);
					return;
				}
			}

			var popupScreen = MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance.ShowScreen(EScreen.InvitePopupScreen) as InvitePopupScreen;
			popupScreen.Initialize(inviteGame);
		}

		protected override void CheckStartedInviteGame()
		{
			if(InviteStartedGameList.Count == 0)
			{
				return;
			}

			var inviteGame = InviteStartedGameList.Dequeue();
			// Unlike pending invites, a started-game invite that cannot be shown now, or that
			// targets the game already in GameInfo, is discarded instead of queued again.
			if(inviteGame == null || !IsAllowedToShowInvitePopup() || GameInfo.GameID == inviteGame.game_id)
			{
				return;
			}

			var popupInfo = new LorvaTor.ScreenModule.GenericPopupInfo();

			// Joining is offered only when no game is running and no game creation is in progress;
			// otherwise the popup only points the player to the menu.
			bool isAllowedToJoin = MonoSingleton<GameManager>.Instance.Game == null && !IsCreatingGame();
			if(isAllowedToJoin)
			{
				// The current game is left before joining, and the invite is then recorded as the
				// launch method of the joined game.
				popupInfo.YesButtonCallback = () =>
				{
					LeaveGame();
					JoinGame(inviteGame.game_id);
					((TM_GameInfo)NordadexManager.Instance.ServerConnection.GameInfo).LaunchMethod = ELaunchMethod.inviteReceived;
					TM_AmplitudeManager.Instance.LogTableStartEvent();
				};
			}
			string message;
			EGenericPopupPreset presetMode = EGenericPopupPreset.YesOnly;
			// The first player's name fills the localized text, so the invite must list at least
			// one player.
			message = string.Format(Localization.LocalizationInterface.GetLocalizedText("Menus/Invitation_GameStarted"), inviteGame.players[0].name);
			if(isAllowedToJoin)
			{
				message += "\n" + Localization.LocalizationInterface.GetLocalizedText("Menus/Invitation_JoinNow");
				presetMode = EGenericPopupPreset.YesNo;
			}
			else
			{
				message += "\n" + Localization.LocalizationInterface.GetLocalizedText("Menus/Invitation_JoinThroughMenu");
				presetMode = EGenericPopupPreset.YesOnly;
			}
			// popupInfo carries a Yes callback only when joining was allowed.
			LorvaTor.ScreenModule.GenericPopup.Show(presetMode, message, popupInfo);
		}

		protected override void OnInviteAnswer(DowGamesAsync.InvitationAnsweredRequest aRequest)
		{
			// The id is stored before the base handling runs, so it is still available for the
			// join below.
			m_PrivateGameIdToJoin = aRequest.game_id;
			base.OnInviteAnswer(aRequest);


			// If accept == true it means that the invitation was accepted by the sender because invitee is me. :)
			// Then when the invitation is accepted, we need to join the lobby.
			if(aRequest.accept && aRequest.invitee.w_w_w_id == NordadexManager.Instance.ServerConnection.Persistence.ConnectedPlayer.w_w_w_id)
			{
					// This runs only when the answer is an acceptance and the invitee is the
					// connected player; the stored id is then reset to -1.
					JoinPrivateLobby(m_PrivateGameIdToJoin);
					m_PrivateGameIdToJoin = -1;
			}
		}

		/// <summary>
		/// Proceeds only when joining a lobby is allowed and the game is found in StartedGamesList
		/// with status Ready; otherwise nothing happens.
		/// </summary>
		public void JoinPrivateLobby(long aGameIdToJoin)
		{
			if(IsAllowedToJoinLobby())
			{
				var gameInfo = StartedGamesList.Find(x => x.game_id == aGameIdToJoin);

				if(gameInfo != null)
				{
					if(gameInfo.status == DowGamesAsync.GameStatus.Ready)
					{
						GameCreationData data = new GameCreationData(ECreationPanel.ChatLobby, true, true, (DowGamesAsync.GameDetails)Persistence.CurrentGameDetails, gameInfo);
						// Every screen except the background is hidden before the creation screen
						// opens in chat-lobby mode.
						MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance.HideAllScreens(new List<EScreen> { EScreen.BackgroundScreen });
						MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance.ShowScreen(EScreen.GameCreationScreen, string.Empty, data);
					}
				}
			}
		}

		/// <summary>
		/// Blocked while an invite popup, a loading screen or a generic popup is visible, or during
		/// the three busy game phases.
		/// </summary>
		private bool IsAllowedToShowInvitePopup()
		{
			var screenManager = MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance;
			if(screenManager.IsScreenShown(EScreen.InvitePopupScreen) ||
				screenManager.IsScreenShown(EScreen.LoadingScreen) ||
				screenManager.IsScreenShown(EScreen.GenericPopup))
			{
				return false;
			}

			if(MonoSingleton<GameManager>.Instance.Game != null)
			{
				var gameState = MonoSingleton<GameManager>.Instance.Game.GameFlow.CurrentPhase;
				if(gameState == EStateMachine.Initialization || gameState == EStateMachine.Production || gameState == EStateMachine.PlayerOrder)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Blocked while the creation, loading or generic popup screen is visible, or while any
		/// game exists.
		/// </summary>
		private bool IsAllowedToJoinLobby()
		{
			var screenManager = MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance;
			if(screenManager.IsScreenShown(EScreen.GameCreationScreen) ||
			   screenManager.IsScreenShown(EScreen.LoadingScreen) ||
			   screenManager.IsScreenShown(EScreen.GenericPopup) ||
			   MonoSingleton<GameManager>.Instance.Game != null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Counts as creating only when the creation screen is shown and is not waiting for a game.
		/// </summary>
		private bool IsCreatingGame()
		{
			if(MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance.IsScreenShown(EScreen.GameCreationScreen))
			{
				return !(MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance.GetScreen(EScreen.GameCreationScreen) as GameCreationScreen).IsWaitingForGame();
			}
			return false;
		}

		protected override void OnDisconnectedFromServer()
		{
			// Get ready to call GetCurrentGames our the initial fetch
			m_InitialGameStartedFetch = true;

			// Mark ourselves as no longer logged in
			_IsInMainLobby = false;
			IsLoggedIn = false;

			// Comparing the popup text with the logout text prevents a second identical logout
			// popup when one is already up.
			var genericPopup = MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance.GetScreen(EScreen.GenericPopup) as LorvaTor.ScreenModule.GenericPopup;

			string disconnectText = Localization.LocalizationInterface.GetLocalizedText("ErrorMsg/loginOut");
			if(MonoSingleton<GameManager>.Instance.Game == null)
			{
				if(genericPopup == null || genericPopup.Message.text != disconnectText)
				{
					LorvaTor.ScreenModule.GenericPopup.Show(EGenericPopupPreset.YesOnly, disconnectText);
				}
			}

			// Listeners are notified only after the login and lobby flags have been reset.
			TriggerDisconnectedFromServer();
		}
	}
}
