/*
 * Turns game, lobby, table, sign-in, settings, screen, cross-promo and tutorial activity into
 * named analytics events, each a dictionary of attributes handed to AmplitudeManager.LogEvent.
 * Initialize subscribes to lobby enter/exit and screen-shown events, OnDestroy unsubscribes, and
 * the remaining public methods are called directly or wired as UI or tutorial event handlers.
 * Start and stop events come in pairs that share state: a new-session flag set by the start call
 * makes the matching stop send at most once, and stored ids, timestamps and counters let stop and
 * display events report durations and link back to their session. Shared helpers build the
 * attributes common to each pair.
 */
using System;
using System.Collections.Generic;
using TorsaNix.RestApi;
using com.zenmerix.async;
using LorvaTor;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using UnityEngine;

public class TM_AmplitudeManager : MonoSingleton<TM_AmplitudeManager>
{
	/// <summary>
	/// Starts true so the first OnLobbyEnter opens a lobby session; cleared there and set again by
	/// LogLobbyStopEvent, so repeated lobby entries log only one LOBBY_START per session.
	/// </summary>
	bool m_IsNewLobby = true;
	/// <summary>
	/// Set by LogMatchStartEvent and cleared after a MATCH_STOP is sent, so a stop without a prior
	/// start, or a second stop, sends nothing.
	/// </summary>
	bool m_IsNewMatch;
	/// <summary>
	/// Same start/stop pairing as m_IsNewMatch, for TABLE_START and TABLE_STOP.
	/// </summary>
	bool m_IsNewTable;
	/// <summary>
	/// Counts every LogScreenDisplay call for the life of this object; it is never reset.
	/// </summary>
	int m_ScreenCount;
	string m_CrosspromoSessionId;
	/// <summary>
	/// Lobby seconds banked from earlier focus periods; OnLobbyEnter resets it to zero for each new
	/// lobby session.
	/// </summary>
	float m_LobbyTotalTime;
	float m_GainedFocusStartTime;
	string m_CurrentScreen = "not_applicable";
	/// <summary>
	/// Shared by LogScreenDisplay and LogCrossScreenDisplay: each subtracts it from
	/// Time.unscaledTime and then stores the current time, so both report time since whichever of
	/// the two ran last.
	/// </summary>
	float m_ElapsedScreenTime = -float.MaxValue;
	bool m_HasRequestedResetPassword;

	/// <summary>
	/// Category kept between cross-promo screen displays so calls that pass no category still
	/// report the last one given.
	/// </summary>
	string m_MoreGameCategory;

	/// <summary>
	/// Wall-clock time of the last LogCrossPromoOpened, used by LogCrossPromoClosed to compute
	/// time_active_sec.
	/// </summary>
	DateTime m_OpenTimeCrossPromo;
	DateTime m_OpenTimePreviousScreen;
	/// <summary>
	/// Product last shown in the cross-promo detail view; cleared when the showcase closes, so the
	/// next session starts with no product.
	/// </summary>
	DetailViewAttributes m_currentDetailView;

	public string AppBootSessionId { get; private set; }
	public string LobbySessionId { get; private set; }
	public string SignInSessionID { get; private set; }

	/// <summary>
	/// Must be called before any lobby or screen events are logged, since listeners are only
	/// attached here.
	/// </summary>
	public void Initialize()
	{
		AttachListeners();
	}

	void OnDestroy()
	{
		// Each singleton is checked for being instantiated, and the connection for being non-null,
		// before unsubscribing.
		DetachListeners();
		base.OnDestroy();
	}

	void OnApplicationFocus(bool aFocus)
	{
		// Focus changes are ignored until ApplicationManager exists, so neither resume events nor
		// lobby time are recorded before then.
		if (MonoSingleton<ApplicationManager>.IsInstantiated)
		{
			if (aFocus)
			{
				m_GainedFocusStartTime = Time.time;
				// Every focus gain logs APP_BOOT with launch_method "resume" and replaces
				// AppBootSessionId with a new id.
				LogAppBoot("resume");
			}
			else
			{
				// Adds the lobby time counted up to the focus loss. LogLobbyStopEvent adds it to
				// the time since focus came back. Example: focus at 10 s, lost at 70 s, stored 60;
				// regained at 100 s, stop at 130 s gives 30 + 60 = 90.
				m_LobbyTotalTime += Time.time - m_GainedFocusStartTime;
			}
		}
	}

	void AttachListeners()
	{
		// These handlers toggle ApplicationManager.AllowQuitting as the player enters or leaves
		// the main lobby.
		MonoSingleton<NordadexManager>.Instance.ServerConnection.OnMainLobbyEnteredEvent += OnMainLobbyEnteredHandler;
		MonoSingleton<NordadexManager>.Instance.ServerConnection.OnMainLobbyExitEvent += OnMainLobbyExitedHandler;

		MonoSingleton<ScreenManager>.Instance.OnScreenShown += LogScreenDisplay;
	}

