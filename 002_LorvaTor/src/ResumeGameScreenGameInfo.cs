/*
 * Drives one row of the resume-games list, bound by one of three Initialize overloads to a server
 * status report, to game details, or to a local save. A non-null local save makes the row local:
 * play rebuilds the connection's game info from the save and loads the game scene, and forfeit
 * deletes the save. Otherwise play joins a private lobby, or subscribes to the game-start event
 * and joins by game id, and forfeit goes to the server. Initialize must run before any button
 * handler, since the handlers use the screen reference it stores.
 */
using System;
using System.Linq;
using UnityEngine;
using TMPro;
using com.zenmerix;
using com.zenmerix.async;
using LorvaTor.EltaVio;
using LorvaTor.ScreenModule;
using LorvaTor.Localization;
using LorvaTor;
using LorvaTor.Audio;

public class ResumeGameScreenGameInfo : MonoBehaviour
{
	[Header("Header")]
	public TextMeshProUGUI GameNameOnline;
	public TextMeshProUGUI GameNameLocal;
	public TextMeshProUGUI PlayerCountText;
	public GameObject WaitingText;
	public GameObject ForfeitButton;


	public StatusReport StatusReport { get; private set; }
	public IGameDetails m_GameDetails;
	private LocalGameSave m_LocalGameSave; // Load only when resume game
	public bool IsLocalGame
	{
		// True only after the local-save overload has run, because only that overload assigns the
		// save.
		get { return m_LocalGameSave != null; }
	}
	
	private void Start() 
	{
		
	}

	private void OnDestroy()
	{

	}
	
	public void Initialize(ResumeGamesScreen aResumeGameScreen, StatusReport aStatusReport)
	{
		StatusReport = aStatusReport;

		GameNameOnline.gameObject.SetActive(true);
		GameNameLocal.gameObject.SetActive(false);

		GameNameOnline.text = aStatusReport.configuration.name;
		PlayerCountText.text = aStatusReport.configuration.max_players.ToString();
		m_ResumGameScreen = aResumeGameScreen;

		// A game still waiting for players shows the waiting label and hides the forfeit button.
		bool isWaiting = aStatusReport != null && aStatusReport.status == GameStatus.WAITING;
		WaitingText.SetActive(isWaiting);
		ForfeitButton.SetActive(!isWaiting);
	}

	/// <summary>
	/// This overload leaves StatusReport null: play and forfeit on such a row take the game id from
	/// the details, and info passes no report.
	/// </summary>
	public void Initialize(ResumeGamesScreen aResumeGameScreen, IGameDetails aGameDetails)
	{
		m_GameDetails = aGameDetails;

		GameNameOnline.gameObject.SetActive(false);
		GameNameLocal.gameObject.SetActive(true);

		GameNameLocal.text = m_GameDetails.configuration.name;
		PlayerCountText.text = m_GameDetails.configuration.max_players.ToString();
		
		m_ResumGameScreen = aResumeGameScreen;
		WaitingText.SetActive(false);
		ForfeitButton.SetActive(true);
	}

	public void Initialize(ResumeGamesScreen aResumeGameScreen, LocalGameSave aSaveGame)
	{
		m_LocalGameSave = aSaveGame;

		GameNameOnline.gameObject.SetActive(false);
		GameNameLocal.gameObject.SetActive(true);

		// Solo saves get the localized solo label, and every other variant gets a player summary.
		GameNameLocal.text = m_LocalGameSave.GameVariant == EGameVariant.SoloMode ? LocalizationInterface.GetLocalizedText("Menus/Solo") : LocalMultiplayerGameName();

		// This counts every player in the save, player 0 included.
		PlayerCountText.text = m_LocalGameSave.Players.Count.ToString();

		m_ResumGameScreen = aResumeGameScreen;
		WaitingText.SetActive(false);
		ForfeitButton.SetActive(true);
	}

	private string LocalMultiplayerGameName()
	{
		string localMultiplayerGameName = "VS ";
		// One human is subtracted for player 0. With two humans and one AI the result is "VS " +
		// Human (1), AI (1). With a lone human and no AI it is just "VS ".
		int humanPlayerCount = m_LocalGameSave.Players.Count(p => p.AgentType == EAgentType.Human) - 1; // Remove player 0
		int aiPlayerCount = m_LocalGameSave.Players.Count(p => p.AgentType == EAgentType.AI);

		if (humanPlayerCount > 0)
		{
			localMultiplayerGameName += LocalizationInterface.GetLocalizedText("Menus/Human") + " (" + humanPlayerCount + ")";
			if (aiPlayerCount > 0)
			{
				localMultiplayerGameName += ", ";
			}
		}
		
		if (aiPlayerCount > 0)
		{
			localMultiplayerGameName += LocalizationInterface.GetLocalizedText("Menus/AI") + " (" + aiPlayerCount + ")";
		}

		return localMultiplayerGameName;
	}