	void DetachListeners()
	{
		if (MonoSingleton<NordadexManager>.IsInstantiated && MonoSingleton<NordadexManager>.Instance.ServerConnection != null)
		{
			MonoSingleton<NordadexManager>.Instance.ServerConnection.OnMainLobbyEnteredEvent -= OnMainLobbyEnteredHandler;
			MonoSingleton<NordadexManager>.Instance.ServerConnection.OnMainLobbyExitEvent -= OnMainLobbyExitedHandler;
		}

		if (MonoSingleton<ScreenManager>.IsInstantiated)
		{
			MonoSingleton<ScreenManager>.Instance.OnScreenShown -= LogScreenDisplay;
		}
	}

	/// <summary>
	/// Delegates to AmplitudeManager, passing true to start and false to stop gameplay session
	/// timing.
	/// </summary>
	public void StartGameTimer()
	{
		MonoSingleton<AmplitudeManager>.Instance.UpdateTimeSessionGamePlay(true);
	}

	public void StopGameTimer()
	{
		MonoSingleton<AmplitudeManager>.Instance.UpdateTimeSessionGamePlay(false);
	}

	void OnMainLobbyEnteredHandler()
	{
		// Also called from LogLobbyStartEvent, so starting a lobby session blocks quitting as
		// well.
		MonoSingleton<ApplicationManager>.Instance.AllowQuitting = false;
	}

	void OnMainLobbyExitedHandler()
	{
		MonoSingleton<ApplicationManager>.Instance.AllowQuitting = true;
	
		// Quits only when no game has started and the application is waiting to quit; lobby and
		// table stops are logged first so both sessions close with end_reason "quit" before
		// Application.Quit.
		if (!TM_NordadexManager.Instance.ServerConnection.IsInGameStarted && MonoSingleton<ApplicationManager>.Instance.AskToQuit)
		{
			LogLobbyStopEvent("quit");
			LogTableStopEvent("quit");
			Application.Quit();
		}
	}

	/// <summary>
	/// When a tutorial broadcasts a new step, log the event if it has one (TM_Tutorial, a specific tutorial for this game, does)
	/// </summary>
	public void OnTutorialStepChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
	{
		// Both casts must succeed or the step change is ignored without logging anything.
		var tutorial = aSender as TutorialBehaviour;
		if (tutorial == null) return;
		var tutorialStepEventArgs = aArgs as TutorialStepChangeEventArgs;
		if (tutorialStepEventArgs == null) return;

		// tutorial.Data is cast to TM_Tutorial; for any other tutorial type the cast gives null
		// and LogEndTutorialStep returns without an event.
		LogEndTutorialStep(tutorial.Data as TM_Tutorial, tutorialStepEventArgs);

		// A null NextStep on the current tutorial means its last step has ended, which closes the
		// match with end_reason "match_completed" and the local player's rank.
		if (tutorial.Data == TM_TutorialManager.Instance.CurrentTutorial && tutorialStepEventArgs.NextStep == null)
		{
			LogMatchStopEvent("match_completed", MonoSingleton<GameManager>.Instance.Game.ScoreManager.GetMyRank());
		}
	}

	/// <summary>
	/// Sound slider is synced with ApplicationManager value and saved to disk when
	/// the user is finished changing the value (mouse up or touch up)
	/// </summary>
	public void OnSoundVolumeChangeWhenRelease(UnityEngine.Object aSender, UnityEngine.Object aArgs)
	{
		var args = aArgs as SliderSettingsChangedArgs;
		if (args == null)
		{
			Debug.LogError("Arguments sent were null or were unable to casted to SliderSettingsChangedArgs!");
			return;
		}

		// Values are logged as float strings, for example 0.5 becomes "0.5"; LogSettingChangeEvent
		// drops the event when old and new strings match.
		var oldVolume = (float)args.OldValue;
		var newVolume = (float)args.NewValue;
		MonoSingleton<TM_AmplitudeManager>.Instance.LogSettingChangeEvent("sound", oldVolume.ToString(), newVolume.ToString());
	}

	/// <summary>
	/// Music slider is synced with ApplicationManager value and saved to disk when
	/// the user is finished changing the value (mouse up or touch up)
	/// </summary>
	public void OnMusicVolumeChangeWhenRelease(UnityEngine.Object aSender, UnityEngine.Object aArgs)
	{
		var args = aArgs as SliderSettingsChangedArgs;
		if (args == null)
		{
			Debug.LogError("Arguments sent were null or were unable to casted to SliderSettingsChangedArgs!");
			return;
		}

		var oldVolume = (float)args.OldValue;
		var newVolume = (float)args.NewValue;
		MonoSingleton<TM_AmplitudeManager>.Instance.LogSettingChangeEvent("music", oldVolume.ToString(), newVolume.ToString());
	}

	/// <summary>
	/// Disable confirm change must be converted to enable confirm
	/// </summary>
	public void OnDisableConfirmChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
	{
		var args = aArgs as ToggleSettingsChangedArgs;
		if (args == null)
		{
			Debug.LogError("Arguments sent were null or were unable to casted to ToggleSettingsChangedArgs!");
			return;
		}

		var oldValueDisableConfirm = (bool)args.OldValue;
		var newValueDisableConfirm = (bool)args.NewValue;
		// Both values are negated so the event reports the pop-up as enabled; turning
		// disable-confirm from true to false logs "False" to "True".
		MonoSingleton<TM_AmplitudeManager>.Instance.LogSettingChangeEvent("confirmation_pop_up", (!oldValueDisableConfirm).ToString(), (!newValueDisableConfirm).ToString());
	}

	/// <summary>
	/// Automatically end turn is directly synced with ApplicationManager value
	/// </summary>
	public void OnAutomaticallyEndTurnChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
	{
		var args = aArgs as ToggleSettingsChangedArgs;
		if (args == null)
		{
			Debug.LogError("Arguments sent were null or were unable to casted to ToggleSettingsChangedArgs!");
			return;
		}

		var oldValue = (bool)args.OldValue;
		var newValue = (bool)args.NewValue;
		MonoSingleton<TM_AmplitudeManager>.Instance.LogSettingChangeEvent("automatic_end_turn", oldValue.ToString(), newValue.ToString());
	}

	/// <summary>
	/// Enable planet motion is directly synced with ApplicationManager value
	/// </summary>
	public void OnEnablePlanetShiftChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
	{
		var args = aArgs as ToggleSettingsChangedArgs;
		if (args == null)
		{
			Debug.LogError("Arguments sent were null or were unable to casted to ToggleSettingsChangedArgs!");
			return;
		}

		var oldValue = (bool)args.OldValue;
		var newValue = (bool)args.NewValue;
		MonoSingleton<TM_AmplitudeManager>.Instance.LogSettingChangeEvent("planet_motion", oldValue.ToString(), newValue.ToString());
	}

	/// <summary>
	/// AnimationSpeed value change does not override ApplicationManager value until its saved
	/// when OK is pressed
	/// </summary>
	public void OnAnimationSpeedChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
	{
		var args = aArgs as AnimationSpeedSettingsChangedArgs;
		if (args == null)
		{
			Debug.LogError("Arguments sent were null or were unable to casted to AnimationSpeedSettingsChangedArgs!");
			return;
		}

		// The values are FloatVariable assets, and their asset names are logged rather than the
		// float values.
		var oldValue = (LorvaTor.Variables.FloatVariable)args.OldValue;
		var newValue = (LorvaTor.Variables.FloatVariable)args.NewValue;
		MonoSingleton<TM_AmplitudeManager>.Instance.LogSettingChangeEvent("animation_speed", oldValue.name, newValue.name);
	}

	#region App lifecycle

	public void LogAppBoot(string aLaunchMethod)
	{
		// A new id is built from the device id and a fresh GUID on every call, so each boot or
		// resume gets its own session id.
		AppBootSessionId = AmplitudeManager.GetTimestampID(SystemInfo.deviceUniqueIdentifier, Guid.NewGuid().ToString());
		var attributes = new Dictionary<string, object>();
		attributes["launch_method"] = aLaunchMethod;
		attributes["app_boot_session_id"] = AppBootSessionId;
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("APP_BOOT", attributes);
	}
	#endregion


	#region Achievements management

	public void LogAchievementUnlocked(EAchievementList aAchievementID)
	{
		var attributes = new Dictionary<string, object>
		{
			{ "achievement_id", aAchievementID.ToString() }
		};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("ACHIEVEMENT_UNLOCK", attributes);
	}
	#endregion

	#region Friend management
    public void LogFriendManagementAction(int aPlayerID, string aFriendManagementAction)
	{
		// friend_count is read from the server connection's friend list at the time of the call.
		var attributes = new Dictionary<string, object>
		{
			{ "action", aFriendManagementAction },
			{ "friend_user_id", aPlayerID.ToString() },
			{ "friend_count", MonoSingleton<NordadexManager>.Instance.ServerConnection.FriendList.Count.ToString() }
		};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("FRIEND_MANAGEMENT", attributes);
	}

	#endregion

	#region Screen
	/// <summary>
	/// Hooked to ScreenManager.OnScreenShown
	/// </summary>
	public void LogScreenDisplay(EScreen aScreen, string aNavAction)
	{
		// screen_count is the post-increment value, so the first screen shown reports 1.
		m_ScreenCount++;

		// Rounded to three decimals: previous screen shown at 12.0 s and this one at 15.4567 s
		// gives 3.457.
		var timeOnScreen = (float)Math.Round(Time.unscaledTime - m_ElapsedScreenTime, 3);
		m_ElapsedScreenTime = Time.unscaledTime;

		var attributes = new Dictionary<string, object>
		{
			{ "screen_previous", m_CurrentScreen },
			{ "screen_current", aScreen.ToString() },
			{ "screen_count", m_ScreenCount },
			{ "context", MonoSingleton<GameManager>.Instance.Game == null ? "outgame" : "ingame" },
			{ "screen_previous_nav_action", aNavAction.ToString() },
			{ "time_screen_previous_sec", timeOnScreen.ToString() }
		};

		MonoSingleton<AmplitudeManager>.Instance.LogEvent("SCREEN_DISPLAY", attributes);

		// Updated only after the event is sent, so screen_previous names the prior screen; before
		// any screen it is "not_applicable".
		m_CurrentScreen = aScreen.ToString();
	}

	#endregion