	public void CreateLocalGame()
	{
		// The current game info is reset before it is replaced by one built from the save and
		// flagged as a resume launch.
		MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo.Reset();
		MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo = new TM_GameInfo(m_LocalGameSave);
		((TM_GameInfo)MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo).LaunchMethod = ELaunchMethod.resume;

		MonoSingleton<GameManager>.Instance.LoadGamescene();
		MonoSingleton<ScreenManager>.Instance.HideScreen(EScreen.ResumeGamesScreen);
	}

	/// <summary>
	/// The handler removes itself first, so one join triggers it only once. Once the scene has
	/// loaded, the background and resume screens are hidden only when the game info is not online.
	/// </summary>
	private void OnGameStarted(GameConfigurationData aGameConfiguration)
	{
		// Unsubscribe from the event
		MonoSingleton<NordadexManager>.Instance.ServerConnection.GameStartEvent -= OnGameStarted;

		((TM_GameInfo)MonoSingleton<NordadexManager>.Instance.ServerConnection.GameInfo).LaunchMethod = ELaunchMethod.resume;

		// Analytics: Track game started
		MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStartEvent("");

		MonoSingleton<GameManager>.Instance.LoadGamescene(
			delegate ()
			{
				if (!TM_NordadexManager.Instance.ServerConnection.GameInfo.IsOnline)
				{
					MonoSingleton<ScreenManager>.Instance.HideScreen(EScreen.BackgroundScreen);
					MonoSingleton<ScreenManager>.Instance.HideScreen(EScreen.ResumeGamesScreen);
				}
			}
		);
	}

	public void OnPlayGameTriggered()
	{
		if (IsLocalGame)
		{
			CreateLocalGame();
		}
		else
		{
			// A private game that is still waiting goes through the private-lobby join, which
			// subscribes no start handler.
			if (StatusReport != null && StatusReport.configuration.@private && StatusReport.status == GameStatus.WAITING)
			{
				TM_NordadexManager.Instance.ServerConnection.JoinPrivateLobby(StatusReport.game_id);
			}
			else
			{
				// Subscribe to the event
				MonoSingleton<NordadexManager>.Instance.ServerConnection.GameStartEvent += OnGameStarted;

				// The report's id is used when one is set, and the details' id otherwise.
				MonoSingleton<NordadexManager>.Instance.ServerConnection.JoinGame((StatusReport ?? m_GameDetails).game_id);
			}
		}

		AudioInterface.PlaySound("SFX_MENU_CONFIRM");
	}


	/// <summary>
	/// Every Initialize overload sets this, and forfeit and info rely on it.
	/// </summary>
	private ResumeGamesScreen m_ResumGameScreen;
	public void OnForfeitGameTriggered()
	{
		GenericPopupInfo popupInfo = new GenericPopupInfo();
		// This runs only when the player confirms the popup.
		popupInfo.YesButtonCallback = delegate()
		{
			if (IsLocalGame)
			{
				MonoSingleton<SaveGameManager>.Instance.RemoveLocalGame(m_LocalGameSave);
			}
			else
			{
				MonoSingleton<NordadexManager>.Instance.ServerConnection.ForfeitGame((StatusReport ?? m_GameDetails).game_id);
				// The forfeited id is added to the screen's ignore list so the game is skipped
				// when the list is rebuilt.
				m_ResumGameScreen.AddIgnoreGame((StatusReport ?? m_GameDetails).game_id);
			}

			// The list refreshes in both branches, so the removed or forfeited game drops out.
			m_ResumGameScreen.UpdateGameList();
		};

		AudioInterface.PlaySound("SFX_MENU_CONFIRM");
		GenericPopup.Show(EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText("Popup/ForfeitGameConfirm"), popupInfo);

	}

	public void OnGameInfoClick()
	{
		MonoSingleton<ScreenManager>.Instance.HideScreen(m_ResumGameScreen, true);

		// The panel type follows IsLocalGame. StatusReport is null for rows bound to details or a
		// save, and the save is null for server rows.
		GameCreationData gameCreationData = new GameCreationData(IsLocalGame ? ECreationPanel.GameInfoLocal : ECreationPanel.GameInfoOnline, !IsLocalGame, false, null, StatusReport, m_LocalGameSave);
		MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.GameCreationScreen, "", gameCreationData);


		AudioInterface.PlaySound("SFX_MENU_CONFIRM");
	}
}