	#region Match LifeCycle
	public void LogMatchStartEvent()
	{
		// Arms the stop guard and starts gameplay timing before the start attributes are gathered.
		m_IsNewMatch = true;
		StartGameTimer();
		var attributes = GetCommonMatchEventAttributes(true);
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("MATCH_START", attributes);
	}

	/// <summary>
	/// Used for tutorial completion: it stops the game timer even when no MATCH_STOP is sent, and
	/// reports the turn count from GenerationLevel with every score type as the string "null".
	/// </summary>
	public void LogMatchStopEvent(string aEndReason, int aPlayerRank)
	{
		StopGameTimer();

		// check that LogMatchStart has been called before sending the event
		if (m_IsNewMatch)
		{
			// Passing false adds player_faction, which reads the local player's board from the
			// current game.
			var attributes = GetCommonMatchEventAttributes(false);
			attributes.Add("time_active_sec", MonoSingleton<GameManager>.Instance.Game.GetGameTime());
			attributes.Add("end_reason", aEndReason);

			attributes.Add("turn_count", MonoSingleton<GameManager>.Instance.Game.GameData.GenerationLevel.ToString());
			attributes.Add("player_rank", aPlayerRank);
			// One player_score_ key is added for each EScoreType value.
			foreach (EScoreType score in Enum.GetValues(typeof(EScoreType)))
			{
				attributes.Add("player_score_" + score.ToString(), "null");
			}

			MonoSingleton<AmplitudeManager>.Instance.LogEvent("MATCH_STOP", attributes);
			m_IsNewMatch = false;
		}
	}

	/// <summary>
	/// This overload leaves the game timer running and reports each score type from
	/// aPlayerScoreData, with turn_count as a fixed string.
	/// </summary>
	public void LogMatchStopEvent(string aEndReason, string aPlayerResult, int aPlayerRank, PlayerScoreData aPlayerScoreData)
	{
		// check that LogMatchStart has been called before sending the event
		if (m_IsNewMatch)
		{
			var attributes = GetCommonMatchEventAttributes(false);
			attributes.Add("time_active_sec", MonoSingleton<GameManager>.Instance.Game.GetGameTime());
			attributes.Add("end_reason", aEndReason);

			attributes.Add("player_result", aPlayerResult);
			attributes.Add("turn_count", "NOT_IMPLEMENTED");
			attributes.Add("player_rank", aPlayerRank);
			foreach (EScoreType score in Enum.GetValues(typeof(EScoreType)))
			{
				attributes.Add("player_score_" + score.ToString(), aPlayerScoreData.GetScorePerType(score).ToString());
			}

			MonoSingleton<AmplitudeManager>.Instance.LogEvent("MATCH_STOP", attributes);
			m_IsNewMatch = false;
		}
	}
	#endregion

	#region Lobby LifeCycle

	/// <summary>
	/// Hook up to lobby enter screen screen event 
	/// </summary>
	public void OnLobbyEnter()
	{
		if (m_IsNewLobby)
		{
			m_IsNewLobby = false;
			// Each lobby session gets a fresh id; the focus start time is reset with the banked
			// time, so time_active_sec counts from this entry.
			LobbySessionId = AmplitudeManager.GetTimestampID(SystemInfo.deviceUniqueIdentifier, Guid.NewGuid().ToString());
			m_LobbyTotalTime = 0f;
			m_GainedFocusStartTime = Time.time;

			LogLobbyStartEvent();
		}
	}

	public void LogLobbyStartEvent()
	{
		// Marks the lobby as entered, which sets AllowQuitting to false, before sending the event.
		OnMainLobbyEnteredHandler();
		var attributes = GetCommonLobbyEventAttributes();
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("LOBBY_START", attributes);
	}

	public void LogLobbyStopEvent(string aEndReason)
	{
		// Re-arms OnLobbyEnter so the next entry starts a new session; unlike the match and table
		// stops, this event is sent on every call.
		m_IsNewLobby = true;

		var attributes = GetCommonLobbyEventAttributes();
		attributes.Add("time_active_sec", (Time.time - m_GainedFocusStartTime + m_LobbyTotalTime).ToString());
		attributes.Add("end_reason", aEndReason);

		MonoSingleton<AmplitudeManager>.Instance.LogEvent("LOBBY_STOP", attributes);
	}
	#endregion

	#region Table lifecycle
	public void LogTableStartEvent(string gameId = "")
	{
		// Sets the stop guard; each TABLE_START re-arms it, even without an intervening stop.
		m_IsNewTable = true;

		var attributes = GetCommonTableEventAttributes(gameId);
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("TABLE_START", attributes);
	}

	public void LogTableStopEvent(string endReason, string gameId = "")
	{
		// check that LogTableStart has been called before sending the event
		if (m_IsNewTable)
		{
			// With no current game the active time is reported as 0.
			float gameTime = MonoSingleton<GameManager>.Instance.Game != null ? MonoSingleton<GameManager>.Instance.Game.GetGameTime() : 0f;

			var attributes = GetCommonTableEventAttributes(gameId);
			attributes.Add("end_reason", endReason);
			attributes.Add("time_active_sec", gameTime);

			MonoSingleton<AmplitudeManager>.Instance.LogEvent("TABLE_STOP", attributes);
			m_IsNewTable = false;
		}

	}
	#endregion

	#region Account
	/// <summary>
	/// The flag rides on the next CONNECT_TORSANIX_STOP and is cleared after it.
	/// </summary>
	public void OnRequestResetPassword()
	{
		// Stays set across any number of requests until LogConnectTorsaNixStop sends it and clears
		// it.
		m_HasRequestedResetPassword = true;
	}

	/// <summary>
	/// Hooked to TradeMachineSignIn page event CreateLoginOn->OnSignInButtonClicked
	/// </summary>
	public void LogConnectTorsaNixStart(string aSignUpPath)
	{
		// The new id is stored so the matching CONNECT_TORSANIX_STOP reports the same
		// signin_session_id.
		SignInSessionID = AmplitudeManager.GetTimestampID(SystemInfo.deviceUniqueIdentifier, Guid.NewGuid().ToString());

		var attributes = new Dictionary<string, object>
			{
				{ "connect_path", aSignUpPath },
				{ "signin_session_id", SignInSessionID }
			};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CONNECT_TORSANIX_START", attributes);
	}

	/// <summary>
	/// Broadcast by GlobalUIManager.
	/// </summary>
	public void LogConnectTorsaNixStop(string aSignUpPath, bool aIsLoginSuccessful, string aError = "")
	{
		// Reads SignInSessionID as last set by LogConnectTorsaNixStart or
		// LogCreateTorsaNixAccount.
		var attributes = new Dictionary<string, object>
			{
				{ "is_signin_complete", aIsLoginSuccessful },
				{ "connect_path", aSignUpPath },
				{ "signin_session_id", SignInSessionID },
				{ "reset_password", m_HasRequestedResetPassword }
			};
		if (!string.IsNullOrEmpty(aError))
		{
			attributes.Add("last_error", aError);
		}

		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CONNECT_TORSANIX_STOP", attributes);
		// Cleared after sending so a later sign-in attempt reports false unless a reset is
		// requested again.
		m_HasRequestedResetPassword = false;
	}

	/// <summary>
	/// Hooked to TradeMachineSignIn page event "SignUpCreateAccount"
	/// </summary>
	public void LogCreateTorsaNixAccount(string aSignUpPath, bool aIsRegisterToNewsletter)
	{
		// Account creation also replaces SignInSessionID, so a following sign-in stop is linked to
		// this session id.
		SignInSessionID = AmplitudeManager.GetTimestampID(SystemInfo.deviceUniqueIdentifier, Guid.NewGuid().ToString());

		var attributes = new Dictionary<string, object>
			{
				{ "is_email_opt_in", aIsRegisterToNewsletter ? "TRUE" : "FALSE" },
				{ "signup_path", aSignUpPath },
				{ "signin_session_id", SignInSessionID }
			};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CREATE_TORSANIX_ACCOUNT", attributes);
	}
	#endregion

	#region Settings

	/// <summary>
	/// Hooked to SettingsConfirmed Screen
	/// </summary>
	public void LogSettingChangeEvent(string aSettingName, string aOldValue, string aNewValue)
	{
		// Ordinal string comparison, so a setting left unchanged sends no SETTING_CHANGE event.
		if (aOldValue == aNewValue)
		{
			return;
		}
		var attributes = new Dictionary<string, object>
			{
				{ "setting", aSettingName },
				{ "value_old", aOldValue },
				{ "value_new", aNewValue }
			};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("SETTING_CHANGE", attributes);
	}
	#endregion

	#region Social link
	/// <summary>
	/// Hooked to TradeMachineLobby->OnClicked
	/// </summary>
	public void LogSocialNetworkNordadexRedirectEvent(string aSocialNetwork)
	{
		var attributes = new Dictionary<string, object>
			{
				{ "social_network_name", aSocialNetwork }
			};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("SOCIAL_NETWORK_NORDADEX_REDIRECTED", attributes);
	}
	#endregion

	#region CrossPromo
	//More games events
	/// <summary>
	/// Hooked to ShowcaseDisplayManager->OpenShowcasePage
	/// </summary>
	public void LogCrossPromoOpened()
	{
		// Uses DateTime.Now rather than Unity time, so the closed event's duration is wall-clock
		// time.
		m_OpenTimeCrossPromo = DateTime.Now;

		// true creates a new crosspromo_session_id that later cross-promo events reuse until the
		// next open.
		var attributes = GetCommonCrossPromoEventAttributes(true);
		attributes.Add("api_version", "3.0");
		attributes.Add("is_automatic", false);

		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CROSSPROMO_OPENED", attributes);
	}

	/// <summary>
	/// Hooked to ShowcaseDisplayManager->ShowcaseScreen/OnDisplayProduct, ShowcaseDisplayManager->ShowcaseDetailScreen/OnDisplayDetail, ShowcaseDisplayManager/ShowcaseDetailScreen->OnDisplaySubcategory
	/// </summary>
	public void LogCrossScreenDisplay(int aScreenCount, string aPreviousScreen, string aCurrentScreen, string aNavAction, string aMoreGameCategory = "", ShowcaseProduct aShowCaseProduct = null, string aTileSize = "null", string aTilePosition = "null")
	{
		// Must adapt to 3 cases:
		// 1st display (parameter is send by a sender)
		// Back to category (don't pass any parameter)
		// Display details (parameter is send by a sender)
		if (aMoreGameCategory != string.Empty)
		{
			// Any value other than the empty string replaces the stored category; the default
			// empty string keeps the previous one, as for going back to a category.
			m_MoreGameCategory = aMoreGameCategory;
		}

		var attributes = GetCommonCrossPromoEventAttributes(false);

		// Uses and resets the same timer as LogScreenDisplay, so the first showcase screen reports
		// time since the last game screen event.
		var timeOnScreen = (float)Math.Round(Time.unscaledTime - m_ElapsedScreenTime, 3);
		m_ElapsedScreenTime = Time.unscaledTime;

		attributes.Add("screen_count", aScreenCount);
		attributes.Add("screen_current", aCurrentScreen);
		attributes.Add("screen_previous", aPreviousScreen);
		attributes.Add("time_screen_previous_sec", timeOnScreen.ToString());
		attributes.Add("screen_previous_nav_action", aNavAction);
		// The product, tile size and tile position are only stored when they differ from the
		// cached product; otherwise the cached values are reported.
		SetCrossPromoProductAttributes(ref attributes, aShowCaseProduct, aTileSize, aTilePosition);

		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CROSSPROMO_SCREEN_DISPLAY", attributes);
	}

	/// <summary>
	/// Hooked to ShowcaseDisplayManager->OpenUrl
	/// </summary>
	public void LogCrossPromoRedirected()
	{
		var attributes = GetCommonCrossPromoEventAttributes(false);

		// No product is passed, so the event reports the product last cached by a screen display,
		// or "null" values if none was shown.
		SetCrossPromoProductAttributes(ref attributes);

		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CROSSPROMO_REDIRECTED", attributes);
	}

	/// <summary>
	/// Hooked to ShowcaseDisplayManager->CloseShowcase
	/// </summary>
	public void LogCrossPromoClosed()
	{
		// Clearing the cached product means the next showcase session starts with no product.
		m_currentDetailView = null;

		var attributes = GetCommonCrossPromoEventAttributes(false);
		// Cast to int truncates: 95.8 seconds open is reported as 95.
		var timeActive = DateTime.Now - m_OpenTimeCrossPromo;
		attributes.Add("time_active_sec", (int)timeActive.TotalSeconds);

		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CROSSPROMO_CLOSED", attributes);
	}

	#endregion

	#region Tutorial
	void LogEndTutorialStep(TM_Tutorial aTutorial, TutorialStepChangeEventArgs aEventArgs)
	{
		// A step change with no previous step, such as the first step starting, produces no event.
		if (aTutorial == null || aEventArgs == null || aEventArgs.PreviousStep == null)
		{
			return;
		}


		var step = aEventArgs.PreviousStep as TM_TutorialStep;
		// The sequence number is the step's index in the tutorial's StepList.
		int sequenceNumber = aTutorial.StepList.IndexOf(step);
		// The id joins index and step name with an underscore: index 2 and name "Intro" gives
		// "2_Intro".
		string stepID = string.Format("{0}_{1}", sequenceNumber, aEventArgs.PreviousStep.Name);
		string stepStatus = aEventArgs.IsPreviousStepComplete ? "completed" : "quit";
		// Reports TRUE when the saved user data marks the tutorial complete, otherwise falls back
		// to this tutorial's own IsCompleted.
		string isTutorialComplete = MonoSingleton<ApplicationManager>.Instance.Configuration.UserData.IsTutorialComplete ? "TRUE" : aTutorial.IsCompleted ? "TRUE" : "FALSE";

		var attributes = new Dictionary<string, object>
			{
				{ "step_id", stepID },
				{ "step_sequence_number", sequenceNumber },
				{ "step_status", stepStatus },
				{ "time_on_step", step.StepTotalTime.ToString() },
				{ "is_tuto_complete", isTutorialComplete }
			};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("TUTORIAL_STEP", attributes);
	}

	#endregion

	#region CustomerSupport
	/// <summary>
	/// Call this method when the user press on the customer support button
	/// </summary>
	public void LogCustomerSupportDisplayed()
	{
		// Both attributes are fixed strings; this event carries nothing from the current state.
		var attributes = new Dictionary<string, object>(2)
			{
				{ "open_path", "customer_support_button" },
				{ "error_message", "none" }
			};
		MonoSingleton<AmplitudeManager>.Instance.LogEvent("CUSTOMER_SUPPORT_DISPLAYED", attributes);
	}
	#endregion

	/// <summary>
	/// Helper to avoid duplicate code since LobbyStart and LobbyStop use the exact same parameters structure
	/// </summary>
	Dictionary<string, object> GetCommonLobbyEventAttributes()
	{
		// Read from the server connection at the time of the call, so start and stop may report
		// different counts.
		var gameList = TM_NordadexManager.Instance.ServerConnection;

		// Available players are lobby players minus everyone seated at a listed game: 20 in the
		// lobby with tables of 3 and 2 players gives 15.
		var playerAvailableCount = gameList.MainLobbyPlayerList.Count;
		var openTablesCount = 0;
		for (var i = 0; i < gameList.GameList.Count; i++)
		{
			var game = gameList.GameList[i];
			playerAvailableCount -= game.players.Count;
			//check Empty seats
			if (game.players.Count < game.configuration.max_players)
			{
				// A table counts as open while it has fewer players than its max_players; tables
				// of 3/4 and 2/2 give 1 open table.
				++openTablesCount;
			}
		}

		// The total adds the server's reported player count to the main lobby count.
		var playerTotalCount = gameList.MainLobbyPlayerList.Count + gameList.ServerStats.players;
		var attributes = new Dictionary<string, object>
			{
				{ "lobby_session_id", string.IsNullOrEmpty(LobbySessionId) ? "none" : LobbySessionId },
				{ "online_player_count_available", playerAvailableCount.ToString() },
				{ "online_player_count_total", playerTotalCount.ToString() },
				{ "online_open_table_count", openTablesCount.ToString() },
				{ "online_ongoing_match_count", gameList.ServerStats.hosted_games.ToString() }
			};

		return attributes;
	}

	/// <summary>
	/// Helper to avoid duplicate code since TableStart and TableStop use the exact same parameters structure
	/// </summary>
	Dictionary<string, object> GetCommonTableEventAttributes(string aGameId = "")
	{
		// Expects the connection's GameInfo to be a TM_GameInfo, since the cast is direct rather
		// than "as".
		var launchMethod = ((TM_GameInfo)MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo).LaunchMethod;
		var gameInfo = TM_NordadexManager.Instance.ServerConnection.GameInfo;
		var attributes = new Dictionary<string, object>
			{
				{ "lobby_session_id", string.IsNullOrEmpty(LobbySessionId) ? "none" : LobbySessionId },
                { "match_session_id", aGameId != string.Empty ? aGameId : GetMatchSessionId(true) },
				{ "launch_method", launchMethod.ToString() },
                { "is_asynchronous", gameInfo.IsAsynchronousGame() ? "TRUE" : "FALSE" }
			};

		// Without a configuration, the clock, ranking, seat counts and privacy attributes are
		// omitted entirely.
		var config = gameInfo.GameConfiguration;
		if (config != null)
		{
			attributes.Add("player_clock_sec", config.timeout);
			attributes.Add("is_ranked", config.rated ? "TRUE" : "FALSE");
			attributes.Add("player_count_slots", config.max_players.ToString());
			attributes.Add("player_count_human", gameInfo.GetPlayerCountHuman().ToString());
			attributes.Add("player_count_ai", gameInfo.GetPlayerCountAI().ToString());
			// The configuration's byte data is decoded to read the invitation flag used for
			// is_private.
			var configData = ByteConverter.ByteArrayToObject<GameConfigurationData>(config.data);
			//in case of INVITATION GAME value of config.private will not be taken in account because the game is private until all players are in.
			attributes.Add("is_private", config.@private || configData.IsInvitationGame? "TRUE" : "FALSE");
		}
	
		return attributes;
	}

	/// <summary>
	/// Helper to avoid duplicate code since Match_Start and Match_Stop use the exact same parameters structure
	/// </summary>
	/// <returns>The match event attributes.</returns>
	Dictionary<string, object> GetCommonMatchEventAttributes(bool aStartingGame)
	{
		// Every value is read from GameManager's current game, which must be set when a match
		// event is logged.
		var attributes = new Dictionary<string, object>
			{
				{ "match_session_id", GetMatchSessionId(MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline) },
                { "lobby_session_id", !MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline || string.IsNullOrEmpty(LobbySessionId) ? "none" : LobbySessionId },
				{ "mode", MonoSingleton<GameManager>.Instance.Game.GameInfo.GetGameMode() },
				{ "map_id", "not_applicable" },
				{ "activated_dlc", "[NULL]" },
				{ "player_count_human", MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerCountHuman().ToString() },
				{ "player_count_ai", MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerCountAI().ToString() },
				{ "player_playorder", MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerPlayOrder().ToString() },
				{ "launch_method", ((TM_GameInfo)MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo).LaunchMethod.ToString() },
				{ "is_online", MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline ? "TRUE" : "FALSE" },
                { "is_tutorial", !MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline && MonoSingleton<GameManager>.Instance.Game.GameInfo.LocalGameSave.IsTutorial ? "TRUE" : "FALSE" },
				{ "is_asynchronous", MonoSingleton<GameManager>.Instance.Game.GameInfo.IsAsynchronousGame() ? "TRUE" : "FALSE" },
				{ "corporate_era_activated", MonoSingleton<GameManager>.Instance.Game.GameInfo.GameVariantInfo.VariantType == EGameVariant.CorporateEra ? "TRUE" : "FALSE" },
				{ "is_draft_mode", MonoSingleton<GameManager>.Instance.Game.GameInfo.IsDraftVariantGame() ? "TRUE" : "FALSE" }
			};

		// difficulty is only included when at least one AI player is present, using the highest AI
		// level.
		if (MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerCountAI() > 0)
		{
			attributes.Add("difficulty", MonoSingleton<GameManager>.Instance.Game.GameInfo.GetHighestAILevel());
		}

		// With a configuration, clock, ranking and privacy come from it; without one, is_private
		// and is_ranked are FALSE and player_clock_sec is absent.
		var config = MonoSingleton<GameManager>.Instance.Game.GameInfo.GameConfiguration;
		if (config != null)
		{
			attributes.Add("player_clock_sec", config.timeout);
			attributes.Add("is_ranked", config.rated ? "TRUE" : "FALSE");
			var configData = ByteConverter.ByteArrayToObject<GameConfigurationData>(config.data);
			//in case of INVITATION GAME value of config.private will not be taken in account because the game is private until all players are in.
			attributes.Add("is_private", config.@private || configData.IsInvitationGame? "TRUE" : "FALSE");
		}
		else
		{
			attributes.Add("is_private", "FALSE");
			attributes.Add("is_ranked", "FALSE");
		}
		// Faction is only added for stop events; at start the local player's corporation is not
		// read.
		if (!aStartingGame)
		{
			attributes.Add("player_faction", MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetMyPlayerLocalId()).Corporation.ToString());
		}
		return attributes;
	}

	Dictionary<string, object> GetCommonCrossPromoEventAttributes(bool aIsOpening)
	{
		if (aIsOpening)
		{
			// Only the opening call creates a session id; other calls return the stored one.
			m_CrosspromoSessionId = Guid.NewGuid().ToString();
		}

		var attributes = new Dictionary<string, object>
			{
				{ "crosspromo_session_id", m_CrosspromoSessionId },
				{ "crosspromo_type", "more_games" }
			};
		return attributes;
	}

	/// <summary>
	/// Adds six product attributes to the dictionary passed in; the caller must not already hold
	/// any of these keys.
	/// </summary>
	void SetCrossPromoProductAttributes(ref Dictionary<string, object> amplitudeParams, ShowcaseProduct aShowCaseProduct = null, string aTileSize = "null", string aTilePosition = "null")
	{
		var isEmpty = aShowCaseProduct == null;

		// The cache is replaced when empty, or when a product is given whose id differs; a null
		// product with a cache present keeps the previous product.
		if (m_currentDetailView == null || (!isEmpty && m_currentDetailView.ProductId != aShowCaseProduct.Id.ToString()))
		{
			m_currentDetailView = new DetailViewAttributes
			{
				ProductId = isEmpty ? "null" : aShowCaseProduct.Id.ToString(),
				ProductName = isEmpty ? "null" : aShowCaseProduct.Name,
				ProductType = isEmpty ? "null" : DigitalPhysicalUrl(aShowCaseProduct),
				TileSize = aTileSize,
				TilePosition = aTilePosition
			};
		}

		// m_MoreGameCategory is the value last stored by LogCrossScreenDisplay.
		amplitudeParams.Add("more_game_category", m_MoreGameCategory);
		amplitudeParams.Add(CrossPromoAttributes.PRODUCT_ID, m_currentDetailView.ProductId);
		amplitudeParams.Add(CrossPromoAttributes.PRODUCT_NAME, m_currentDetailView.ProductName);
		amplitudeParams.Add(CrossPromoAttributes.PRODUCT_TYPE, m_currentDetailView.ProductType);
		amplitudeParams.Add("clicked_crosspromo_tile_position_xy", m_currentDetailView.TilePosition);
		amplitudeParams.Add("clicked_crosspromo_tile_size", m_currentDetailView.TileSize);
	}

	/// <summary>
	/// Returns "boardgame" when only a physical shop URL is set, "digital" when only a digital one
	/// is set, and "null" when both or neither are set.
	/// </summary>
	string DigitalPhysicalUrl(ShowcaseProduct aShowCaseProduct)
	{
		if (string.IsNullOrEmpty(aShowCaseProduct.ShopDigitalUrl) && !string.IsNullOrEmpty(aShowCaseProduct.ShopPhysicalUrl))
		{
			return "boardgame";
		}
		else if (!string.IsNullOrEmpty(aShowCaseProduct.ShopDigitalUrl) && string.IsNullOrEmpty(aShowCaseProduct.ShopPhysicalUrl))
		{
			return "digital";
		}
		return "null";
	}

	/// <summary>
	/// Online ids come from the server game; an offline id is built fresh from device id and GUID
	/// on each call.
	/// </summary>
	public string GetMatchSessionId(bool aIsOnline)
	{
		if (aIsOnline)
		{
			return TM_NordadexManager.Instance.ServerConnection.GameInfo.GameID.ToString();
		}
		else
		{
			return AmplitudeManager.GetTimestampID(SystemInfo.deviceUniqueIdentifier, Guid.NewGuid().ToString());
		}
	}

	/// <summary>
	/// Cached product and tile values for the cross-promo detail view, all stored as strings.
	/// </summary>
	public class DetailViewAttributes
	{
		public string ProductId;
		public string ProductName;
		public string ProductType;
		public string TileSize;
		public string TilePosition;
	}
}
